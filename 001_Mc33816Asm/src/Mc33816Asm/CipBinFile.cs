using System;
using System.IO;

namespace Mc33816Asm
{
    /// <summary>
    /// Writes the encrypted code image (-key=): each byte of the .bin file, in file order, XORed
    /// with the next eight keystream bits of ShiftRegisterPair, the first of them on the byte's
    /// least significant bit.
    /// </summary>
    public class CipBinFile
    {
        private const int InitClocks = 160;

        /// <summary>
        /// The key file holds two lines of hex: the 80-bit key and the 64-bit initial value.
        /// A missing or malformed key file writes nothing. code, the bytes of the .bin file, is
        /// left as it is.
        /// </summary>
        public static PASSFAIL Write(FileName keyFileName, byte[] code, FileName cipBinFileName)
        {
            string keyBits, initValueBits;
            try
            {
                string[] lines = File.ReadAllLines(keyFileName.Read());
                keyBits = HexToBits(lines[0], 10);
                initValueBits = HexToBits(lines[1], 8);
            }
            catch
            {
                Gasket.Error("Unable to read key file  '" + keyFileName.Read() + "'  (two lines of hex: 80-bit key, 64-bit initial value)", ErrorCode.ReadingCipKeyFileError);
                return PASSFAIL.FAIL;
            }

            byte[] image = (byte[])code.Clone();
            Encrypt(keyBits, initValueBits, image);

            try
            {
                File.WriteAllBytes(cipBinFileName.Read(), image);
            }
            catch
            {
                Gasket.Error("Unable to open encrypted .bin file  '" + cipBinFileName.Read() + "'  for writing", ErrorCode.WritingCipBinFileCannotOpen);
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// The bits of byteCount hex bytes as '0'/'1' characters: bytes in the order written, each
        /// byte's bits least significant first. Throws on any other length or a non-hex digit.
        /// </summary>
        private static string HexToBits(string hex, int byteCount)
        {
            hex = hex.Trim();
            if (hex.Length != 2 * byteCount)
            {
                throw new FormatException("key file line of wrong length");
            }
            string bits = "";
            for (int i = 0; i < byteCount; i++)
            {
                byte b = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                for (int j = 0; j < 8; j++) { bits = bits + ((b >> j) & 1).ToString(); }
            }
            return bits;
        }

        /// <summary>
        /// XORs data in place with the keystream. The registers are loaded through getSR (initial
        /// value followed by sixteen 1 bits, and the key), clocked 160 times with the output bit
        /// fed back, then clocked once per keystream bit.
        /// </summary>
        public static void Encrypt(string keyBits, string initValueBits, byte[] data)
        {
            ShiftRegisterPair srp = new ShiftRegisterPair();
            srp.getSR(initValueBits + "1111111111111111", keyBits);
            for (int i = 0; i < InitClocks; i++) { Clock(srp, true); }

            for (int n = 0; n < data.Length; n++)
            {
                for (int j = 0; j < 8; j++) { data[n] ^= (byte)(Clock(srp, false) << j); }
            }
        }

        /// <summary>
        /// One step: the output bit, then both feedbacks from the pre-shift state, then the shift.
        /// While initialising, the output bit is XORed into both feedbacks ('0' ^ 1 is '1').
        /// </summary>
        private static uint Clock(ShiftRegisterPair srp, bool isInit)
        {
            uint z = srp.CipherBit();
            uint feedBack = isInit ? z : 0;
            srp.LinearFbk = (char)(srp.evalFbk('L') ^ feedBack);
            srp.NonlinearFbk = (char)(srp.evalFbk('N') ^ feedBack);
            srp.shiftLeft();
            return z;
        }
    }
}
