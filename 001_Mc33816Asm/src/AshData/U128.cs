/*
 * Stores a 128-bit pin state as four 32-bit words: lsD holds bits 0 to 31, lsC bits 32 to 63, msB
 * bits 64 to 95 and msA bits 96 to 127. ReadBit and Read8BitWord both pick the word by range and
 * then shift within it, so they share the same bit numbering.
 */
using System.Windows.Forms;

namespace AshData
{
    /// <summary>
    /// Holder for 128 bit pin state from M3
    /// </summary>
    public class U128
    {
        /// <summary>
        /// Leaves all four words at zero.
        /// </summary>
        public U128()
        {
        }

        // initialize the pin state
        public U128(uint a, uint b, uint c, uint d)
        {
            msA = a;
            msB = b;
            lsC = c;
            lsD = d;
        }

        public uint msA;
        public uint msB;
        public uint lsC;
        public uint lsD;

        public uint ReadBit(int bit)
        {
            // Each range test picks a word and subtracts that word's base. For example, bit 40
            // fails bit < 32, passes bit < 64, and so tests bit 8 of lsC. The result is always 0
            // or 1.
            if (bit < 32)
            {
                if ((lsD & (1 << bit)) == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            if (bit < 64)
            {
                if ((lsC & (1 << (bit - 32))) == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }

            if (bit < 96)
            {
                if ((msB & (1 << (bit - 64))) == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }

            if ((msA & (1 << (bit - 96))) == 0)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public uint Read8BitWord(int index)
        {
            // Byte index runs from 0 to 15, with four bytes per word counted from the least
            // significant end up. For example, index 5 selects lsC, shifts it right by 8 and masks
            // with 0xff, returning bits 40 to 47 of the whole value.
            if (index < 4)
            {
                return (lsD >> index*8) & 0xff;
            }
            if (index < 8)
            {
                return (lsC >> ((index-4) * 8)) & 0xff;
            }
            if (index < 12)
            {
                return (msB >> ((index-8) * 8)) & 0xff;
            }
            return (msA >> ((index-12) * 8)) & 0xff;
        }
    }
}
