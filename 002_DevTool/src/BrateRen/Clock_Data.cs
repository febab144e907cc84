using System;

/// <summary>
/// Time processing utility library
/// </summary>
namespace BrateRen
{
    #region Clock_Data

    /// <summary>
    /// ETU Clock - This class is used to define the ETU clock data.
    ///  Supported accessors
    ///  WriteClockTicks()    by Writing
    ///  GetMsl()             by reading
    ///  GetLsl()             by reading
    ///  SetUnitsTo()         (from U96)
    ///  ReadUnits()          (mostly used internally)
    ///  GetLeast()           (supported in internal access)
    ///  GetMiddle()          (supported in internal access)
    ///  GetMost()            (supported in internal access)
    ///  +, -, *, /           (for the U96 class)
    /// </summary>
    public class Clock_Data : U96
    {
        #region Constants
        /// <summary>
        /// Pin user input back to a negative frequency is not meaningful
        /// </summary>
        private const double MAX_FREQUENCY_IN_MHZ = 1000.0;

        /// <summary>
        /// See above
        /// </summary>
        private const double MIN_FREQUENCY_IN_MHZ = 0.25;

        /// <summary>
        /// Pin maximum femto seconds per hafc tick
        ///  MHZ * 4000                f
        /// </summary>
        private const double MAX_FS_PER_TICK = 4000000000.0;

        /// <summary>
        /// See above
        /// </summary>
        private const double MIN_FS_PER_TICK = 1000000.0;

        #endregion

        #region Member Fields

        /// <summary>
        /// femto seconds in each halfclk tick
        /// </summary>
        protected uint _femtoSecondsPerClockTick;

        #endregion


        #region Clk Read Supported methods
        /// <summary>
        /// Get the Clock Tick Most Significant 32 bits
        /// </summary>
        /// <returns>Return the ul32bit of clock MSW</returns>
        public int GetMsl()
        {
            // The stored value is divided by femtoseconds per tick to get a tick count. The tick
            // count's middle limb is its upper 32 bits, cast to int.
            U96 clk = new U96();
            clk = this / _femtoSecondsPerClockTick;
            return (int)clk.GetMiddle();
        }

        /// <summary>
        /// Get the Clock Tick Least Significant 32 bits
        /// </summary>
        /// <returns>Return the ul32bit of clock LSW</returns>
        public uint GetLsl()
        {
            U96 clk = new U96();
            clk = this / _femtoSecondsPerClockTick;
            return clk.GetLeast();
        }

        /// <summary>
        /// Write Clock Ticks to Accessor
        /// </summary>
        /// <param name="c"></param>
        /// <returns>nothing</returns>
        protected void WriteClockTicks(Clock_Data c)
        {
            // Converts c's value to ticks with c's own tick length, then stores those ticks in
            // this object.
            WriteClockTicks(c.GetMsl(), c.GetLsl());
        }

        /// <summary>
        /// reset the clock's ticks and units (not much data)
        /// </summary>
        public void ResetClockData()
        {
            WriteClockTicks(0, 0);
        }


        #endregion

        #region Class Constructors

        /// <summary>
        /// Constructor for Clk
        /// </summary>
        public Clock_Data()
        {
            // All constructors set the same default tick length before writing any ticks.
            _femtoSecondsPerClockTick = 59601859;
            ResetClockData();
        }

        /// <summary>
        /// Constructor for Clk
        /// </summary>
        /// <param name="m">msl in 11:11:10 format</param>
        /// <param name="l">lsl in 11:11:10 format</param>
        public Clock_Data(int m, uint l)
        {
            _femtoSecondsPerClockTick = 59601859;
            ResetClockData();
            WriteClockTicks(m, l);
        }

        /// <summary>
        /// Constructor for Clk copy
        /// </summary>
        /// <param name="c">another clock value</param>
        public Clock_Data(U96 c)
        {
            _femtoSecondsPerClockTick = 59601859;
            // Copies the value only. The source overflow flag is not carried over.
            SetUnitsTo(c.GetMost(), c.GetMiddle(), c.GetLeast());
        }

        #endregion

        #region Clk Write / Init

        /// <summary>
        /// Provide a method to write the 64 tick bits inside the clock tick data
        /// </summary>
        /// <param name="m">Upper 32 bits of Tick Register</param>
        /// <param name="l">Lower 32 bits of Tick Register</param>
        public void WriteClockTicks(int m, uint l)
        {
            U96 m12 = new U96();
            // The tick count is limited to 64 bits; it is stored in femtoseconds.
            m12.SetUnitsTo(0, (uint)m, l);
            m12 = m12 * _femtoSecondsPerClockTick;
            overflow = false;
            most = m12.GetMost();
            middle = m12.GetMiddle();
            least = m12.GetLeast();
        }


        #endregion

        #region Clk Misc Rx/Tx

        /// <summary>
        /// Set the Double value for Femtoseconds
        /// </summary>
        public PASSFAIL SetFemtoSecondsPerClockTick(double dat)
        {
            // Passes only when MinMaxDouble returns dat unchanged, meaning it is within [1e6,
            // 4e9]. Otherwise the tick length keeps its old value. The cast drops any fraction,
            // and 4e9 still fits in a uint.
            if (dat == SolreTec.MinMaxDouble(MIN_FS_PER_TICK, dat, MAX_FS_PER_TICK))
            {
                _femtoSecondsPerClockTick = (uint)dat;
                return PASSFAIL.PASS;
            }
            else
            {
                return PASSFAIL.FAIL;
            }
        }

        /// <summary>
        /// Provide a method to obtain the femto seconds per clock tick
        /// </summary>
        public UInt32 GetFemtoSecondsPerClockTick()
        {
            return _femtoSecondsPerClockTick;
        }
        #endregion
    }
    #endregion
}
