/*
 * Checks two optional Asm816 outputs. -key writes an enciphered copy of the binary as _cip.bin,
 * and -symbolxml writes the labels and the data banks with their variables. The key tests compare
 * the two binaries byte by byte, so the program's own code drops out and only the keystream is
 * left.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Asm816.Tests
{
    public class KeyAndSymbolXmlTests
    {
        /// <summary>
        /// Five instructions of one word each make a ten-byte binary, with start at word 0 and loop
        /// at word 2. speed and rpm take data offsets 0 and 1.
        /// </summary>
        const string Source = "uint16 speed; sint16 rpm;\nstart: load speed r1 _ofs; store rpm r2 ofs;\nloop: wait row1; wait row2; jmpr loop;\n";

        // Grain v1's published keystreams: all-zero key and initial value, then the second vector
        [Theory]
        [InlineData("00000000000000000000\n0000000000000000\n", "de e9 31 cf 16 62 a7 2f 77 d0")]
        [InlineData("0123456789abcdef1234\n0123456789abcdef\n", "7f 36 2b d3 f7 ab ae 20 36 64")]
        public void KeyWritesTheBinXoredWithTheKeystream(string keyFile, string keystream)
        {
            string dir = Run.NewFolder("a.psc", Source, "a.key", keyFile);
            Run r = Run.Asm816(dir, "-key=a.key", "a.psc");
            Assert.Equal(0, r.ExitCode);
            byte[] bin = File.ReadAllBytes(Path.Combine(dir, "a.bin"));
            byte[] cip = File.ReadAllBytes(Path.Combine(dir, "a_cip.bin"));
            Assert.Equal(10, bin.Length);
            // XOR of a plain byte and its enciphered byte cancels the data and leaves the
            // keystream byte.
            Assert.Equal(keystream, string.Join(" ", bin.Zip(cip, (b, c) => (b ^ c).ToString("x2"))));
        }

        [Fact]
        public void KeyFileWithAShortLineFailsAndWritesNoCipBin()
        {
            // The first line has 19 hex characters instead of 20, so the key file is rejected and
            // no _cip.bin is written.
            string dir = Run.NewFolder("a.psc", Source, "a.key", "0123456789abcdef123\n0123456789abcdef\n");
            Run r = Run.Asm816(dir, "-key=a.key", "a.psc");
            Assert.NotEqual(0, r.ExitCode);
            Assert.Contains("[308] Unable to read key file  'a.key'", r.Output);
            Assert.False(File.Exists(Path.Combine(dir, "a_cip.bin")));
        }

        [Fact]
        public void SymbolXmlWritesLabelsBanksAndVariables()
        {
            string dir = Run.NewFolder("a.psc", Source, "b.psc", "uint16 b0;\nload b0 r0 _ofs;\n");
            Run r = Run.Asm816(dir, "-symbolxml", "-out=" + Path.Combine(dir, "img"), "a.psc", "b.psc");
            Assert.Equal(0, r.ExitCode);
            string xml = File.ReadAllText(Path.Combine(dir, "img.symbol.xml"));
            // Carriage returns are removed so the match works with either line ending.
            Assert.Contains("<label name=\"start\" address=\"0\" />\n  <label name=\"loop\" address=\"2\" />", xml.Replace("\r", ""));
            Assert.Contains("<databank name=\"a\" dataAddress=\"0\">\n    <variable name=\"speed\" type=\"uint16\" offset=\"0\" address=\"0\" />\n" +
                            "    <variable name=\"rpm\" type=\"sint16\" offset=\"1\" address=\"1\" />", xml.Replace("\r", ""));
            // b's bank starts at data address 2 because a's two variables take 0 and 1. Offsets
            // count within a bank, and addresses count across all banks.
            Assert.Contains("<databank name=\"b\" dataAddress=\"2\">\n    <variable name=\"b0\" type=\"uint16\" offset=\"0\" address=\"2\" />", xml.Replace("\r", ""));
        }
    }
}
