/*
 * Reads the process arguments once in the static constructor, skipping the executable path, and
 * keeps each as an Arg record with a used flag. ProcessAllArguments first claims every argument
 * not starting with a dash as a source file. It then runs one CheckFor method per option; each
 * scans the still-unused arguments, matches its prefix (mostly after lowercasing), stores the
 * value in a static field here or in Program, and marks the argument used so no later check sees
 * it. Any argument still unused at the end is reported as invalid. The static properties expose
 * the parsed settings to the rest of the assembler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace Mc33816Asm
{
    /// <summary>
    /// Handle processing of the command line arguments
    /// </summary>
    class CmdLine
    {
        /// <summary>
        /// An argument
        /// </summary>
        class Arg
        {
            /// <summary>
            /// An argument
            /// </summary>
            /// <param name="str"></param>
            public Arg(string str)
            {
                _str = str;
            }

            /// <summary>
            /// Gets the argument
            /// </summary>
            public string Get
            {
                get
                {
                    return _str;
                }
            }

            /// <summary>
            /// Kept exactly as typed, so option values cut from it keep their original case.
            /// </summary>
            string _str;                // holds a command line arg
            /// <summary>
            /// Set by whichever check consumes this argument. An argument still false after every
            /// check makes ProcessAllArguments report an invalid option.
            /// </summary>
            public bool _isUsed;              // TRUE if the req was used
            public string _errorMsg;    // holds the error message
        } // class Arg

        // Output message styles
        public enum MessageStyle
        {
            INVALID,
            DALRALIO_DEFAULT,       // default for the Powertrain DALRALIO
            GNU_C_COMPILER,     // default for GNU's popular open-sourcer C compiler
            MS_DEV_STUDIO,      // default for Microsoft Visual Studio compiler
            DIAB_COMPILER,      // default for WindRiver's DIAB C compiler
        };
        /// <summary>
        /// Defaults to the DALRALIO style. Only CheckForMessageStyle changes it, and no option
        /// value maps to INVALID.
        /// </summary>
        private static MessageStyle _messageStyle = MessageStyle.DALRALIO_DEFAULT;
        public static MessageStyle GetMessageStyle
        {
            get
            {
                return _messageStyle;
            }
        }

        // Output message path styles
        public enum MessagePath
        {
            ASIS,           // use path exactly as it was typed
            ABSOLUTE,       // convert to absolute (complete) path out always
        };
        /// <summary>
        /// Stays ASIS unless -msgpath=abs is given. ListAbsoluteFilePath turns this setting into a
        /// true or false answer.
        /// </summary>
        private static MessagePath _messagePath = MessagePath.ASIS;
        public static bool ListAbsoluteFilePath
        {
            get
            {
                return (_messagePath == MessagePath.ABSOLUTE);
            }
        }

        // output suppression
        private static bool _suppressBanner = false;
        /// <summary>
        /// The five suppression flags all start false and are set only through
        /// VerbositySuppressOne, one flag per -verbsuppress= category.
        /// </summary>
        public static bool SuppressBanner
        {
            get
            {
                return _suppressBanner;
            }
        }

        private static bool _suppressSummary = false;
        public static bool SuppressSummary
        {
            get
            {
                return _suppressSummary;
            }
        }

        private static bool _suppressWarning = false;
        public static bool SuppressWarning
        {
            get
            {
                return _suppressWarning;
            }
        }

        private static bool _suppressError = false;
        public static bool SuppressError
        {
            get
            {
                return _suppressError;
            }
        }

        private static bool _suppressInfo = false;
        public static bool SuppressInfo
        {
            get
            {
                return _suppressInfo;
            }
        }

        /// <summary>
        /// Set only by CheckForStrict when a -strict argument is found.
        /// </summary>
        private static bool _strict = false;
        public static bool Strict
        {
            get
            {
                return _strict;
            }
        }


        /// <summary>
        /// Empty until -createXmlHelp= is parsed, so CreateHelp is false by default and reports
        /// true once this holds a non-empty name.
        /// </summary>
        private static FileName _createHelpDir = new FileName();
        public static bool CreateHelp
        {
            get
            {
                return !_createHelpDir.IsEmpty();
            }
        }
        public static FileName CreateHelpDir
        {
            get
            {
                return _createHelpDir;
            }
        }

        /// <summary>
        /// Stays null unless -gm= supplies text that SolreTec.IsValidStr accepts.
        /// </summary>
        private static string _globalMnemonic = null;
        public static string GlobalMnemonic
        {
            get
            {
                return _globalMnemonic;
            }
        }

        /// <summary>
        /// Holds each warning number given with -warndis=. It has no duplicates, because
        /// CheckForWarnDis rejects a repeated number.
        /// </summary>
        public static List<int> _warnDisableList = new List<int>();
        /// <summary>
        /// A linear scan of the disabled list. For example, after -warndis=12, IsWarnDisabled(12)
        /// returns true and IsWarnDisabled(13) returns false.
        /// </summary>
        public static bool IsWarnDisabled(int chk)
        {
            foreach (int num in _warnDisableList)
            {
                if (num == chk)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Filled in command-line order, one entry per -i= option whose name passes IsValidName.
        /// </summary>
        public static List<FileName> _searchPathList = new List<FileName>();
        /// <summary>
        /// Each entry is the raw text after -d=, with no splitting or validation here.
        /// </summary>
        public static List<string> _macroList = new List<string>();

        #region CommandLineOptions
        /// <summary>
        /// Prefixes ending in '=' take a value after the sign; the rest are whole flags. Several
        /// checks compare only the first prefix-length characters of an argument, so longer
        /// arguments that start with a flag also match.
        /// </summary>
        const string CMD_LINE_OUTPUT_NAME = "-out=";
        const string CMD_LINE_KEY_FILE = "-key=";
        const string CMD_LINE_SEARCH_PATH = "-i=";
        const string CMD_LINE_MACRO_DEF = "-d=";
        const string CMD_LINE_CONVERT_DFI = "-convertdfi";
        const string CMD_LINE_PRINT_HELP1 = "-h";
        const string CMD_LINE_PRINT_HELP2 = "-?";
        const string CMD_LINE_PRINT_HELP3 = "?";
        const string CMD_LINE_VERBOSITY = "-verb=";
        const string CMD_LINE_VERBOSITY_SUPRESSION = "-verbsuppress=";
        const string CMD_LINE_STRICT = "-strict";
        const string CMD_LINE_CREATE_HELP = "-createXmlHelp=";
        const string CMD_LINE_WARN_DISABLE = "-warndis=";
        const string CMD_LINE_GLOBAL_MNEMONIC = "-gm=";
        const string CMD_LINE_PRINT_VERSION = "-version";
        const string CMD_LINE_MSG_STYLE = "-msgstyle=";
        const string CMD_LINE_MSG_PATH = "-msgpath=";
        const string CMD_LINE_OPEN_MANUAL = "-man";
        const string CMD_LINE_SYMBOL_XML = "-symbolxml";
        #endregion

        /// <summary>
        /// Set only by CheckForSymbolXml.
        /// </summary>
        static bool _outputSymbolXml = false;
        public static bool OutputSymbolXml
        {
            get
            {
                return _outputSymbolXml;
            }
        }


        /// <summary>
        /// Filled once by the static constructor. Every check reads and marks this shared list, so
        /// their run order decides which check claims an argument.
        /// </summary>
        static private List<Arg> _args = new List<Arg>();

        /// <summary>
        /// Runs once before the first use of any static member. The first element from
        /// Environment.GetCommandLineArgs is the program path, so it is skipped and only user
        /// arguments become Arg records.
        /// </summary>
        static CmdLine()
        {
            bool first = true;
            foreach (string s in Environment.GetCommandLineArgs())
            {
                if (!first)
                {
                    CmdLine._args.Add(new Arg(s));
                }
                first = false;
            }
        }


        /// <summary>
        /// Help must be the only argument. The count includes source file names already claimed, so
        /// 'asm -h file.asm' is reported rather than printing help. On success, help is printed and
        /// the process exits with code 0 before any later check runs.
        /// </summary>
        private static void CheckForHelp()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    if ((arg.Get == CMD_LINE_PRINT_HELP1) ||
                        (arg.Get == CMD_LINE_PRINT_HELP2) ||
                        (arg.Get == CMD_LINE_PRINT_HELP3))
                    {
                        if (_args.Count != 1)
                        {
                            Gasket.FatalError("When using the -h command line option, it must be the only option specified", ErrorCode.CmdLineDuplicateHelp, true);
                        }
                        else
                        {
                            Program.OutputHelp();
                            Environment.Exit(0);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Compares the first four characters after lowercasing, so -MAN and -manual both qualify.
        /// Like help, it must be the only argument. If starting the manual fails, the failure goes
        /// to FatalError before the exit with code 0. An argument shorter than four characters
        /// makes Substring throw, and the outer empty catch skips it.
        /// </summary>
        public static void CheckForManual()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_OPEN_MANUAL.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_OPEN_MANUAL)
                        {
                            if (_args.Count != 1)
                            {
                                Gasket.FatalError("When using the -man command line option, it must be the only option specified", ErrorCode.CmdLineDuplicateMan, true);
                            }
                            else
                            {
                                FileName fileName = new FileName(Application.ExecutablePath);
                                fileName.MakeNewFilename(fileName, "asm816_ref_manual.chm");
                                try
                                {
                                    Process.Start(fileName.Read());             // manual is in full path
                                }
                                catch
                                {
                                    Gasket.FatalError("Unable to open the reference manual '" + fileName.Read() + "'", ErrorCode.CmdLineManCannotOpen, false);
                                }
                                Environment.Exit(0);
                            }
                        }
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Compares the whole lowercased argument, so only -version in any letter case matches.
        /// Like help, it must be the only argument, and on success the process exits with code 0.
        /// </summary>
        private static void CheckForVersion()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    if (arg.Get.ToLower() == CMD_LINE_PRINT_VERSION)
                    {
                        if (_args.Count != 1)
                        {
                            Gasket.FatalError("When using the -version command line option, it must be the only option specified", ErrorCode.CmdLineDuplicateVersion, true);
                        }
                        else
                        {
                            Program.OutputVersion();
                            Environment.Exit(0);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The value keeps its original case because it is cut from arg.Get, not from the
        /// lowercased prefix; for -OUT=build\prog the base becomes build\prog. A second -out=
        /// reaches FatalError because found is already set.
        /// </summary>
        private static void CheckForOutputName()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_OUTPUT_NAME.Length;
                    try
                    {
                        // An argument shorter than the prefix makes Substring throw
                        // ArgumentOutOfRangeException. The empty catch below leaves that argument
                        // unused, so the final loop in ProcessAllArguments reports it.
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_OUTPUT_NAME)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -out=<OutputFileNameBase> command line options found", ErrorCode.CmdLineOutputFileNameBaseMultiple, true);
                            }
                            string tmpStr = arg.Get.Substring(len);
                            FileName tmpFileName = new FileName(tmpStr);
                            // Validation runs on the name before it is copied into Program's
                            // shared FileName.
                            if (!tmpFileName.IsValidName())
                            {
                                Gasket.FatalError("The output file name base specified with the -out=<OutputFileNameBase> is invalid", ErrorCode.CmdLineOutputFileNameBaseInvalid, true);
                            }
                            Program._fileNameOutputBase.Open(tmpFileName.Read());
                            found = true;
                            arg._isUsed = true;
                            // Verbosity is already known at this point because ProcessAllArguments
                            // runs CheckForVerbosity first.
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as the output name check and stores the single -key= file name
        /// into Program._keyFileName.
        /// </summary>
        private static void CheckForKeyFile()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_KEY_FILE.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_KEY_FILE)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -key=<FileName> command line options found", ErrorCode.CmdLineKeyFileNameMultiple, true);
                            }
                            string tmpStr = arg.Get.Substring(len);
                            FileName tmpFileName = new FileName(tmpStr);
                            if (!tmpFileName.IsValidName())
                            {
                                Gasket.FatalError("The key file name specified with the -key=<FileName> is invalid", ErrorCode.CmdLineKeyFileNameInvalid, true);
                            }
                            Program._keyFileName.Open(tmpFileName.Read());
                            found = true;
                            arg._isUsed = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Accepts any number of -i= options. The prefix is compared after lowercasing, so
        /// -I=include also matches.
        /// </summary>
        private static void CheckForSearchPaths()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_SEARCH_PATH.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_SEARCH_PATH)
                        {
                            string tmpStr = arg.Get.Substring(len);
                            FileName tmpFileName = new FileName(tmpStr);

                            if (!tmpFileName.IsValidName())
                            {
                                Gasket.FatalError("The path name specified with the -I=<PathName> is invalid", ErrorCode.CmdLinePathNameInvalid, true);
                            }
                            else
                            {
                                // Only valid names reach the list. An invalid one still gets
                                // marked used below, so it is not reported a second time as an
                                // unknown option.
                                _searchPathList.Add(tmpFileName);
                            }
                            arg._isUsed = true;
                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Accepts any number of -d= options and stores each value verbatim; for -d=DEBUG=1 the
        /// list gets DEBUG=1.
        /// </summary>
        private static void CheckForMacroDefs()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_MACRO_DEF.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_MACRO_DEF)
                        {
                            string tmpStr = arg.Get.Substring(len);
                            _macroList.Add(tmpStr);
                            arg._isUsed = true;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The whole argument is compared after lowercasing, so -convertDfi matches.
        /// Program._convertDfi also serves as the duplicate detector, so a second occurrence
        /// reaches FatalError.
        /// </summary>
        private static void CheckForConvertDfi()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    if (arg.Get.ToLower() == CMD_LINE_CONVERT_DFI)
                    {
                        if (Program._convertDfi)
                        {
                            Gasket.FatalError("multiple -convertDfi command line options found", ErrorCode.CmdLineConvertDfiMultiple, true);
                        }
                        else
                        {
                            Program._convertDfi = true;
                        }
                        arg._isUsed = true;
                        if (Program.Verbosity == 9)
                        {
                            Console.WriteLine("Found command line option '" + arg.Get + "'");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 9; -verb=12 and -verb=x are both reported as invalid.
        /// Level 9 turns on the echo of each recognized option, including this one, since Verbosity
        /// is stored before the echo test.
        /// </summary>
        private static void CheckForVerbosity()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_VERBOSITY.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_VERBOSITY)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -verb command line options found", ErrorCode.CmdLineMultipleVerbosity, true);
                            }
                            string tmpStr = arg.Get.Substring(len);
                            int tmpNum = 0;
                            if (!Int32.TryParse(tmpStr, out tmpNum))
                            {
                                string tmpStr2 = "invalid verbosity command line option '" + arg.Get + "' found";
                                Gasket.FatalError(tmpStr2, ErrorCode.CmdLineInvalidVerbosity, true);
                            }
                            else if (tmpNum < 0 || tmpNum > 9)
                            {
                                string tmpStr2 = "invalid verbosity command line option '" + arg.Get + "' found";
                                Gasket.FatalError(tmpStr2, ErrorCode.CmdLineInvalidVerbosity, true);
                            }
                            else
                            {
                                Program.Verbosity = tmpNum;
                                found = true;
                            }
                            arg._isUsed = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Shared by every suppression category. The flag passed by reference is both the setting
        /// and the duplicate marker, so -verbsuppress=info given twice reaches FatalError.
        /// </summary>
        private static void VerbositySuppressOne(string typeStr, ref bool suppressBool)
        {
            if (suppressBool)
            {
                string tmpStr2 = "Multiple -verbsuppress=" + typeStr + "found";
                Gasket.FatalError(tmpStr2, ErrorCode.CmdLineSuppressVerbosityMultiple, true);
            }
            suppressBool = true;
        }

        /// <summary>
        /// Takes the first seven characters and compares them with SolreTec.StrEqualsUns. Once
        /// _strict is set, a further match goes to FatalError instead of being marked used.
        /// </summary>
        private static void CheckForStrict()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_STRICT.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();

                        if (_strict && SolreTec.StrEqualsUns(cmdline, CMD_LINE_STRICT))
                        {
                            string tmpStr2 = "Multiple -strictfound";
                            Gasket.FatalError(tmpStr2, ErrorCode.CmdLineStrictMultiple, true);
                        }
                        else if (SolreTec.StrEqualsUns(cmdline, CMD_LINE_STRICT))
                        {
                            _strict = true;
                            arg._isUsed = true;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Here the prefix is not lowercased before the SolreTec.StrEqualsUns comparison. The value
        /// is treated as a directory: it gets a trailing slash and is resolved through
        /// RemoveRelativePath against a base built by MakeCwd. The option must be the only
        /// argument.
        /// </summary>
        private static void CheckForCreateHelp()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_CREATE_HELP.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len);

                        if (CreateHelp)
                        {
                            string tmpStr2 = "Multiple -createXmlHelp=found";
                            Gasket.FatalError(tmpStr2, ErrorCode.CmdLineCreateHelpMultiple, true);
                        }
                        else if (SolreTec.StrEqualsUns(cmdline, CMD_LINE_CREATE_HELP))
                        {
                            arg._isUsed = true;

                            // make the output directory
                            string tmpStr = arg.Get.Substring(len);
                            FileName tmpFileName = new FileName(tmpStr);
                            tmpFileName.AddTrailingSlash();

                            FileName baseFilename = new FileName();         // prepend the paths
                            baseFilename.MakeCwd("My", "File");

                            // Fills _createHelpDir, which is what makes CreateHelp report true for
                            // the rest of the run.
                            _createHelpDir.RemoveRelativePath(baseFilename, tmpFileName);

                            // Checked only after the directory is stored. The count includes
                            // source files, so any other argument at all is rejected.
                            if (_args.Count > 1)
                            {
                                string tmpStr2 = "Command line option -createXmlHelp= cannot be used with any other command line option";
                                Gasket.FatalError(tmpStr2, ErrorCode.CmdLineCreateHelpNotAlone, true);
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The value must parse as an Int32, so -warndis=abc is invalid. A number already in the
        /// list is reported as a duplicate, so -warndis=5 given twice fails on the second.
        /// </summary>
        private static void CheckForWarnDis()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_WARN_DISABLE.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_WARN_DISABLE)
                        {
                            string tmpStr = arg.Get.Substring(len).ToUpper();
                            int tmpNum = -1;
                            if (!Int32.TryParse(tmpStr, out tmpNum))
                            {
                                Gasket.FatalError("Invalid disabled warning value", ErrorCode.CmdLineWarnDisableInvalidVal, true);
                            }
                            int foundIdx = _warnDisableList.IndexOf(tmpNum);
                            if (foundIdx >= 0)
                            {   // already disabled
                                Gasket.FatalError("Warning '" + tmpNum.ToString() + "' already disabled", ErrorCode.CmdLineWarnDisableDuplicate, true);
                            }
                            _warnDisableList.Add(tmpNum);
                            arg._isUsed = true;

                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Stores the text after -gm= when SolreTec.IsValidStr accepts it. The found flag sends a
        /// second occurrence to FatalError.
        /// </summary>
        private static void CheckForGlobalMnemonic()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_GLOBAL_MNEMONIC.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_GLOBAL_MNEMONIC)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -key=<FileName> command line options found", ErrorCode.CmdLineKeyFileNameMultiple, true);
                            }
                            string tmpStr = arg.Get.Substring(len);
                            if (!SolreTec.IsValidStr(tmpStr))
                            {
                                Gasket.FatalError("The global mnemonic command line option contains no text (-GM=<Text>)", ErrorCode.CmdLineKeyFileNameMultiple, true);
                            }
                            else
                            {
                                _globalMnemonic = tmpStr;
                            }
                            arg._isUsed = true;
                            found = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The value is uppercased before the switch, so -verbsuppress=Warning sets
        /// _suppressWarning. Each category needs its own option, and each may be given only once.
        /// </summary>
        private static void CheckForVerbositySuppression()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_VERBOSITY_SUPRESSION.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_VERBOSITY_SUPRESSION)
                        {
                            string tmpStr = arg.Get.Substring(len).ToUpper();
                            switch (tmpStr)
                            {
                                case "BANNER":
                                    VerbositySuppressOne(tmpStr, ref _suppressBanner);
                                    break;
                                case "SUMMARY":
                                    VerbositySuppressOne(tmpStr, ref _suppressSummary);
                                    break;
                                case "WARNING":
                                    VerbositySuppressOne(tmpStr, ref _suppressWarning);
                                    break;
                                case "ERROR":
                                    VerbositySuppressOne(tmpStr, ref _suppressError);
                                    break;
                                case "INFO":
                                    VerbositySuppressOne(tmpStr, ref _suppressInfo);
                                    break;
                                default:
                                    string tmpStr2 = "invalid verbosity suppresion command line option '" + arg.Get + "' found";
                                    Gasket.FatalError(tmpStr2, ErrorCode.CmdLineSuppressVerbosityInvalid, true);
                                    break;
                            }
                            arg._isUsed = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The value is matched after uppercasing: dalralio, gnu, msdv or diab, in any case.
        /// Anything else goes to FatalError; for -msgstyle=gnu the style becomes GNU_C_COMPILER.
        /// </summary>
        private static void CheckForMessageStyle()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_MSG_STYLE.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_MSG_STYLE)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -msgStyle command line options found", ErrorCode.CmdLineMsgStyleMultiple, true);
                            }
                            string tmpStr = arg.Get.Substring(len).ToUpper();
                            switch (tmpStr)
                            {
                                case "DALRALIO":
                                    _messageStyle = MessageStyle.DALRALIO_DEFAULT;
                                    break;
                                case "GNU":
                                    _messageStyle = MessageStyle.GNU_C_COMPILER;
                                    break;
                                case "MSDV":
                                    _messageStyle = MessageStyle.MS_DEV_STUDIO;
                                    break;
                                case "DIAB":
                                    _messageStyle = MessageStyle.DIAB_COMPILER;
                                    break;
                                default:
                                    string tmpStr2 = "invalid message style command line option '" + arg.Get + "' found";
                                    Gasket.FatalError(tmpStr2, ErrorCode.CmdLineMsgStyleInvalid, true);
                                    break;
                            }
                            found = true;
                            arg._isUsed = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Accepts asis or abs in any case; -msgpath=abs makes ListAbsoluteFilePath true. A second
        /// -msgpath= reaches FatalError through the found flag.
        /// </summary>
        private static void CheckForMessagePath()
        {
            bool found = false;
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_MSG_PATH.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();
                        if (cmdline == CMD_LINE_MSG_PATH)
                        {
                            if (found)
                            {
                                Gasket.FatalError("multiple -msgPath command line options found", ErrorCode.CmdLineMsgPathMultiple, true);
                            }
                            string tmpStr = arg.Get.Substring(len).ToUpper();
                            switch (tmpStr)
                            {
                                case "ASIS":
                                    _messagePath = MessagePath.ASIS;
                                    break;
                                case "ABS":
                                    _messagePath = MessagePath.ABSOLUTE;
                                    break;
                                default:
                                    string tmpStr2 = "invalid message path command line option '" + arg.Get + "' found";
                                    Gasket.FatalError(tmpStr2, ErrorCode.CmdLineMsgPathInvalid, true);
                                    break;
                            }
                            found = true;
                            arg._isUsed = true;
                            if (Program.Verbosity == 9)
                            {
                                Console.WriteLine("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as CheckForStrict, using the first ten characters. A match sets
        /// _outputSymbolXml and claims the argument.
        /// </summary>
        private static void CheckForSymbolXml()
        {
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    int len = CMD_LINE_SYMBOL_XML.Length;
                    try
                    {
                        string cmdline = arg.Get.Substring(0, len).ToLower();

                        if (_outputSymbolXml && SolreTec.StrEqualsUns(cmdline, CMD_LINE_SYMBOL_XML))
                        {
                            string tmpStr2 = "Multiple -symbolxmlfound";
                            Gasket.FatalError(tmpStr2, ErrorCode.CmdLineStrictMultiple, true);
                        }
                        else if (SolreTec.StrEqualsUns(cmdline, CMD_LINE_SYMBOL_XML))
                        {
                            _outputSymbolXml = true;
                            arg._isUsed = true;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Call this after the static constructor has collected the arguments. Source files are
        /// claimed first, so the option checks see only dash arguments and a lone '?'. Verbosity is
        /// parsed before everything else so that level 9 can echo what later checks find. Each
        /// check skips arguments already used, so at most one check consumes any argument.
        /// </summary>
        public static void ProcessAllArguments()
        {
            /*
             * Find a file name somewhere on the command line
             */
            foreach (Arg arg in _args)
            {
                // Any argument not starting with '-' counts as a source file, so prog.asm and a
                // stray word alike are added. A lone '?' is excluded because it is a help request.
                if (arg.Get[0] != '-' && arg.Get != CMD_LINE_PRINT_HELP3)
                {
                    arg._isUsed = true;
                    Program._sourceFileList.Add(new FileName(arg.Get));
                }
            }

            CheckForVerbosity();

            /*
             * Check for request to print the help
             */
            CheckForHelp();

            /*
             * Check for request to print the version
             */
            CheckForVersion();

            /*
             *  Check command line for Output name
             */
            CheckForOutputName();

            /*
             * Check command line for Key file
             * name
             */
            CheckForKeyFile();

            /*
             * check for include paths
             */
            CheckForSearchPaths();

            /*
             * check for macro definitions
             */
            CheckForMacroDefs();

            CheckForConvertDfi();

            CheckForVerbositySuppression();

            CheckForGlobalMnemonic();

            CheckForStrict();           // set strict mode

            CheckForCreateHelp();

            CheckForWarnDis();

            CheckForMessageStyle();

            CheckForMessagePath();

            // Runs after most options have been claimed. Because the manual option requires a lone
            // argument, any other argument on the line makes it fatal.
            CheckForManual();

            CheckForSymbolXml();

            /*
             * If there exists an unused option
             * throw an error
             */
            foreach (Arg arg in _args)
            {
                // Anything not claimed above ends up here, such as -foo or an argument shorter
                // than every prefix it resembles.
                if (!arg._isUsed)
                {
                    Gasket.FatalError("invalid command line option '" + arg.Get + "' found", ErrorCode.CmdLineInvalid, true);
                }
            }
        }
    }
}
