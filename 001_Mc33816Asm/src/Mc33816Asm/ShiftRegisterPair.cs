/*
 * Holds two 80-character strings of '0'/'1' digits, a linear and a nonlinear register, and steps
 * them as a pair of feedback shift registers. getSR loads both registers from caller strings in
 * reversed order, evalFbk computes the next input bit of either register from fixed tap positions,
 * CipherBit mixes taps of both registers into one output bit, and shiftLeft moves the bits up one
 * index and inserts the stored feedback characters at index 0. A caller loads the registers,
 * computes both feedback bits from the current state and stores them in LinearFbk and
 * NonlinearFbk, then calls shiftLeft.
 */
namespace Mc33816Asm
{
    public class ShiftRegisterPair
    {
        /// <summary>
        /// Register length; it sets the array sizes and how many input characters getSR reads and
        /// reverses.
        /// </summary>
        private static int FsrLenght = 80;
        private string linearSR, nonlinearSR;
        /// <summary>
        /// These start as '\0' until set; shiftLeft writes them into index 0 as they are, so they
        /// must be set to '0' or '1' before every shift.
        /// </summary>
        private char linearFbk, nonlinearFbk;
        public string LinearSR { get { return linearSR; } set { linearSR = value; } }
        public string NonlinearSR { get { return nonlinearSR; } set { nonlinearSR = value; } }
        public char LinearFbk { get { return linearFbk; } set { linearFbk = value; } }
        public char NonlinearFbk { get { return nonlinearFbk; } set { nonlinearFbk = value; } }

        /// <summary>
        /// Both arguments need at least 80 characters or indexing throws; only the first 80 are
        /// used. The order is reversed, so for InitValue "1000...0" the '1' ends up at index 79 of
        /// LinearSR, the end that shiftLeft drops.
        /// </summary>
        public void getSR(string InitValue, string cipherKey)
        {
            char[] temSR = new char[FsrLenght];
            char[] sr = new char[FsrLenght];
            temSR = InitValue.ToCharArray();
            // temSR now refers to the array from ToCharArray, so the array allocated above is
            // never read.
            for (int i = 0; i < FsrLenght; i++) { sr[i] = temSR[FsrLenght - 1 - i]; }
            LinearSR = "";
            foreach (char c in sr) { LinearSR = LinearSR + c.ToString(); }

            // The key fills the nonlinear register with the same reversal, reusing sr.
            temSR = cipherKey.ToCharArray();
            {
                for (int i = 0; i < FsrLenght; i++) { sr[i] = temSR[FsrLenght - 1 - i]; }
                NonlinearSR = "";
                foreach (char c in sr) { NonlinearSR = NonlinearSR + c.ToString(); }
            }
        }

