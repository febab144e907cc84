/*
 * Entry point of the state machine compiler. Main processes the command-line arguments, reads
 * license details through Gasket, and handles the one-shot options (version, help, license,
 * network checkout and checkin), each of which exits early. It then checks the source file,
 * creates a state machine and the compiler that matches the file type, parses the XML, and
 * resolves transition destinations against the full state list. After an unregistered size check,
 * it builds and exits with Message.FirstErrorCode. Message reads _sourceFile to place file names
 * in its output, so messages printed before a source file is known carry no location.
 */
#region Headers

using System;
using System.Collections.Generic; 

using DalveBex;

using DevTool;

#endregion


namespace DalveBex
{
    /// <summary>
    /// take in a state machine in xml form and output
    /// auto-generated MCU code
    /// </summary>
    class Program
    {
        /// <summary>
        /// Placeholders are license level, a two-digit license number and the license letter.
        /// Example: level 3, number 7 and letter 'b' give "V3.07b". The year is taken from the
        /// clock when the type is initialized.
        /// </summary>
        static String Header = "SM Compiler V{0}.{1,2:D2}{2}                  Northwind Tools              (C) 2007-" + DateTime.Now.ToString("yyyy");
    
        /// <summary>
        /// Printed by the help option in Main and by OutputHelp.
        /// </summary>
        static String Help =
            Environment.NewLine +
            "The state machine compiler takes as input an Northwind Tools XML state machine" + Environment.NewLine +
            "and outputs auto-generated code to be compiled/assembled by the target tools." + Environment.NewLine +
            Environment.NewLine +
            "Usage:" + Environment.NewLine +
            "   Sellezo [Options] <SourceXmlFile>" + Environment.NewLine +
            Environment.NewLine +
            "Options:" + Environment.NewLine +
            "   -h, -?, ?         Prints this help listing" + Environment.NewLine +
            "   -version          Prints the version information\n" + Environment.NewLine +
            "   -license          Prints registration information (invoice, PO, etc)" + Environment.NewLine +
            "   -outAuto=<PATH>   Specify a path to where the auto-generated code file(s) should" + Environment.NewLine +
            "                     be written. Default is current working directory." + Environment.NewLine +
            "   -outDebug=<PATH>  Specify a path to where the state machine debug file should be" + Environment.NewLine +
            "                     written. Default is current working directory." + Environment.NewLine +
            "   -verb=<N>         Set the console verbosity level, where N is in the" + Environment.NewLine +
            "                     range of 0 (no output) to 9 (full messaging)." + Environment.NewLine +
            "                     Default level is 5." + Environment.NewLine +
            "   -verbSuppress=<TYPE> Message suppression by type - BANNER, SUMMARY, WARNING, ERROR" + Environment.NewLine +
            "   -msgStyle=<STYLE> Dictates the formatting of error and warning" + Environment.NewLine +
            "                     messages for compatibility with various IDEs" + Environment.NewLine +
            "                        DALRALIO : standard DALRALIO style (default)" + Environment.NewLine +
            "                        GNU  : GNU Toolkit format" + Environment.NewLine +
            "                        MSDV : MS Developer Studio format" + Environment.NewLine +
            "                        DIAB : Diab (WindRiver) compiler format" + Environment.NewLine +
            "   -msgPath=<FORMAT> Dictates the formatting of file paths in messages" + Environment.NewLine +
            "                        ASIS : output same as input file name (default)" + Environment.NewLine +
            "                        ABS  : output absolute path w/ file name" + Environment.NewLine +
            "   -networkRetry=<sec> Network server max retry time" + Environment.NewLine +
            "   -networkCheckout=<YYYY:MM:DD:HH:MM>" + Environment.NewLine +
            "                     Extended network licence checkout, e.g., 2010:08:17:23:30" + Environment.NewLine +
            "   -networkCheckin   Early-return of a checked out network license";
        

        // demo restrictions
        private static List<string> _demoChecks = new List<string>();

