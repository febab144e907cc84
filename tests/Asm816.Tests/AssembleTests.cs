/*
 * Assembles small sources with the Asm816 executable and checks the code words it writes, the ELF
 * file it writes beside them, and the messages it prints on failure. Each test writes its sources
 * into a fresh folder, runs the tool there, and reads back the exit code, the printed output and
 * the output files. Words turns a binary into text so the expected code can be compared as one
 * string. The error and warning cases also check that a failed run leaves no binary behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Asm816.Tests
{
    public class AssembleTests
    {
        /// <summary>
        /// Reads the bytes as big-endian 16-bit words, so bytes 0x21 0x01 give "2101". The range
        /// stops at Length / 2, so an odd trailing byte is dropped and an empty file gives an empty
        /// string.
        /// </summary>
        static string Words(string binFile)
        {
            byte[] b = File.ReadAllBytes(binFile);
            return string.Join(" ", Enumerable.Range(0, b.Length / 2).Select(i => (b[2 * i] << 8 | b[2 * i + 1]).ToString("x4")));
        }

        [Fact]
        public void AssemblesFilesIntoTheWordsTheInstructionFileDefines()
        {
            // a.psc puts a block comment before an include, and a.def uses a define with a
            // backslash line continuation. It also has an #ifdef whose branch is picked by
            // -d=FAST, and a macro of four waits that is used four times. Label far is defined
            // only in b.psc, so the CREATE_WAIT_ENTRY in a.psc can only resolve once both sources
            // have been read.
            string dir = Run.NewFolder(
                "a.psc", "/* two\n lines */ #include \"fill.def\"\nuint16 speed; uint16 rpm;\n" +
                         "start: load speed r1 _ofs; JUMP fwd jr1; store rpm r2 ofs;\n" +
                         "fwd: CREATE_WAIT_ENTRY start jr2 f0 row1; CREATE_WAIT_ENTRY far jr2 tc1 row2;\n" +
                         "#ifdef FAST // trailing comment\nwait ROWS;\n#else\nwait row5;\n#endif\nFILL4 FILL4 FILL4 FILL4\n",
                "b.psc", "uint16 b0;\nload b0 r0 _ofs; ldjr1 start;\nfar: JUMP start jr1;\n");
            // fill.def exists only in inc, so the include can only be found through the -i option.
            Directory.CreateDirectory(Path.Combine(dir, "inc"));
            File.WriteAllText(Path.Combine(dir, "inc", "fill.def"), "uint16 cnt;\n#define FILL4 wait row1; wait row2; \\\n  wait row3; wait row4;\n");

            // -d=ROWS=row135 gives ROWS a value, so the FAST branch becomes 'wait row135;'. The
            // -out name has no extension, and the summary shows that .bin is appended to it.
            Run r = Run.Asm816(dir, "-i=" + Path.Combine(dir, "inc"), "-d=FAST", "-d=ROWS=row135", "-out=" + Path.Combine(dir, "img"), "a.psc", "b.psc");
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("Asm816 SUCCESS : a.psc b.psc --> " + Path.Combine(dir, "img.bin"), r.Output);
            // near JUMP forward, near and far CREATE_WAIT_ENTRY (ldjr2 far; cwef), far label 25, near JUMP back
            Assert.Equal("2101 0802 3a02 d03d 1419 a041 0415 " + string.Concat(Enumerable.Repeat("0401 0402 0404 0408 ", 4)) + "2003 1000 08e7",
                Words(Path.Combine(dir, "img.bin")));
        }

        [Fact]
        public void SellezoAutoDefAssembles()
        {
            // m.psc includes m_auto.def, which Sellezo has to write first, and it follows each
            // state label with that state's generated epilogue macro.
            string dir = Run.NewFolder(
                "m.spd816SmXml", "<state_machine>\n <state id=\"Idle\">\n  <transition target=\"Run\" condition=\"start\"/>\n  <transition target=\"Idle\" condition=\"tc1\"/>\n </state>\n" +
                                 " <state id=\"Run\">\n  <transition target=\"Back\" condition=\"_start\"/>\n </state>\n" +
                                 " <state id=\"Back\">\n  <transition target=\"Idle\" condition=\"jump_state\"/>\n </state>\n</state_machine>\n",
                "m.psc", "#include \"m_auto.def\"\nIdle: AUTOGEN_Idle_STATE_EPILOGUE\nRun: AUTOGEN_Run_STATE_EPILOGUE\nBack: AUTOGEN_Back_STATE_EPILOGUE\n");
            // Sellezo.exe is run from the test's output folder; if it failed, there would be no
            // def file for the assembler to include.
            Assert.Equal(0, Run.Exe(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sellezo.exe"), dir, "m.spd816SmXml").ExitCode);
            Assert.Contains("#define AUTOGEN_Idle_STATE_EPILOGUE", File.ReadAllText(Path.Combine(dir, "m_auto.def")));

            // Without -out, the image takes its name from the source, so m.psc gives m.bin.
            Run r = Run.Asm816(dir, "m.psc");
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("Asm816 SUCCESS : m.psc --> m.bin", r.Output);
            // cwer Run start row1; cwer Idle tc1 row5; wait row15; cwer Back _start row3; wait row3; jmpr Idle
            Assert.Equal("e523 e0bf 0411 e462 0404 08fb", Words(Path.Combine(dir, "m.bin")));
        }

        [Fact]
        public void WritesElfWithCodeSymbolsAndCompilerString()
        {
            // The expected symbol values count one word per instruction: wait at 0, load at 1
            // (start), wait at 2 and store at 3 (loop).
            string dir = Run.NewFolder("t.psc", "uint16 speed;\nwait row1;\nstart: load speed r1 _ofs; wait row2;\nloop: store speed r2 _ofs;\njmpr loop;\n");
            Run r = Run.Asm816(dir, "t.psc");
            Assert.Equal(0, r.ExitCode);

            string elf = Path.Combine(dir, "t.elf");
            // -h, -S and -s print the header, the section table and the symbols, and -p .comment
            // dumps that section as strings. Only stdout is redirected, so it is read to the end
            // before WaitForExit; this keeps the child from blocking on a full pipe.
            var psi = new System.Diagnostics.ProcessStartInfo("readelf", "-h -S -s -p .comment " + elf) { UseShellExecute = false, RedirectStandardOutput = true };
            string output;
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            Assert.Contains("ELF32", output);
            // After PROGBITS the section line lists address, offset and size in hex. The two
            // groups capture offset and size, and the bytes in that range of the ELF must equal
            // the .bin exactly.
            Match text = Regex.Match(output, @"\] \.text\s+PROGBITS\s+\w+ (\w+) (\w+)");
            Assert.True(text.Success, output);
            byte[] bin = File.ReadAllBytes(Path.Combine(dir, "t.bin"));
            Assert.Equal(bin, File.ReadAllBytes(elf).Skip(Convert.ToInt32(text.Groups[1].Value, 16)).Take(Convert.ToInt32(text.Groups[2].Value, 16)));
            // An absolute object symbol named t, like the source, has size 2 and value 0. The code
            // labels are untyped symbols in section 1, and their values are word addresses.
            Assert.Matches(@"00000000 +2 OBJECT +GLOBAL DEFAULT +ABS t\n", output);
            Assert.Matches(@"00000001 +0 NOTYPE +GLOBAL DEFAULT +1 start\n", output);
            Assert.Matches(@"00000003 +0 NOTYPE +GLOBAL DEFAULT +1 loop\n", output);
            Assert.Matches(@"\]  Asm816 V1\.00A\n", output);
        }

        /// <summary>
        /// Each case makes one error and checks the bracketed code, the file name and the line
        /// number. In the range cases, 0x400 is 1024, one past the largest 10-bit value of 1023. In
        /// the last case, cwer is at word 0 and fifteen waits follow, so y lands at word 16, a
        /// distance the 5-bit field is expected to reject. A cwer given only a label and a
        /// condition is reported as taking 3 parameters.
        /// </summary>
        [Theory]
        [InlineData("wait row1;\nfoo r1;\n", "[101] file \"e.psc\" line 2: unrecognized instruction 'foo'")]
        [InlineData("x: jmpr nowhere;\n", "[141] file \"e.psc\" line 1: unable to resolve label 'nowhere'")]
        [InlineData("\n#include \"none.def\"\n", "[170] file \"e.psc\" line 2: Unable to find include file 'none.def'")]
        [InlineData("x: wait row1;\nx: wait row2;\n", "[140] file \"e.psc\" line 2: duplicate label 'x'")]
        [InlineData("uint16 v; uint16 v;\n", "[180] file \"e.psc\" line 1: duplicate variable 'v'")]
        [InlineData("#define A 1\n#define A 2\n", "[130] file \"e.psc\" line 2: duplicate define 'A'")]
        [InlineData("#ifdef A\n#ifndef B\n#endif\n", "[131] file \"e.psc\" line 2: #ifndef inside an #if")]
        [InlineData("#ifdef A\n#else\n#else\n#endif\n", "[132] file \"e.psc\" line 3: #else not after an #if")]
        [InlineData("\n#ifdef A\nwait row1;\n", "[134] file \"e.psc\" line 2: #if without #endif")]
        [InlineData("#ifdef A B\n#endif\n", "[123] file \"e.psc\" line 1: text after #ifdef A")]
        [InlineData("wait row1\n", "[102] file \"e.psc\" line 1: unrecognized text 'wait row1'")]
        [InlineData("cwer x f0;\nx:\n", "[100] file \"e.psc\" line 1: cwer takes 3 parameters")]
        [InlineData("wait row9;\n", "[110] file \"e.psc\" line 1: 'row9' is no rows of wait")]
        [InlineData("ldjr1 0x400;\n", "[160] file \"e.psc\" line 1: value '0x400' does not fit the 10-bit label of ldjr1")]
        [InlineData("x: cwer y f0 row1;\nwait row1; wait row1; wait row1; wait row1; wait row1; wait row1; wait row1; wait row1;\n" +
                    "wait row1; wait row1; wait row1; wait row1; wait row1; wait row1; wait row1;\ny:\n",
                    "[150] file \"e.psc\" line 1: 'y' does not fit the 5-bit field: distance 16")]
        public void ErrorsGiveFileLineAndCodeAndNoBin(string source, string message)
        {
            string dir = Run.NewFolder("e.psc", source);
            Run r = Run.Asm816(dir, "e.psc");
            Assert.NotEqual(0, r.ExitCode);
            Assert.Contains(message, r.Output);
            Assert.Matches(@"Asm816 FAILURE \( 1 Errors(, 1 Warnings)? \) : 'e.psc' did not assemble", r.Output);
            // A failed assembly must not leave an e.bin in the folder.
            Assert.False(File.Exists(Path.Combine(dir, "e.bin")));
        }

        [Fact]
        public void MsgPathAbsNamesSourcesAndIncludesByAbsolutePath()
        {
            // The sources are in sub and the include is in inc, but the tool runs from the parent
            // folder, so relative and absolute message paths differ.
            string dir = Run.NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Directory.CreateDirectory(Path.Combine(dir, "inc"));
            File.WriteAllText(Path.Combine(dir, "sub", "err.psc"), "wait row1;\nfoo r1;\n");
            File.WriteAllText(Path.Combine(dir, "sub", "m.psc"), "#include \"e.def\"\nwait row1;\n");
            File.WriteAllText(Path.Combine(dir, "inc", "e.def"), "\nbar r1;\n");

            // The match needs a quote directly before err.psc, so the default message shows only
            // the file name and not the sub/ path given on the command line.
            Assert.Contains("file \"err.psc\" line 2:", Run.Asm816(dir, "sub/err.psc").Output);
            Assert.Contains("file \"" + Path.Combine(dir, "sub", "err.psc") + "\" line 2:", Run.Asm816(dir, "-msgPath=ABS", "sub/err.psc").Output);
            Assert.Contains(Path.Combine(dir, "inc", "e.def") + ":2: ERROR", Run.Asm816(dir, "-msgPath=ABS", "-msgStyle=GNU", "-i=inc", "sub/m.psc").Output);
        }

        [Theory]
        [InlineData("", "WARNING [156] file \"w.psc\" line 1: label 'START'", "Asm816 SUCCESS ( 1 Warnings ) : w.psc --> w.bin", 0)]
        [InlineData("-warnDis=156", null, "Asm816 SUCCESS : w.psc --> w.bin", 0)]
        [InlineData("-strict", "ERROR [156] file \"w.psc\" line 1: label 'START'", "Asm816 FAILURE ( 1 Errors ) : 'w.psc' did not assemble", 1)]
        public void LabelNoBranchNamesWarnsUnlessDisabledAndFailsUnderStrict(string option, string message, string summary, int exitCode)
        {
            // START is never a jump target while LOOP is, and the expected warning names only
            // START. -warnDis=156 silences the warning, and -strict turns it into an error that
            // fails the run and writes no w.bin.
            string dir = Run.NewFolder("w.psc", "START: wait row1;\nLOOP: jmpr LOOP;\n");
            Run r = Run.Asm816(dir, option, "w.psc");
            Assert.Equal(exitCode, r.ExitCode);
            // [156] must appear exactly when a message is expected, so in the disabled case none
            // of it may remain in the output.
            Assert.Equal(message != null, r.Output.Contains("[156]"));
            // When message is null the summary is checked instead, so Contains is never given
            // null.
            Assert.Contains(message ?? summary, r.Output);
            Assert.Contains(summary, r.Output);
            Assert.Equal(exitCode == 0, File.Exists(Path.Combine(dir, "w.bin")));
        }
    }
}