        /// <summary>
        /// 'L' selects the linear register; any other character takes the nonlinear path. Each
        /// tapped character is parsed with uint.Parse, so a non-digit throws FormatException. Only
        /// reads state, so both feedbacks must be computed before shiftLeft changes it.
        /// </summary>
        public char evalFbk(char srSelect)
        {
            uint FR0, FR1, FR2, FR3, FR4, FR5, FR6, FR7, FR8, FR9, FR10, FR11, FR12, sum, result;
            result = 0;
            if (srSelect == 'L')
            {
                FR0 = uint.Parse(linearSR.Substring(17, 1));
                FR1 = uint.Parse(linearSR.Substring(28, 1));
                FR2 = uint.Parse(linearSR.Substring(41, 1));
                FR3 = uint.Parse(linearSR.Substring(56, 1));
                FR4 = uint.Parse(linearSR.Substring(66, 1));
                FR5 = uint.Parse(linearSR.Substring(79, 1));
                // XOR of six taps: if only positions 17 and 28 hold '1', 1^1 gives 0 and the
                // method returns '0'.
                result = FR0 ^ FR1 ^ FR2 ^ FR3 ^ FR4 ^ FR5;
                if (result == 0) { return '0'; } else { return '1'; }
            }
            // The nonlinear feedback uses thirteen taps, named FR0 to FR12, in plain XOR terms and
            // in AND products below.
            FR0 = uint.Parse(nonlinearSR.Substring(17, 1));
            FR1 = uint.Parse(nonlinearSR.Substring(19, 1));
            FR2 = uint.Parse(nonlinearSR.Substring(27, 1));
            FR3 = uint.Parse(nonlinearSR.Substring(34, 1));
            FR4 = uint.Parse(nonlinearSR.Substring(42, 1));
            FR5 = uint.Parse(nonlinearSR.Substring(46, 1));
            FR6 = uint.Parse(nonlinearSR.Substring(51, 1));
            FR7 = uint.Parse(nonlinearSR.Substring(58, 1));
            FR8 = uint.Parse(nonlinearSR.Substring(65, 1));
            FR9 = uint.Parse(nonlinearSR.Substring(70, 1));
            FR10 = uint.Parse(nonlinearSR.Substring(79, 1));
            FR11 = uint.Parse(nonlinearSR.Substring(16, 1));
            FR12 = uint.Parse(nonlinearSR.Substring(64, 1));

            // In C#, & binds tighter than ^, so each bracketed product is an AND of taps and the
            // products are XORed into the linear terms. For example, the product FR11 & FR1 adds 1
            // only when both taps are 1.
            sum = FR0 ^ FR1 ^ FR2 ^ FR3 ^    // FR0, ..., FR3 
                  FR4 ^ FR5 ^ FR6 ^ FR7 ^    // FR4, ..., FR7
                  FR8 ^ FR9 ^ FR10 ^         // FR8, FR9, FR10
                  ((FR11) & (FR1)) ^
                  ((FR4) & (FR5)) ^
                  ((FR12) & (FR9)) ^
                  ((FR1) & (FR2) & (FR3)) ^
                  ((FR5) & (FR6) & (FR7)) ^
                  ((FR11) & (FR3) & (FR6) & (FR9)) ^
                  ((FR1) & (FR2) & (FR4) & (FR5)) ^
                  ((FR11) & (FR1) & (FR7) & (FR12)) ^
                  ((FR11) & (FR1) & (FR2) & (FR3) & (FR4)) ^
                  ((FR5) & (FR6) & (FR7) & (FR12) & (FR9)) ^
                  ((FR2) & (FR3) & (FR4) & (FR5) & (FR6) & (FR7));

            // The nonlinear feedback also XORs in bit 79 of the linear register, linking the two
            // registers.
            result = sum ^ uint.Parse(linearSR.Substring(79, 1));
            if (result == 0) { return '0'; } else { return '1'; }
        }

        /// <summary>
        /// Same as evalFbk except in the nonlinear sum: one product uses FR9 where evalFbk uses
        /// FR7, and it has no FR11 &amp; FR3 &amp; FR6 &amp; FR9 term.
        /// </summary>
        public char evalFbkOld(char srSelect)
        {
            uint FR0, FR1, FR2, FR3, FR4, FR5, FR6, FR7, FR8, FR9, FR10, FR11, FR12, sum, result;
            result = 0;
            if (srSelect == 'L')
            {
                FR0 = uint.Parse(linearSR.Substring(17, 1));
                FR1 = uint.Parse(linearSR.Substring(28, 1));
                FR2 = uint.Parse(linearSR.Substring(41, 1));
                FR3 = uint.Parse(linearSR.Substring(56, 1));
                FR4 = uint.Parse(linearSR.Substring(66, 1));
                FR5 = uint.Parse(linearSR.Substring(79, 1));
                result = FR0 ^ FR1 ^ FR2 ^ FR3 ^ FR4 ^ FR5;
                if (result == 0) { return '0'; } else { return '1'; }
            }
            FR0 = uint.Parse(nonlinearSR.Substring(17, 1));
            FR1 = uint.Parse(nonlinearSR.Substring(19, 1));
            FR2 = uint.Parse(nonlinearSR.Substring(27, 1));
            FR3 = uint.Parse(nonlinearSR.Substring(34, 1));
            FR4 = uint.Parse(nonlinearSR.Substring(42, 1));
            FR5 = uint.Parse(nonlinearSR.Substring(46, 1));
            FR6 = uint.Parse(nonlinearSR.Substring(51, 1));
            FR7 = uint.Parse(nonlinearSR.Substring(58, 1));
            FR8 = uint.Parse(nonlinearSR.Substring(65, 1));
            FR9 = uint.Parse(nonlinearSR.Substring(70, 1));
            FR10 = uint.Parse(nonlinearSR.Substring(79, 1));
            FR11 = uint.Parse(nonlinearSR.Substring(16, 1));
            FR12 = uint.Parse(nonlinearSR.Substring(64, 1));
            sum = FR0 ^ FR1 ^ FR2 ^ FR3 ^       // FR0, ..., FR3 
                  FR4 ^ FR5 ^ FR6 ^ FR7 ^       // FR4, ..., FR7
                  FR8 ^ FR9 ^ FR10 ^            // FR8, FR9, FR10
                  ((FR11) & (FR1)) ^
                  ((FR4) & (FR5)) ^
                  ((FR12) & (FR9)) ^
                  ((FR1) & (FR2) & (FR3)) ^
                  ((FR5) & (FR6) & (FR9)) ^
                  ((FR1) & (FR2) & (FR4) & (FR5)) ^
                  ((FR11) & (FR1) & (FR7) & (FR12)) ^
                  ((FR11) & (FR1) & (FR2) & (FR3) & (FR4)) ^
                  ((FR5) & (FR6) & (FR7) & (FR12) & (FR9)) ^
                  ((FR2) & (FR3) & (FR4) & (FR5) & (FR6) & (FR7));

            result = sum ^ uint.Parse(linearSR.Substring(79, 1));
            if (result == 0) { return '0'; } else { return '1'; }
        }