        /// <summary>
        /// source xml file
        /// </summary>
        public static FileName _sourceFile = null;

        /// <summary>
        /// the parsed state machine
        /// </summary>
        private static DevTool.StateMachine _sm = null;

        /// <summary>
        /// Exit codes: 1 for version, help, license and internal failures; 0 after a successful
        /// network checkout or checkin; 103 for source file problems; 203 for the unregistered size
        /// limit; otherwise the first error id, which is 0 when no error was output.
        /// </summary>
        static void Main(string[] args)
        {
            // process the command line arguments
            CmdLine.ProcessAllArguments();
                    
            // handle network-shared license

            string netOutstr;

            // Applied only for a positive value. A failure is reported as error 100, but
            // processing continues.
            if (CmdLine.NetworkRetry > 0)
            {
                if (Gasket.SetCmdLineOption(
                    GasketCmdLineOption.GCLO_Network_Retry,
                    CmdLine.NetworkRetry.ToString(),
                    out netOutstr) != PASSFAIL.PASS)
                {
                    Message.OutputMessage(
                        MessageType.Error,
                        100,
                        null,
                        "-networkretry option failed: " + netOutstr);
                }
            }

            // determine license type

            bool isDalralioSmFloat = false;
            // These outputs are filled by GetLicenseInfo and may be refilled below when the
            // floating flag is set.
            bool isRegistered;
            int euOutMaxBytes;
            int euOutResult;
            uint licLevel;
            uint licNum;
            uint licLetter;
            string licInfo;
            string company;
            string location;
            string releaseDate;
            string version;
            string licDetail;

            // License details are read once here, before any banner or license text is printed.
            Gasket.GetLicenseInfo(
                out isDalralioSmFloat,
                out isRegistered,
                out euOutMaxBytes,
                out euOutResult,
                out licLevel,
                out licNum,
                out licLetter,
                out licInfo,
                out company,
                out location,
                out releaseDate,
                out version,
                out licDetail);

            // determine universal file type
            UniversalFileType fileType = UniversalFileType.Invalid;
            if (_sourceFile != null)
            {
                // Determined before the existence check. fileType stays Invalid when no source
                // file was given, and it is rejected further down.
                fileType = DevTool.LookupInitSafe.GetFileType(_sourceFile);
            }

                // if ETU floating node found, set as SM type
                if (isDalralioSmFloat == true)
                {
                    // With the floating flag set, the product type is registered, the license
                    // details are read again, and isRegistered is then forced true whatever the
                    // re-read returned. If the product type cannot be set, error 1 is reported and
                    // the process exits.
                    if (Gasket.SetProductType(GasketProductType.GPT_State_Machine_Compiler) != PASSFAIL.PASS)
                    {
                        Message.OutputMessage(
                            MessageType.Error, 1, null, "internal error - report to Northwind Tools");
                        System.Environment.Exit(1);
                    }
                    // re-get license info
                    Gasket.GetLicenseInfo(
                        out isDalralioSmFloat,
                        out isRegistered,
                        out euOutMaxBytes,
                        out euOutResult,
                        out licLevel,
                        out licNum,
                        out licLetter,
                        out licInfo,
                        out company,
                        out location,
                        out releaseDate,
                        out version,
                        out licDetail);
                    // since DALRALIO SM floating...
                    isRegistered = true;
                }

            // output message
            if ((Message.Verbosity >= 5) || CmdLine.PrintVersion)
            {
                // The banner prints at verbosity 5 or higher, or whenever -version is given, even
                // at a lower verbosity.
                System.Console.WriteLine(Header, licLevel, licNum, (char)licLetter);

                if (CmdLine.PrintVersion)
                {
                    // -version stops here with code 1, after the banner.
                    System.Environment.Exit(1);
                }
            }

            // output message
            if (CmdLine.PrintHelp)
            {
                // Help is checked after the banner, so at verbosity 5 or higher the banner appears
                // above the help text.
                System.Console.WriteLine(Help);
                System.Environment.Exit(1);
            }

            // informational license info
            if (CmdLine.PrintLicense)
            {
                // Prints the license line, company and location, then exits with code 1.
                // Otherwise, at verbosity 5 or higher, the location line prints, preceded by the
                // demonstration notice when unregistered.
                Console.WriteLine(licInfo + ", released " + releaseDate);
                Console.WriteLine(company);
                Console.WriteLine(location);
                System.Environment.Exit(1);
            }
            // compiler quiet banner mode
            else if (Message.Verbosity >= 5)
            {
                // if no ETU floating node found, use evaluation type message
                if (isRegistered == false)
                {
                    System.Console.WriteLine(
                        "This is a demonstration version of the SM Compiler.");
                }
                // informational license info
                Console.WriteLine(location);
            }

            // network license checkout
            PASSFAIL ret;
            if (CmdLine.NetworkCheckout != null)
            {
                // Checkout is handled before checkin, so when both options are given only checkout
                // runs. Success prints Gasket's reply at verbosity 5 or higher and exits 0;
                // failure reports error 110 and exits 1.
                ret = Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Network_Checkout, CmdLine.NetworkCheckout, out netOutstr);
                if (ret == PASSFAIL.PASS)
                {
                    if (Message.Verbosity >= 5)
                    {
                        System.Console.WriteLine(netOutstr);
                    }
                    System.Environment.Exit(0);
                }
                else
                {
                    Message.OutputMessage(MessageType.Error, 110, null,
                        "-networkCheckout failed: " + netOutstr);
                    System.Environment.Exit(1);
                }
            }

