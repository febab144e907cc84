/*
 * Checks the Asm816 command line: help and version output, bad or incomplete arguments, and the
 * -convertDfi mode that rewrites .dfi sources. The conversion tests compare whole files, so every
 * change shows. Star comments become block comments, and #IF, #ELSE and #ENDIF become #ifdef,
 * #else and #endif. Trailing semicolons after directives are dropped, and the main file's #define
 * A 5 becomes a uint16 declaration.
 */
using System.IO;
using Xunit;

namespace Asm816.Tests
{
    public class CommandLineTests
    {
        [Theory]
        [InlineData("-h")]
        [InlineData("?")]
        public void HelpPrintsUsageAndOptions(string option)
        {
            Run r = Run.Asm816(Run.NewFolder(), option);
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("Asm816 [Options] <SourceFile>", r.Output);
            Assert.Contains("-convertDfi", r.Output);
        }

        [Fact]
        public void VersionPrintsNameAndVersion()
        {
            Run r = Run.Asm816(Run.NewFolder(), "-version");
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("Asm816 V1.00", r.Output);
        }

        /// <summary>
        /// Valid options on their own still fail with code 405 when no source file follows them.
        /// </summary>
        [Theory]
        [InlineData("-bogus a.psc", "[403] invalid command line option '-bogus'")]
        [InlineData("-verb=3", "[405] no source file specified")]
        [InlineData("-strict -symbolxml", "[405] no source file specified")]
        public void CommandLineErrorsEndWithTheirCode(string args, string message)
        {
            Run r = Run.Asm816(Run.NewFolder(), args);
            Assert.NotEqual(0, r.ExitCode);
            Assert.Contains(message, r.Output);
        }

        [Fact]
        public void ConvertDfiWritesPscAndConvertsIncludesInPlace()
        {
            string dir = Run.NewFolder(
                "a.dfi", "*main*\n#include \"x.dfi\";\n#define A 5;\n#IF FOO\nload A r0 _ofs; *it*\n#ELSE\nstore A r0 _ofs;\n#ENDIF\n",
                "x.dfi", "#define B 7;\n");
            // The main file gets a new a.psc beside it. The include is converted in place and its
            // original is kept as x.orig.dfi, and there the define stays a define.
            Run r = Run.Asm816(dir, "-convertDfi", Path.Combine(dir, "a.dfi"));
            Assert.Equal(0, r.ExitCode);
            Assert.Equal("/*main*/\n#include \"x.dfi\"\nuint16 A;\n#ifdef FOO\nload A r0 _ofs; /*it*/\n#else\nstore A r0 _ofs;\n#endif\n",
                File.ReadAllText(Path.Combine(dir, "a.psc")));
            Assert.Equal("#define B 7\n", File.ReadAllText(Path.Combine(dir, "x.dfi")));
            Assert.Equal("#define B 7;\n", File.ReadAllText(Path.Combine(dir, "x.orig.dfi")));
            string[] lines = r.Output.Split('\n');
            // Each conversion must be reported exactly once, so the include is not converted
            // twice.
            Assert.Single(lines, l => l.StartsWith("Converted include file 'x.dfi'"));
            Assert.Single(lines, l => l.StartsWith("a.dfi -> a.psc"));
        }

        [Fact]
        public void ConvertDfiKeepsCodeAfterAClosedComment()
        {
            // A line may hold two comments and code after a closed comment. Each *...* pair has to
            // close before the next one opens, or the code between them would be swallowed.
            string dir = Run.NewFolder("a.dfi", "load A r0 _ofs; *c* store A r0 _ofs;\n*one* x *two* y\n");
            Run r = Run.Asm816(dir, "-convertDfi", Path.Combine(dir, "a.dfi"));
            Assert.Equal(0, r.ExitCode);
            Assert.Equal("load A r0 _ofs; /*c*/ store A r0 _ofs;\n/*one*/ x /*two*/ y\n", File.ReadAllText(Path.Combine(dir, "a.psc")));
        }
    }
}
