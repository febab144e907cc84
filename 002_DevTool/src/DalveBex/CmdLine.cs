/*
 * Parses the process's command line into static settings. The static constructor copies every
 * argument after the executable name into _args, and ProcessAllArguments takes the source file,
 * then runs one CheckFor method per option. Each check scans arguments not yet marked used,
 * records its option in a static field or in Message, marks the argument used, and ends the
 * process through Environment.Exit on a repeated or invalid option. Arguments still unused after
 * all checks are reported as invalid, so every argument must be claimed by some check. The
 * properties expose the results and keep their defaults when an option is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DalveBex
{
    class CmdLine
    {
        /// <summary>
        /// The three help spellings, -version and -license are compared with the whole argument
        /// exactly, so case matters: -H or -Version stay unused and are reported as invalid.
        /// </summary>
        private const string CMD_LINE_PRINT_HELP1 = "-h";
        private const string CMD_LINE_PRINT_HELP2 = "-?";
        private const string CMD_LINE_PRINT_HELP3 = "?";
        private const string CMD_LINE_PRINT_VERSION = "-version";
        private const string CMD_LINE_PRINT_LICENSE = "-license";

        /// <summary>
        /// For these prefix options only the part up to and including '=' is lower-cased before
        /// comparison, so -OutAuto=dir matches, while the value after '=' keeps its case.
        /// </summary>
        private const string CMD_LINE_OUTPUT_AUTO_PATH = "-outauto=";
        private const string CMD_LINE_OUTPUT_DEBUG_PATH = "-outdebug=";

        /// <summary>
        /// Takes an integer from 0 to 9 inclusive, stored in Message.Verbosity.
        /// </summary>
        private const string CMD_LINE_VERBOSITY = "-verb=";
        /// <summary>
        /// Unlike the other value options this one may be given several times; each occurrence adds
        /// one suppression flag.
        /// </summary>
        private const string CMD_LINE_VERBOSITY_SUPRESSION = "-verbsuppress=";

        private const string CMD_LINE_MSG_STYLE = "-msgstyle=";

        private const string CMD_LINE_MSG_PATH = "-msgpath=";

        /// <summary>
        /// The value must parse as an integer greater than zero.
        /// </summary>
        private const string CMD_LINE_NETWORK_LICENSE_RETRY = "-networkretry=";
        /// <summary>
        /// The value is stored as given with no validation, so an empty value after '=' yields an
        /// empty string rather than null.
        /// </summary>
        private const string CMD_LINE_NETWORK_LICENSE_CHECKOUT = "-networkcheckout=";
        /// <summary>
        /// Has no value and is compared case-insensitively.
        /// </summary>
        private const string CMD_LINE_NETWORK_LICENSE_CHECKIN = "-networkcheckin";

        /// <summary>
        /// Every argument except the executable name, in command-line order; each Arg carries a
        /// used flag that the checks set, so one argument is consumed only once.
        /// </summary>
        static private List<Arg> _args = new List<Arg> ();

        /// <summary>
        /// Set once by the matching check; a second occurrence exits instead of setting them again.
        /// </summary>
        static private bool _printHelp = false;
        static private bool _printVersion = false;
        static private bool _printLicense = false;

        /// <summary>
        /// -1 means the option was not given; a value taken from the option is always at least 1.
        /// </summary>
        static private int _networkRetry = -1;
        /// <summary>
        /// Stays null when the option is absent; ProcessAllArguments tests for null to detect a
        /// conflict with -networkCheckin.
        /// </summary>
        static private string _networkCheckout = null;
        static private bool _networkCheckin = false;

        /// <summary>
        /// Null when the option is absent; otherwise an absolute path already checked to be an
        /// existing directory.
        /// </summary>
        static private FileName _outAutoPath = null;
        static private FileName _outDebugPath = null;

        /// <summary>
        /// Results of ProcessAllArguments; each stays false until its exact flag has been claimed.
        /// </summary>
        public static bool PrintHelp { get { return _printHelp; } }
        public static bool PrintVersion { get { return _printVersion; } }
        public static bool PrintLicense { get { return _printLicense; } }

        public static int NetworkRetry { get { return _networkRetry; } }
        public static string NetworkCheckout { get { return _networkCheckout; } }
        public static bool NetworkCheckin { get { return _networkCheckin; } }

        public static FileName OutAutoPath { get { return _outAutoPath; } }
        public static FileName OutDebugPath { get { return _outDebugPath; } }

        /// <summary>
        /// Runs before the first use of any CmdLine member, so _args is filled before
        /// ProcessAllArguments or any property is reached; Environment.GetCommandLineArgs puts the
        /// executable name first, and that element is skipped.
        /// </summary>
        static CmdLine ()
        {
            // False only for the first element, so the loop skips the executable name and adds all
            // later arguments.
            bool executableNameParsed = false;
            string[] cmdLineArgs = Environment.GetCommandLineArgs ();
            foreach (string cmdLineArg in cmdLineArgs)
            {
                if (executableNameParsed == true)
                {
                    _args.Add (new Arg (cmdLineArg));
                }

                executableNameParsed = true;

            }
        }

        /// <summary>
        /// Claims -h, -? and ?; because _printHelp itself is the duplicate flag, any two of these
        /// spellings together, e.g. '-h ?', end the process with ERROR_COMMAND_LINE_ARG.
        /// </summary>
        static void CheckForHelp ()
        {
            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    if (arg.Get == CMD_LINE_PRINT_HELP1 ||
                        arg.Get == CMD_LINE_PRINT_HELP2 ||
                        arg.Get == CMD_LINE_PRINT_HELP3)
                    {
                        if (_printHelp == true)
                        {
                            Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                null, "multiple help command line options found");
                            // Exit ends the process here, so the second help argument is never
                            // marked used.
                            Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                        }

                        _printHelp = true;
                        arg._isUsed = true;

                        // ProcessAllArguments runs CheckForVerbosity first, so this trace appears
                        // when -verb selected the debug level.
                        if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                        {
                            Console.WriteLine ("Found command line option '" + arg.Get + "'");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as CheckForHelp for the single -version spelling; a second -version exits
        /// with ERROR_COMMAND_LINE_ARG.
        /// </summary>
        static void CheckForVersion ()
        {
            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false && arg.Get == CMD_LINE_PRINT_VERSION)
                {
                    if (_printVersion == true)
                    {
                        Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                            null, "multiple -version command line options found");
                        Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                    }

                    _printVersion = true;
                    arg._isUsed = true;

                    if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                    {
                        Console.WriteLine ("Found command line option '" + arg.Get + "'");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for -license; the result is exposed through PrintLicense.
        /// </summary>
        static void CheckForLicense ()
        {
            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false && arg.Get == CMD_LINE_PRINT_LICENSE)
                {
                    if (_printLicense == true)
                    {
                        Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                            null, "multiple -license command line options found");
                        Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                    }

                    _printLicense = true;
                    arg._isUsed = true;

                    if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                    {
                        Console.WriteLine ("Found command line option '" + arg.Get + "'");
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -outauto=&lt;dir&gt; argument, turns the value into an absolute path and
        /// accepts it only if that directory exists; a missing directory prints an error and help,
        /// then exits with ERROR_COMMAND_LINE_OPTION.
        /// </summary>
        static void CheckForOutputAutoPath ()
        {
            // Duplicate detection is local to this scan, unlike the help, version and license
            // flags, which use their static fields.
            bool pathFound = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    // Holds the length of the -outauto= prefix, which the Substring calls below
                    // use both for the comparison and for splitting off the value.
                    int CMD_LINE_NETWORK_LICENSE_RETRY_len = CMD_LINE_OUTPUT_AUTO_PATH.Length;

                    // Substring throws when the argument is shorter than the prefix, e.g. '-h';
                    // the catch below swallows that and any other exception, leaving the argument
                    // unused for another check or for the final invalid-option loop.
                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_NETWORK_LICENSE_RETRY_len).ToLower ();

                        if (argSubStrLwr == CMD_LINE_OUTPUT_AUTO_PATH)
                        {
                            // A second matching argument exits with ERROR_COMMAND_LINE_ARG without
                            // printing help.
                            if (pathFound == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -outauto command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            // Everything after '=' is the directory, e.g. '-outauto=gen' gives
                            // 'gen', which MakeAbsolutePath turns into an absolute path before
                            // IsDirExist tests it.
                            string autoPathArg = arg.Get.Substring (CMD_LINE_NETWORK_LICENSE_RETRY_len);
                            FileName autoPath = new FileName (autoPathArg);
                            autoPath.MakeAbsolutePath ();
                            if (autoPath.IsDirExist () == false)
                            {
                                string errorStr = "invalid output path command line option '" + arg.Get + "' found; path invalid or does not exist";

                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                Program.OutputHelp ();
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                            }
                            else
                            {
                                _outAutoPath = autoPath;
                                pathFound = true;
                            }

                            // Reached only on success, since every failure branch above calls
                            // Environment.Exit.
                            arg._isUsed = true;

                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                                // _outAutoPath is non-null here because the failure branch has
                                // already exited.
                                Console.WriteLine ("Auto-generated code file(s) will be written to directory '{0}'", _outAutoPath.Read ());
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as CheckForOutputAutoPath for -outdebug=&lt;dir&gt;, storing the result in
        /// _outDebugPath.
        /// </summary>
        static void CheckForOutputDebugPath ()
        {
            bool pathFound = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_OUTPUT_DEBUG_PATH_len = CMD_LINE_OUTPUT_DEBUG_PATH.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_OUTPUT_DEBUG_PATH_len).ToLower ();

                        if (argSubStrLwr == CMD_LINE_OUTPUT_DEBUG_PATH)
                        {
                            if (pathFound == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -outdebug command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string debugPathArg = arg.Get.Substring (CMD_LINE_OUTPUT_DEBUG_PATH_len);
                            FileName debugPath = new FileName (debugPathArg);
                            debugPath.MakeAbsolutePath ();
                            if (debugPath.IsDirExist () == false)
                            {
                                string errorStr = "invalid output path command line option '" + arg.Get + "' found; path invalid or does not exist";

                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                Program.OutputHelp ();
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                            }
                            else
                            {
                                _outDebugPath = debugPath;
                                pathFound = true;
                            }

                            arg._isUsed = true;

                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                                Console.WriteLine ("Debug file(s) will be written to directory '{0}'", _outDebugPath.Read ());
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -verb=&lt;n&gt; argument and writes n straight into Message.Verbosity, so its
        /// effect on trace output starts as soon as it is parsed.
        /// </summary>
        static void CheckForVerbosity ()
        {
            bool verbosityFound = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_VERBOSITY_LEN = CMD_LINE_VERBOSITY.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_VERBOSITY_LEN).ToLower ();

                        if (argSubStrLwr == CMD_LINE_VERBOSITY)
                        {
                            if (verbosityFound == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -verb command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string rightHalfStr = arg.Get.Substring (CMD_LINE_VERBOSITY_LEN);
                            int newVerb;
                            // TryParse failure and values outside 0-9 are both rejected, e.g.
                            // '-verb=5' sets 5, while '-verb=10' or '-verb=x' prints an error and
                            // help and exits.
                            if (Int32.TryParse (rightHalfStr, out newVerb) == false || newVerb < 0 || newVerb > 9)
                            {
                                string errorStr = "invalid verbosity command line option '" + arg.Get + "' found";

                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                Program.OutputHelp ();
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                            }
                            else
                            {
                                Message.Verbosity = newVerb;
                                verbosityFound = true;
                            }

                            arg._isUsed = true;
                            // Compared after the assignment, so a -verb option that selects the
                            // debug level prints its own trace line.
                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Claims every -verbsuppress=&lt;kind&gt; argument, with no duplicate check, OR-ing the
        /// matching VerbositySuppression bit into Message.VerbositySuppressionSetting.
        /// </summary>
        static void CheckForVerbositySuppression ()
        {
            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_VERBOSITY_SUPRESSION_LEN = CMD_LINE_VERBOSITY_SUPRESSION.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_VERBOSITY_SUPRESSION_LEN).ToLower ();

                        if (argSubStrLwr == CMD_LINE_VERBOSITY_SUPRESSION)
                        {
                            string rightHalfStr = arg.Get.Substring (CMD_LINE_VERBOSITY_SUPRESSION_LEN);
                            // The value is matched case-sensitively against the upper-case names;
                            // '-verbsuppress=warning' falls to the default branch and exits.
                            switch (rightHalfStr)
                            {
                                case @"BANNER":
                                    // Bits accumulate across arguments: '-verbsuppress=WARNING
                                    // -verbsuppress=INFO' leaves both VST_WARNING and VST_INFO
                                    // set, and a repeat of the same kind changes nothing.
                                    Message.VerbositySuppressionSetting |= (int)VerbositySuppression.VST_BANNER;
                                    break;
                                case @"SUMMARY":
                                    Message.VerbositySuppressionSetting |= (int)VerbositySuppression.VST_SUMMARY;
                                    break;
                                case @"WARNING":
                                    Message.VerbositySuppressionSetting |= (int)VerbositySuppression.VST_WARNING;
                                    break;
                                case @"ERROR":
                                    Message.VerbositySuppressionSetting |= (int)VerbositySuppression.VST_ERROR;
                                    break;
                                case @"INFO":
                                    Message.VerbositySuppressionSetting |= (int)VerbositySuppression.VST_INFO;
                                    break;
                                default:
                                    // Any other value, including an empty one after '=', prints an
                                    // error and help and exits.
                                    string errorStr = "invalid verbosity suppresion command line option '" + arg.Get + "' found";

                                    Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                    Program.OutputHelp ();
                                    Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                                    break;
                            }

                            arg._isUsed = true;

                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -msgstyle=&lt;name&gt; argument and sets Message.MessageStyleSetting; the
        /// names are DALRALIO, GNU, MSDV and DIAB.
        /// </summary>
        static void CheckForMessageStyle ()
        {
            bool foundMessageStyle = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_MSG_STYLE_LEN = CMD_LINE_MSG_STYLE.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_MSG_STYLE_LEN).ToLower ();

                        if (argSubStrLwr == CMD_LINE_MSG_STYLE)
                        {
                            if (foundMessageStyle == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -msgStyle command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string rightHalfStr = arg.Get.Substring (CMD_LINE_MSG_STYLE_LEN);
                            // The text after '=' is compared as is, so '-msgstyle=gnu' is rejected
                            // while '-MSGSTYLE=GNU' is accepted, because only the prefix is
                            // lower-cased.
                            switch (rightHalfStr)
                            {
                                case @"DALRALIO":
                                    Message.MessageStyleSetting = MessageStyle.MSG_DALRALIO_DEFAULT;
                                    break;
                                case @"GNU":
                                    Message.MessageStyleSetting = MessageStyle.MSG_GNU_C_COMPILER;
                                    break;
                                case @"MSDV":
                                    Message.MessageStyleSetting = MessageStyle.MSG_MS_DEV_STUDIO;
                                    break;
                                case @"DIAB":
                                    Message.MessageStyleSetting = MessageStyle.MSG_DIAB_COMPILER;
                                    break;
                                default:
                                    string errorStr = "invalid message style command line option '" + arg.Get + "' found";

                                    Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                    Program.OutputHelp ();
                                    Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                                    break;
                            }

                            // Set after the switch; the default branch never gets here because it
                            // exits the process.
                            foundMessageStyle = true;

                            arg._isUsed = true;
                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -msgpath= argument; ASIS and ABS, matched case-sensitively, select
        /// MessagePath.MSG_PATH_ASIS or MSG_PATH_ABSOLUTE.
        /// </summary>
        static void CheckForMessagePath ()
        {
            bool foundMessagePath = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_MSG_PATH_LEN = CMD_LINE_MSG_PATH.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_MSG_PATH_LEN).ToLower ();

                        if (argSubStrLwr == CMD_LINE_MSG_PATH)
                        {
                            if (foundMessagePath == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -msgPath command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string rightHalfStr = arg.Get.Substring (CMD_LINE_MSG_PATH_LEN);
                            // The value must be exactly ASIS or ABS; anything else, including an
                            // empty value, prints an error and help and exits.
                            switch (rightHalfStr)
                            {
                                case @"ASIS":
                                    Message.MessagePathSetting = MessagePath.MSG_PATH_ASIS;
                                    break;
                                case @"ABS":
                                    Message.MessagePathSetting = MessagePath.MSG_PATH_ABSOLUTE;
                                    break;
                                default:
                                    string errorStr = "invalid message path command line option '" + arg.Get + "' found";

                                    Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                    Program.OutputHelp ();
                                    Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                                    break;
                            }

                            foundMessagePath = true;

                            arg._isUsed = true;
                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -networkretry=&lt;n&gt; argument and stores n in _networkRetry.
        /// </summary>
        static void CheckForNetworkRetry ()
        {
            bool networkRetryFound = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_NETWORK_LICENSE_RETRY_len = CMD_LINE_NETWORK_LICENSE_RETRY.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_NETWORK_LICENSE_RETRY_len).ToLower ();

                        if (argSubStrLwr == CMD_LINE_NETWORK_LICENSE_RETRY)
                        {
                            if (networkRetryFound == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -networkRetry command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string retriesHalfStr = arg.Get.Substring (CMD_LINE_NETWORK_LICENSE_RETRY_len);

                            int retries;
                            // Zero, negatives and non-numbers are rejected, e.g. '-networkretry=3'
                            // stores 3 while '-networkretry=0' exits with
                            // ERROR_COMMAND_LINE_OPTION.
                            if (Int32.TryParse (retriesHalfStr, out retries) == false || retries <= 0)
                            {
                                string errorStr = "invalid network retry command line option '" + arg.Get + "' found";

                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                                Program.OutputHelp ();
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                            }
                            else
                            {
                                _networkRetry = retries;
                                networkRetryFound = true;
                            }

                            arg._isUsed = true;

                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Sets the -networkCheckin flag; the conflict with -networkCheckout is checked later in
        /// ProcessAllArguments, after both scans have run.
        /// </summary>
        static void CheckForNetworkCheckin ()
        {
            foreach (Arg arg in _args)
            {
                // This is a flag with no value, so it must match the whole argument.
                if (arg._isUsed == false && arg.Get.ToLower () == CMD_LINE_NETWORK_LICENSE_CHECKIN)
                {
                    // Two occurrences, in any letter case, end the process with
                    // ERROR_COMMAND_LINE_ARG.
                    if (_networkCheckin == true)
                    {
                        Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                            null, "multiple -networkCheckin command line options found");
                        Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                    }

                    _networkCheckin = true;
                    arg._isUsed = true;

                    if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                    {
                        Console.WriteLine ("Found command line option '" + arg.Get + "'");
                    }
                }
            }
        }

        /// <summary>
        /// Claims one -networkcheckout= argument; unlike the other value options nothing here can
        /// reject the value, and only a repeat exits.
        /// </summary>
        static void CheckForNetworkCheckout ()
        {
            bool networkCheckoutFound = false;

            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    int CMD_LINE_NETWORK_LICENSE_CHECKOUT_len = CMD_LINE_NETWORK_LICENSE_CHECKOUT.Length;

                    try
                    {
                        string argSubStrLwr =
                            arg.Get.Substring (0, CMD_LINE_NETWORK_LICENSE_CHECKOUT_len).ToLower ();

                        if (argSubStrLwr == CMD_LINE_NETWORK_LICENSE_CHECKOUT)
                        {
                            if (networkCheckoutFound == true)
                            {
                                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_ARG,
                                    null, "multiple -networkCheckout command line options found");
                                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_ARG);
                            }

                            string rightHalfStr = arg.Get.Substring (CMD_LINE_NETWORK_LICENSE_CHECKOUT_len);
                            
                            // Non-null from here on, even for an empty value, which is what the
                            // -networkCheckin conflict test in ProcessAllArguments looks for.
                            _networkCheckout = rightHalfStr;

                            networkCheckoutFound = true;

                            arg._isUsed = true;

                            if (Message.Verbosity == SemanticCheck.SE_DEBUG)
                            {
                                Console.WriteLine ("Found command line option '" + arg.Get + "'");
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        }

        /// <summary>
        /// Meant to run once after startup; it assigns Program._sourceFile, fills the static
        /// settings and exits the process on any bad argument, and the properties return their
        /// defaults until it has run.
        /// </summary>
        public static void ProcessAllArguments ()
        {
            /* This allows you to throw in the Path to SELLEZO in the argument.  Since SELLEZO always
             * attempts to open the file passed in via command line in the directory given.  
             * This adds the specified path to the input file name.  
             */
            foreach (Arg arg in _args)
            {
                // The first argument not starting with '-', other than the help option '?', is
                // taken as the source file. Only the first one is taken, so any further non-option
                // argument stays unused and is reported as invalid by the final loop.
                if (arg.Get[0] != '-' && arg.Get != CMD_LINE_PRINT_HELP3)
                {
                    arg._isUsed = true;
                    // Stored as written; unlike the output paths it is not made absolute or
                    // checked for existence here.
                    Program._sourceFile = new FileName (arg.Get);
                    break;
                }
            }

            // Verbosity is parsed first so the debug trace lines in every later check already
            // follow the -verb value; the other checks match disjoint arguments, so their order
            // does not change which argument each one claims.
            CheckForVerbosity ();
            CheckForHelp ();
            CheckForVersion ();
            CheckForLicense ();
            CheckForVerbositySuppression ();
            CheckForMessageStyle ();
            CheckForMessagePath ();
            CheckForNetworkRetry ();
            CheckForNetworkCheckin ();
            CheckForNetworkCheckout ();
            CheckForOutputAutoPath ();
            CheckForOutputDebugPath ();
            // Giving both options ends the process with ERROR_COMMAND_LINE_NETWORK, even when
            // -networkcheckout= carries an empty value.
            if (_networkCheckin == true && _networkCheckout != null)
            {
                Message.OutputMessage (MessageType.Error, MessageNumber.ERROR_COMMAND_LINE_NETWORK,
                    null, "invalid combination of -networkCheckin and -networkCheckout options");
                Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_NETWORK);
            }

            // Anything no check claimed, such as a misspelled option or a second source file, is
            // reported; the process exits at the first one, so only that one is named.
            foreach (Arg arg in _args)
            {
                if (arg._isUsed == false)
                {
                    string errorStr = "invalid command line option '" + arg.Get + "' found";

                    Message.OutputMessage (MessageType.Error,
                        MessageNumber.ERROR_COMMAND_LINE_OPTION, null, errorStr);
                    Program.OutputHelp ();
                    Environment.Exit (MessageNumber.ERROR_COMMAND_LINE_OPTION);
                }
            }
        }

        /// <summary>
        /// One command-line argument plus the used flag that the CheckFor methods and the
        /// source-file loop set when they claim it.
        /// </summary>
        private class Arg
        {
            public Arg (string str)
            {
                _str = str;
            }

            private string _str;
            public string Get { get { return _str; } }

            /// <summary>
            /// Starts false; once true, no later check looks at the argument, and the final loop in
            /// ProcessAllArguments skips it.
            /// </summary>
            public bool _isUsed;

            public string _errorMsg;
        }
    }
}
