/*
 * Compiles state machine XML with the Sellezo executable and checks the generated files and the
 * error codes. The file extension picks the kind: .etpuSmXml gives two C headers, .spd816SmXml
 * gives a def file of assembler macros and needs a .psc of the same name beside it, and other
 * extensions are rejected. Layout builds each test's folder tree. Tests either run from run,
 * passing relative source and output paths, or run from src, where the outputs land beside the
 * source.
 */
using System.IO;
using Xunit;

namespace Sellezo.Tests
{
    /// <summary>
    /// Compiles state machines as a user does: from a run folder, with the source in a sibling
    /// folder given by a relative path, and the outputs sent to -outAuto and -outDebug folders.
    /// </summary>
    public class CompileTests
    {
        /// <summary>
        /// Declares the conditional PIN_HIGH, cfsr 5, etpd output and match enabled, plus one
        /// thread INIT started by hsr_1. Its two states choose their targets by transition slot.
        /// </summary>
        const string ETpuMachine =
            "<state_machine>\n" +
            "<state_conditional id=\"PIN_HIGH\"/>\n" +
            "<cfsr id=\"5\"/>\n" +
            "<etpd id=\"output\"/>\n" +
            "<match id=\"enabled\"/>\n" +
            "<thread id=\"INIT\"><asynch_event id=\"hsr_1\" alias=\"HSR_INIT\"/></thread>\n" +
            "<state id=\"WAIT_EDGE\">\n" +
            "  <conditional id=\"tdl_a\" alias=\"EDGE\"/>\n" +
            "  <conditional id=\"PIN_HIGH\" alias=\"PIN\"/>\n" +
            "  <transition slot=\"0\" target=\"HIGH\"/>\n" +
            "  <transition slot=\"1\" target=\"WAIT_EDGE\"/>\n" +
            "</state>\n" +
            "<state id=\"HIGH\"><conditional id=\"mrl_a\"/><transition slot=\"0\" target=\"WAIT_EDGE\"/><match id=\"disabled\"/></state>\n" +
            "</state_machine>\n";

        // states not separated by white space, as well as the eTPU machine's separated ones
        const string Mc33816Machine =
            "<state_machine>\n" +
            "<state id=\"IDLE\"><transition target=\"PEAK\" condition=\"start\"/></state>" +
            "<state id=\"PEAK\"><transition target=\"BYPASS\" condition=\"cur1\"/><transition target=\"IDLE\" condition=\"tc1\"/></state>" +
            "<state id=\"BYPASS\"><transition target=\"HOLD\" condition=\"jump_state\"/></state>" +
            "<state id=\"HOLD\"><transition target=\"IDLE\" condition=\"tc1\"/></state>\n" +
            "</state_machine>\n";

        /// <summary>
        /// Each state label is followed by the epilogue macro that Sellezo generates for it, and
        /// PEAK has an instruction of its own before its epilogue.
        /// </summary>
        const string Mc33816Psc =
            "#include \"inj_auto.def\"\n" +
            "IDLE: AUTOGEN_IDLE_STATE_EPILOGUE\n" +
            "PEAK: stos off on on;\n" +
            "      AUTOGEN_PEAK_STATE_EPILOGUE\n" +
            "BYPASS: AUTOGEN_BYPASS_STATE_EPILOGUE\n" +
            "HOLD: AUTOGEN_HOLD_STATE_EPILOGUE\n";

