/// <summary>
/// Time processing utility library
/// </summary>
namespace BrateRen
{
    #region Engineering_Units

    /// <summary>
    /// Holds one value split into nine base-1000 groups, from giga down to femto.
    /// U96.GetEngineeringUnits fills it, and each group then holds the remainder of a division by
    /// 1000, so it runs from 0 to 999. Clock_String prints the groups in that order as three
    /// zero-padded digits each.
    /// </summary>
    public class Engineering_Units
    {
        uint giga;

        uint mega;

        uint killo;

        uint units;

        uint milli;

        uint micro;

        uint nano;

        uint pico;

        uint femto;

        public Engineering_Units()
        {
            // Every group starts at zero, so a new instance reads as zero until SetTo is called.
            giga = mega = killo = units = milli = micro = nano = pico = femto = 0;
        }

        /// <summary>
        /// Put
        /// </summary>
        public void SetTo(
            uint g, uint me, uint k, uint s,
            uint mi, uint u, uint n, uint p, uint f)
        {
            // Arguments run from the highest group to the lowest and are stored without any range
            // check.
            giga = g;
            mega = me;
            killo = k;
            units = s;
            milli = mi;
            micro = u;
            nano = n;
            pico = p;
            femto = f;
        }

        public uint ReadGiga()
        {
            return giga;
        }

        public uint ReadMega()
        {
            return mega;
        }

        public uint ReadKilo()
        {
            return killo;
        }

        public uint ReadUnits()
        {
            return units;
        }

        public uint ReadMilli()
        {
            return milli;
        }

        public uint ReadMicro()
        {
            return micro;
        }

        public uint ReadNano()
        {
            return nano;
        }

        public uint ReadPico()
        {
            return pico;
        }

        public uint ReadFemto()
        {
            return femto;
        }
    }
    #endregion
}
