/*
 * Entry point of the assembler. It reads the command line, prints the banner, then runs one of
 * three modes: writing instruction help and exiting, converting .dfi files to .psc, or assembling
 * all source files into one image. Settings such as the output base and key file sit in static
 * fields that Assembler reads. A closing summary line reports SUCCESS or FAILURE with the counts,
 * and the exit code is 0 only when no error was counted.
 */
using System;
using System.Collections.Generic;

namespace Mc33816Asm
{
    /// <summary>
    /// The MC33816 assembler: takes in .psc microcode source and outputs its code image
    /// </summary>
    class Program
    {
        static String Help =
            Environment.NewLine +
            "The MC33816 assembler takes as input MC33816 microcode source (.psc)" + Environment.NewLine +
            "and outputs its code image." + Environment.NewLine +
            Environment.NewLine +
            "Usage:" + Environment.NewLine +
            "   Asm816 [Options] <SourceFile> [<SourceFile> ...]" + Environment.NewLine +
            Environment.NewLine +
            "Options:" + Environment.NewLine +
            "   -h, -?, ?         Prints this help listing" + Environment.NewLine +
            "   -version          Prints the version information" + Environment.NewLine +
            "   -man              Opens the reference manual" + Environment.NewLine +
            "   -out=<BASE>       Output file name base. Default is the first source file" + Environment.NewLine +
            "                     without its extension." + Environment.NewLine +
            "   -key=<FILE>       Key file name" + Environment.NewLine +
            "   -i=<PATH>         Adds a path searched for include files" + Environment.NewLine +
            "   -d=<NAME>[=<TEXT>] Defines a macro" + Environment.NewLine +
            "   -convertDfi       Converts each .dfi source file into a .psc source file" + Environment.NewLine +
            "   -createXmlHelp=<PATH> Writes the instruction set help topics into PATH" + Environment.NewLine +
            "   -strict           Warnings are treated as errors" + Environment.NewLine +
            "   -warnDis=<N>      Disables warning number N" + Environment.NewLine +
            "   -gm=<TEXT>        Global mnemonic" + Environment.NewLine +
            "   -symbolxml        Outputs the symbols as XML" + Environment.NewLine +
            "   -verb=<N>         Set the console verbosity level, where N is in the" + Environment.NewLine +
            "                     range of 0 (no output) to 9 (full messaging)." + Environment.NewLine +
            "                     Default level is 5." + Environment.NewLine +
            "   -verbSuppress=<TYPE> Message suppression by type - BANNER, SUMMARY, WARNING, ERROR, INFO" + Environment.NewLine +
            "   -msgStyle=<STYLE> Dictates the formatting of error and warning" + Environment.NewLine +
            "                     messages for compatibility with various IDEs" + Environment.NewLine +
            "                        DALRALIO : standard DALRALIO style (default)" + Environment.NewLine +
            "                        GNU  : GNU Toolkit format" + Environment.NewLine +
            "                        MSDV : MS Developer Studio format" + Environment.NewLine +
            "                        DIAB : Diab (WindRiver) compiler format" + Environment.NewLine +
            "   -msgPath=<FORMAT> Dictates the formatting of file paths in messages" + Environment.NewLine +
            "                        ASIS : output same as input file name (default)" + Environment.NewLine +
            "                        ABS  : output absolute path w/ file name";

        /// <summary>
        /// console verbosity, 0 (no output) to 9 (full messaging)
        /// </summary>
        public static int Verbosity = 5;

        /// <summary>
        /// every command line argument that is not an option
        /// </summary>
        public static List<FileName> _sourceFileList = new List<FileName>();

        /// <summary>
        /// Empty unless an output base was given; Assembler then uses the first source file's name
        /// without its extension.
        /// </summary>
        public static FileName _fileNameOutputBase = new FileName();
        /// <summary>
        /// Assembler writes the _cip.bin only when this name is not empty.
        /// </summary>
        public static FileName _keyFileName = new FileName();
        /// <summary>
        /// When true, Main converts each source file and assembles nothing.
        /// </summary>
        public static bool _convertDfi = false;

        public static void OutputHelp()
        {
            Console.WriteLine(Help);
        }

        /// <summary>
        /// the assembler's name and version, e.g. Asm816 V1.00A
        /// </summary>
        public static string NameAndVersion()
        {
            int verHi, verLo, verBuild;
            SolreTec.GetProductVersion(out verHi, out verLo, out verBuild);
            // verLo is padded to two digits and verBuild is printed as a character: 2, 5 and 66
            // give 'Asm816 V2.05B'.
            return String.Format("Asm816 V{0}.{1,2:D2}{2}", verHi, verLo, (char)verBuild);
        }