            // network license checkin
            if (CmdLine.NetworkCheckin)
            {
                // Same shape as checkout: failure reports error 110 and exits 1, while success
                // prints the reply at verbosity 5 or higher and exits 0.
                ret = Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Network_Checkin, "1", out netOutstr);
                if (ret != PASSFAIL.PASS)
                {
                    Message.OutputMessage(MessageType.Error, 110, null, "-networkCheckin failed: " + netOutstr);
                    System.Environment.Exit(1);
                }
                if (Message.Verbosity >= 5)
                {
                    System.Console.WriteLine(netOutstr);
                }
                System.Environment.Exit(0);
            }

            // first, make sure we have something to compile
            if (_sourceFile == null)
            {
                // All three source checks use id 103, which is below 200, so they still print at
                // verbosity 1.
                Message.OutputMessage(MessageType.Error, 103, null, "no source file specified");
                System.Environment.Exit(103);
            }

            // and make sure it exists
            if (!_sourceFile.IsExist())
            {
                Message.OutputMessage(MessageType.Error, 103, null, "source file '" + _sourceFile.Read() + "' not found");
                System.Environment.Exit(103);
            }

            // Only the two state machine file types pass; any other type, including Invalid, exits
            // with 103.
            if (fileType != UniversalFileType.StateMachineETpu &&
                fileType != UniversalFileType.StateMachineSpd816)
            {
                Message.OutputMessage(MessageType.Error, 103, null, "source file '" + _sourceFile.Read() +
                    "' of unknown type - must be a state machine and haev the proper file extension");
                System.Environment.Exit(103);
            }

            // create the proper compiler type based on the file extension of the xml
            DevTool.ETpuStateMachineCompiler etpuCompiler = null;
            // Exactly one compiler is created, matching the state machine type chosen here. The
            // build dispatch below relies on SmType agreeing with that choice.
            DevTool.Mc33816StateMachineCompiler spd816Compiler = null;
            
            // create the state machine, now that the type is known
            if (fileType == UniversalFileType.StateMachineETpu)
            {
                _sm = new DevTool.StateMachine(DevTool.StateMachine.StateMachineType.ETpuSM);
                etpuCompiler = new DevTool.ETpuStateMachineCompiler(_sourceFile, CmdLine.OutAutoPath, CmdLine.OutDebugPath);
            }
            else
            {
                _sm = new DevTool.StateMachine(DevTool.StateMachine.StateMachineType.Spd816SM);
                spd816Compiler = new DevTool.Mc33816StateMachineCompiler(_sourceFile, CmdLine.OutAutoPath, CmdLine.OutDebugPath);
            }