        /// <summary>
        /// Returns 0 or 1 for binary registers and does not change either register.
        /// </summary>
        public uint CipherBit()
        {
            uint[] i = new uint[5];
            uint[] f = new uint[7];

            // Five taps feed the nonlinear function j. Four come from the linear register and one
            // from nonlinear position 16.
            i[4] = uint.Parse(nonlinearSR.Substring(16, 1));
            i[3] = uint.Parse(linearSR.Substring(15, 1));
            i[2] = uint.Parse(linearSR.Substring(33, 1));
            i[1] = uint.Parse(linearSR.Substring(54, 1));
            i[0] = uint.Parse(linearSR.Substring(76, 1));

            f[6] = uint.Parse(nonlinearSR.Substring(23, 1));
            f[5] = uint.Parse(nonlinearSR.Substring(36, 1));
            f[4] = uint.Parse(nonlinearSR.Substring(48, 1));
            f[3] = uint.Parse(nonlinearSR.Substring(69, 1));
            f[2] = uint.Parse(nonlinearSR.Substring(75, 1));
            f[1] = uint.Parse(nonlinearSR.Substring(77, 1));
            f[0] = uint.Parse(nonlinearSR.Substring(78, 1));

            // By precedence this is a XOR of single taps and AND products; with all five taps at 0
            // every term is 0 and j is 0.
            uint j = i[1] ^ i[4] ^ i[0] & i[3] ^ i[2] & i[3] ^ i[3] & i[4] ^ i[0] & i[1] & i[2] ^ i[0] & i[2] & i[3] ^ i[0] & i[2] & i[4] ^ i[1] & i[2] & i[4] ^ i[2] & i[3] & i[4];
            // h is the parity of seven nonlinear register taps.
            uint h = f[0] ^ f[1] ^ f[2] ^ f[3] ^ f[4] ^ f[5] ^ f[6];

            return j ^ h;
        }

        /// <summary>
        /// Each character at index i moves to i+1, the character at index 79 is lost, and the
        /// feedback characters fill index 0. The registers need at least 79 characters.
        /// </summary>
        public void shiftLeft()
        {
            char[] temSRL = new char[FsrLenght];
            char[] temSRF = new char[FsrLenght];
            for (int i = 0; i < FsrLenght - 1; i++) 
            {
                temSRL[i + 1] = linearSR[i];
                temSRF[i + 1] = nonlinearSR[i];
            }
            // This reads the stored feedback properties, not a fresh evalFbk result, so their
            // values must already be in place.
            temSRL[0] = LinearFbk;
            temSRF[0] = NonlinearFbk;
            
            // The registers are rebuilt as strings of 80 characters.
            linearSR = "";
            foreach (char c in temSRL) { linearSR = linearSR + c.ToString(); }

            nonlinearSR = "";
            foreach (char c in temSRF) { nonlinearSR = nonlinearSR + c.ToString(); }
        }
    }
}