        public static void OutputVersion()
        {
            Console.WriteLine(NameAndVersion() + "                  Northwind Tools              (C) 2007-" + DateTime.Now.ToString("yyyy"));
        }

        static void Main(string[] args)
        {
            // Arguments are processed before anything else, so the verbosity and suppression
            // settings below are already in force.
            CmdLine.ProcessAllArguments();

            // The banner appears only at verbosity 5 or more and when it is not suppressed.
            if (!CmdLine.SuppressBanner && Verbosity >= 5)
            {
                OutputVersion();
            }

            // Help creation needs no source files and exits with 0 before the source check below.
            if (CmdLine.CreateHelp)
            {
                new CreateHelp().Create(InstructionSet.Load(), CmdLine.CreateHelpDir);
                Environment.Exit(0);
            }

            // Assembler reads the first source file to name its outputs, which relies on this
            // check.
            if (_sourceFileList.Count == 0)
            {
                Gasket.FatalError("no source file specified", ErrorCode.CmdLineNoSource, true);
            }

            string inNames = String.Join(" ", _sourceFileList);
            if (_convertDfi)
            {
                string outNames = "";
                foreach (FileName sourceFile in _sourceFileList)
                {
                    FileName pscFile = new FileName();
                    // Each .dfi gets a .psc with the same base name.
                    pscFile.MakeNewExtension(sourceFile, "psc");
                    ConvertDfi convertDfi = new ConvertDfi();
                    // Convert runs twice; the second call, with other flags, happens only when the
                    // first passes.
                    if (convertDfi.Convert(sourceFile, pscFile, true, true, true) == PASSFAIL.PASS)
                    {
                        convertDfi.Convert(sourceFile, pscFile, false, true, false);
                    }
                    // The .psc name is collected even when conversion failed; the summary then
                    // prints the failure text instead.
                    outNames += " " + pscFile.Read();
                }
                OutputSummary(inNames + " --> " + outNames.Trim(), "'" + inNames + "' did not convert");
            }
            else
            {
                List<Instruction> instructionList = InstructionSet.Load();
                // At verbosity 9 every loaded instruction is printed with a running number
                // starting at 0.
                if (Verbosity == 9)
                {
                    int opcodeNum = 0;
                    foreach (Instruction instruction in instructionList)
                    {
                        instruction.Print(opcodeNum++);
                    }
                }
                // The .bin name comes back even on failure, although the file is written only when
                // no error was counted.
                FileName binFileName = new Assembler(instructionList).Assemble(_sourceFileList);
                OutputSummary(inNames + " --> " + binFileName.Read(), "'" + inNames + "' did not assemble");
            }
            // The exit code follows only the error count: 0 with none, 1 otherwise.
            Environment.Exit(Gasket.ErrorCnt == 0 ? 0 : 1);
        }

        /// <summary>
        /// the closing line: SUCCESS with what was written, else FAILURE with the counts
        /// </summary>
        static void OutputSummary(string successStr, string failureStr)
        {
            // Nothing is printed when the summary is suppressed or at verbosity 0.
            if (CmdLine.SuppressSummary || Verbosity == 0)
            {
                return;
            }
            String strMsg;
            // Four cases: errors with warnings, errors only, warnings only (still SUCCESS), and
            // neither.
            if (Gasket.ErrorCnt > 0 && Gasket.WarningCnt > 0)
            {
                strMsg = String.Format("Asm816 FAILURE ( {0} Errors, {1} Warnings ) : ", Gasket.ErrorCnt, Gasket.WarningCnt);
            }
            else if (Gasket.ErrorCnt > 0)
            {
                strMsg = String.Format("Asm816 FAILURE ( {0} Errors ) : ", Gasket.ErrorCnt);
            }
            else if (Gasket.WarningCnt > 0)
            {
                strMsg = String.Format("Asm816 SUCCESS ( {0} Warnings ) : ", Gasket.WarningCnt);
            }
            else
            {
                strMsg = "Asm816 SUCCESS : ";
            }
            // Indented by three spaces at verbosity 5 and above; the success text is shown only
            // when no error was counted.
            Console.WriteLine((Verbosity >= 5 ? "   " : "") + strMsg + (Gasket.ErrorCnt == 0 ? successStr : failureStr));
        }
    }
}