        /// <summary>
        /// Writes the source files into root/src and makes root/run with its auto and dbg folders.
        /// </summary>
        static string Layout(params string[] nameAndText)
        {
            string root = Run.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "src"));
            Directory.CreateDirectory(Path.Combine(root, "run", "auto"));
            Directory.CreateDirectory(Path.Combine(root, "run", "dbg"));
            // Arguments are read as name and text pairs. An odd count indexes past the end of the
            // array, and no arguments make only the empty folders.
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(root, "src", nameAndText[i]), nameAndText[i + 1]);
            }
            return root;
        }

        [Fact]
        public void ETpuMachineCompilesIntoOutputFolders()
        {
            string root = Layout("pulse.etpuSmXml", ETpuMachine);
            // The source path and both output folders are relative to run.
            Run r = Run.Sellezo(Path.Combine(root, "run"), "-outAuto=auto", "-outDebug=dbg", "../src/pulse.etpuSmXml");

            Assert.Equal(0, r.ExitCode);
            Assert.Contains("SELLEZO SUCCESS : pulse.etpuSmXml --> pulse_auto.h,pulse_public_auto.h", r.Output);
            Assert.Empty(Directory.GetFiles(Path.Combine(root, "run")));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(root, "run", "auto")).Length);
            string auto = File.ReadAllText(Path.Combine(root, "run", "auto", "pulse_auto.h"));
            Assert.Contains("#ifndef __pulse_auto_h", auto);
            Assert.Contains("#include \"pulse_public_auto.h\"", auto);
            Assert.Contains("_eTPU_thread pulse::INIT(_eTPU_matches_enabled)", auto);
            Assert.Contains("DEFINE_ENTRY_TABLE(pulse, pulse, standard, outputpin, 5)", auto);
            Assert.Contains("ETPU_VECTOR1(1,  x,  x, x, 0,  0, x, INIT), \\", auto);
            string pub = File.ReadAllText(Path.Combine(root, "run", "auto", "pulse_public_auto.h"));
            Assert.Contains("pulse_PIN_HIGH_ACTIVE_BIT = 1<<0,", pub);
            string[] debug = File.ReadAllLines(Path.Combine(root, "run", "dbg", "pulse.SmDebug"));
            // The first line is the source path seen from dbg, one level below run, hence
            // ../../src.
            Assert.Equal(new[] { "../../src/pulse.etpuSmXml", "pulse,INIT", "pulse,WAIT_EDGE", "pulse,HIGH" }, debug);
        }

        [Fact]
        public void Mc33816MachineCompilesIntoOutputFolders()
        {
            string root = Layout("inj.spd816SmXml", Mc33816Machine, "inj.psc", Mc33816Psc);
            Run r = Run.Sellezo(Path.Combine(root, "run"), "-outAuto=auto", "-outDebug=dbg", "../src/inj.spd816SmXml");

            Assert.Equal(0, r.ExitCode);
            Assert.Contains("SELLEZO SUCCESS : inj.spd816SmXml --> inj_auto.def", r.Output);
            Assert.Empty(Directory.GetFiles(Path.Combine(root, "run")));
            Assert.Single(Directory.GetFiles(Path.Combine(root, "run", "auto")));
            string def = File.ReadAllText(Path.Combine(root, "run", "auto", "inj_auto.def"));
            Assert.Contains("#ifndef __inj_auto_def", def);
            Assert.Contains("#define AUTOGEN_PEAK_STATE_EPILOGUE \\", def);
            Assert.Contains("CREATE_WAIT_ENTRY BYPASS jr1 cur1 row1; \\", def);
            Assert.Contains("CREATE_WAIT_ENTRY IDLE jr1 tc1 row5; \\", def);
            Assert.Contains("wait row15;", def);
            Assert.Contains("JUMP HOLD jr1; \\", def);
            string[] debug = File.ReadAllLines(Path.Combine(root, "run", "dbg", "inj.SmDebug"));
            Assert.Equal(new[] { "../../src/inj.spd816SmXml", "IDLE,2", "PEAK,4", "BYPASS,5", "HOLD,6" }, debug);
        }

        [Theory]
        [InlineData("inj.spd816SmXml", 201, "because file  '../src/inj.psc'  does not exist")]
        [InlineData("inj.xml", 103, "source file '../src/inj.xml' of unknown type")]
        [InlineData("none.etpuSmXml", 103, "source file '../src/none.etpuSmXml' not found")]
        public void SourceErrorsEndWithTheirCode(string source, int exitCode, string message)
        {
            // Both machine files exist in every case. The failures therefore come from the missing
            // inj.psc, the unknown .xml extension or a file that is absent.
            string root = Layout("inj.spd816SmXml", Mc33816Machine, "inj.xml", Mc33816Machine);
            Run r = Run.Sellezo(Path.Combine(root, "run"), "../src/" + source);

            Assert.Equal(exitCode, r.ExitCode);
            Assert.Contains(message, r.Output);
        }

        [Fact]
        public void SourceThatCleansToNothingIsNotFound()
        {
            string root = Layout();
            // auto/.. resolves back to run itself, which leaves an empty file name, and the tool
            // reports that as not found with code 103.
            Run r = Run.Sellezo(Path.Combine(root, "run"), "auto/..");

            Assert.Equal(103, r.ExitCode);
            Assert.Contains("source file '' not found", r.Output);
        }

        [Fact]
        public void AlternateEntryTablePutsEachHsrInItsOwnSlots()
        {
            // INIT, STOP and LINK are started by hsr_1, hsr_2 and lsr. The expected vector lines
            // fix both the slots and the exact padding.
            string root = Layout("alt.etpuSmXml",
                "<state_machine>\n" +
                "<thread id=\"INIT\"><asynch_event id=\"hsr_1\"/></thread>\n" +
                "<thread id=\"STOP\"><asynch_event id=\"hsr_2\"/></thread>\n" +
                "<thread id=\"LINK\"><asynch_event id=\"lsr\"/></thread>\n" +
                "<state id=\"IDLE\"><conditional id=\"tdl_a\"/><transition slot=\"0\" target=\"IDLE\"/></state>\n" +
                "</state_machine>\n");
            Run r = Run.Sellezo(Path.Combine(root, "src"), "alt.etpuSmXml");

            Assert.Equal(0, r.ExitCode);
            string auto = File.ReadAllText(Path.Combine(root, "src", "alt_auto.h"));
            Assert.Contains("ETPU_VECTOR2(2,3,   x,  x, x, 0,  0, x, STOP), \\", auto);
            Assert.Contains("ETPU_VECTOR3(1,4,5, x,  x, x, x,  x, x, INIT), \\", auto);
            Assert.Contains("ETPU_VECTOR1(0,     1,  0, 0, 0,  x, x, LINK), \\", auto);
        }

        [Fact]
        public void UndeclaredConditionalIsLeftOut()
        {
            // NOT_DECLARED has no state_conditional declaration, unlike PIN_HIGH in ETpuMachine,
            // and the header must then contain no start_of_state_bits.
            string root = Layout("unk.etpuSmXml",
                "<state_machine>\n" +
                "<thread id=\"INIT\"><asynch_event id=\"hsr_1\"/></thread>\n" +
                "<state id=\"IDLE\"><conditional id=\"tdl_a\"/><conditional id=\"NOT_DECLARED\"/><transition slot=\"0\" target=\"IDLE\"/></state>\n" +
                "</state_machine>\n");
            Run r = Run.Sellezo(Path.Combine(root, "src"), "unk.etpuSmXml");

            Assert.Equal(0, r.ExitCode);
            Assert.DoesNotContain("start_of_state_bits", File.ReadAllText(Path.Combine(root, "src", "unk_auto.h")));
        }

        [Fact]
        public void JumpOnlyParentWithoutParentsStillNeedsTheWaitEntry()
        {
            // Nothing transitions into P2, but its jump_state edge still leads to T. T must get
            // both its CREATE_WAIT_ENTRY lines at the start of its epilogue.
            string root = Layout("jmp.spd816SmXml",
                "<state_machine>\n" +
                "<state id=\"A\"><transition target=\"P1\" condition=\"start\"/><transition target=\"A\" condition=\"tc1\"/></state>\n" +
                "<state id=\"P1\"><transition target=\"T\" condition=\"jump_state\"/></state>\n" +
                "<state id=\"P2\"><transition target=\"T\" condition=\"jump_state\"/></state>\n" +
                "<state id=\"T\"><transition target=\"A\" condition=\"cur1\"/><transition target=\"A\" condition=\"tc1\"/></state>\n" +
                "</state_machine>\n",
                "jmp.psc", "");
            Run r = Run.Sellezo(Path.Combine(root, "src"), "jmp.spd816SmXml");

            Assert.Equal(0, r.ExitCode);
            string def = File.ReadAllText(Path.Combine(root, "src", "jmp_auto.def"));
            // Carriage returns are removed so the multi-line match does not depend on the line
            // endings written.
            Assert.Contains("#define AUTOGEN_T_STATE_EPILOGUE \\\n" +
                "                    CREATE_WAIT_ENTRY A jr1 cur1 row1; \\\n" +
                "                    CREATE_WAIT_ENTRY A jr1 tc1 row5; \\\n", def.Replace("\r", ""));
        }

        /// <summary>
        /// The cases are an INIT thread with hsr_1 and hsr_4 next to an lsr thread, a state with
        /// six transitions when five is the limit, and a transition to PEEK when only PEAK exists.
        /// Each case must print its error code and the did-not-compile summary.
        /// </summary>
        [Theory]
        [InlineData("lsr.etpuSmXml",
            "<thread id=\"INIT\"><asynch_event id=\"hsr_1\"/><asynch_event id=\"hsr_4\"/></thread>" +
            "<thread id=\"LINK\"><asynch_event id=\"lsr\"/></thread>",
            "SELLEZO ERROR [301]")]
        [InlineData("six.spd816SmXml",
            "<state id=\"IDLE\"><transition target=\"PEAK\" condition=\"start\"/></state>" +
            "<state id=\"PEAK\"><transition target=\"IDLE\" condition=\"tc1\"/><transition target=\"IDLE\" condition=\"tc2\"/>" +
            "<transition target=\"IDLE\" condition=\"tc3\"/><transition target=\"IDLE\" condition=\"tc4\"/>" +
            "<transition target=\"IDLE\" condition=\"cur1\"/><transition target=\"IDLE\" condition=\"cur2\"/></state>",
            "SELLEZO ERROR [300] file \"six.spd816SmXml\" state PEAK: the state has more than five transitions")]
        [InlineData("typo.spd816SmXml",
            "<state id=\"IDLE\"><transition target=\"PEEK\" condition=\"start\"/></state>" +
            "<state id=\"PEAK\"><transition target=\"IDLE\" condition=\"tc1\"/></state>",
            "SELLEZO ERROR [303]")]
        public void MachineErrorsEndWithAnErrorCode(string source, string states, string message)
        {
            // Every source gets an empty .psc of the same name, so a .spd816SmXml machine passes
            // the file check and fails on its states instead.
            string root = Layout(source, "<state_machine>" + states + "</state_machine>", Path.ChangeExtension(source, "psc"), "");
            Run r = Run.Sellezo(Path.Combine(root, "src"), source);

            Assert.NotEqual(0, r.ExitCode);
            Assert.Contains(message, r.Output);
            Assert.Contains("did not compile", r.Output);
        }
    }
}