            // register the function delegates
            _sm._addStateHandler += new StateMachine.AddState(_sm.AddStateForCompilation);
            // Registered before RestoreFromFile, so any calls that parsing makes through these
            // handlers reach the compilation methods.
            _sm._addTransitionHandler += new StateMachine.AddTransition(_sm.AddTransitionForCompilation);

            // parse the XML file
            _sm.RestoreFromFile(_sourceFile);

            // see if we are looking at symbolic links
            System.Collections.Generic.List<State> smStateMasterList = new System.Collections.Generic.List<State>();
            // The copy holds every parsed state before any conversion runs. Each state then
            // resolves its transition destinations against that full list.
            foreach (State smState in _sm._stateList)
            {
                smStateMasterList.Add(smState);
            }

            foreach (State smState in _sm._stateList)
            {
                smState.ConvertTransitionDestination(smStateMasterList);
            }

            // the demo version has certain restrictions
            if (_sm._stateList.Count > 5 && isRegistered == false)
            {
                // The check applies only to unregistered runs with more than five states. Such a
                // run may compile only if its state names, joined in list order, equal one of
                // these strings exactly.
                _demoChecks.Add("INITIALIZATIONUPDATE_WINDOWSEEKCRANK_LOST_SYNCSTART_ANGLESYNC_ANGLESYNC_LOSTRESTARTERROR");
                _demoChecks.Add("INITIALIZATIONANGLE_ADJUSTIPHINIT_STARTBLANK_TIME_DONEBLANK_TEETHFIRST_EDGESTARTUP_TIMEOUTSECOND_EDGETEST_POSSIBLE_GAPVERIFY_GAPGAP_VERIFIEDUPDATE_SYNC_STATUSCOUNTINGCOUNTING_TIMEOUTTOOTH_BEFORE_GAPTOOTH_AFTER_GAPERRATA_2477_WORKAROUNDSTALLBLANK_TIME_START");
                _demoChecks.Add("STARTIDLEBOOSTPEAKPEAK_ONPEAK_OFFPEAK_TO_HOLDHOLDHOLD_ONHOLD_OFF");

                // get the state names
                string currSmNames = "";
                foreach (State st in _sm._stateList)
                {
                    // Names are joined with no separator, so both the order and the spelling of
                    // the states must match. Example: states "A", "B", "C" give "ABC".
                    currSmNames += st._name;
                }

                // check if a matching state machine exists
                bool isFound = false;
                foreach (string knownSm in _demoChecks)
                {
                    if (knownSm == currSmNames)
                    {
                        isFound = true;
                        break;
                    }
                }

                if (isFound == false)
                {
                    // Id 203 is 200 or above, so at verbosity 1 this error is not printed, but the
                    // process still exits with 203.
                    Message.OutputMessage(MessageType.Error, 203, null,
                        "this a demo limited version and the state machine exceeds the demo size limit; purchase a license to compile this state machine");
                    System.Environment.Exit(203);
                }
            }

            // see how we compile
            if (_sm.SmType == StateMachine.StateMachineType.ETpuSM)
            {
                etpuCompiler.Build(_sm);
            }

            // Both checks run in turn, but only the compiler created for this SmType is non-null
            // and used. Build errors reach the exit code through Message.FirstErrorCode.
            if (_sm.SmType == StateMachine.StateMachineType.Spd816SM)
            {
                spd816Compiler.Build(_sm);
            }

            // return the proper exit code
            System.Environment.Exit(Message.FirstErrorCode);
        }


        #region Static Methods

        /// <summary>
        /// Display Usage information for this Assembler.
        /// </summary>
        public static void OutputHelp()
        {
            // Prints the same Help text as the help option, but returns instead of exiting.
            System.Console.WriteLine(Help);
            return;
        }

        #endregion
    }
}
