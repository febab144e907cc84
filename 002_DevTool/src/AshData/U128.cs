/*
 * Stores a 128-bit value as four 32-bit words, msA most significant down to lsD least significant,
 * and reads single bits or bytes counted from the least significant end; the words are public
 * fields, set directly or through the four-argument constructor.
 */
using System;

namespace AshData
{
    public class U128
    {
        public U128()
        {
        }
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

        /// <summary>
        /// Bits 0-31 come from lsD, 32-63 from lsC, 64-95 from msB and the rest from msA, giving 0
        /// or 1; e.g. bit 70 tests bit 6 of msB.
        /// </summary>
        public uint ReadBit(int bit)
        {
            if (bit < 32)  // lsD
            {
                if ((lsD & (1 << (Int32)(bit))) == 0)
                    return (0);
                else
                    return (1);
            }

            if (bit < 64)   // lsC
            {
                if ((lsC & (1 << (Int32)(bit - 32))) == 0)
                    return (0);
                else
                    return (1);
            }

            if (bit < 96)  // msB 
            {
                if ((msB & (1 << (Int32)(bit - 64))) == 0)
                    return (0);
                else
                    return (1);
            }

            if ((msA & (1 << (Int32)(bit - 96))) == 0)  // msA
                return (0);
            else
                return (1);
        }

        /// <summary>
        /// Get a 8bit word from the 8x16 available AshSignals
        /// </summary>
        /// <param name="index"> index to read from 0-15 </param>
        public uint Read8BitWord(int index)
        {
            // Byte 0 is the low byte of lsD; e.g. index 5 gives (lsC >> 8) & 0xFF.
            if (index < 4)
            {
                return ((lsD >> (index * 8)) & 0xFF);
            }
            else if (index < 8)
            {
                return ((lsC >> ((index - 4) * 8)) & 0xFF);
            }
            else if (index < 12)
            {
                return ((msB >> ((index - 8) * 8)) & 0xFF);
            }
            else
            {
                return ((msA >> ((index - 12) * 8)) & 0xFF);
            }
        }
    }
}
