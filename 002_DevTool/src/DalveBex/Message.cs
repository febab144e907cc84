/*
 * Keeps static counters of errors, warnings and informational messages for the whole run, together
 * with settings for verbosity, suppression bits, message layout and path form. OutputMessage
 * counts each message, builds a short type-and-id prefix, adds a location taken from
 * Program._sourceFile, and writes the line to the console unless a suppression bit or the
 * verbosity level holds it back. Settings must be assigned before messages are output to affect
 * them. FirstErrorCode keeps the id of the first error, and Program uses it as the process exit
 * code.
 */
using System;
using System.Runtime.CompilerServices;
using DevTool;

namespace DalveBex
{
    /// <summary>
    /// holds functions and info used to produce compiler error messages
    /// </summary>
    class Message
    {
        #region general error & warning messages

        /// <summary>
        /// The counters are incremented before the suppression and verbosity checks, so suppressed
        /// and unprinted messages are still counted.
        /// </summary>
        private static int _errorCnt = 0;
        public static int ErrorCnt
        {
            get { return _errorCnt; }
        }

        private static int _warningCnt = 0;
        public static int WarningCnt
        {
            get { return _warningCnt; }
        }

        private static int _infoCnt = 0;
        public static int InfoCnt
        {
            get { return _infoCnt; }
        }

        /// <summary>
        /// Stays zero until an error with a nonzero id arrives. An error with id 0 leaves it at
        /// zero, so a later error's id can still become the first code.
        /// </summary>
        private static int _firstErrorCode = 0;
        public static int FirstErrorCode
        {
            get { return _firstErrorCode; }
        }

        #endregion

        #region message formatting and error values

        /// <summary>
        /// Default 5. Above 1, every unsuppressed message and the compile header print. At 1, only
        /// errors with an id below 200 print. At 0, OutputMessage prints nothing.
        /// </summary>
        private static int _verbosity = 5;
        public static int Verbosity
        {
            get { return _verbosity; }
            set { _verbosity = value; }
        }

        /// <summary>
        /// Bit mask: 0x0001 hides the first-message header, 0x0004 hides warnings, 0x0008 hides
        /// errors and 0x0010 hides informational messages.
        /// </summary>
        private static int _verbositySuppression = 0;
        public static int VerbositySuppressionSetting
        {
            get { return _verbositySuppression; }
            set { _verbositySuppression = value; }
        }

        private static MessageStyle _messageStyle = MessageStyle.MSG_DALRALIO_DEFAULT;
        public static MessageStyle MessageStyleSetting
        {
            get { return _messageStyle; }
            set { _messageStyle = value; }
        }

        /// <summary>
        /// With MSG_PATH_ABSOLUTE the file name is converted with MakeAbsolutePath before it is
        /// shown; otherwise it is shown as read.
        /// </summary>
        private static MessagePath _messagePath = MessagePath.MSG_PATH_ASIS;
        public static MessagePath MessagePathSetting
        {
            get { return _messagePath; }
            set { _messagePath = value; }
        }

        #endregion

        #region message output function

        public static void OutputMessage(
            MessageType mt,
            int id,
            string state,
            string msg)
        {
            // Taken before this call increments any counter, so it is true only while no message
            // has been counted yet.
            bool isFirstMessage =
                (_errorCnt == 0) && (_warningCnt == 0) && (_infoCnt == 0);

            // select message type strings
            string smType = "";
            switch (mt)
            {
                case MessageType.Error:
                    ++_errorCnt;
                    smType = "error";

                    // Only the first nonzero error id is kept; later errors do not replace it.
                    if (_firstErrorCode == 0)
                        _firstErrorCode = id;
                    break;
                case MessageType.Warning:
                    ++_warningCnt;
                    smType = "warning";
                    break;
                case MessageType.Informational:
                    ++_infoCnt;
                    smType = "info";
                    break;
            }

            string formattedType = "";
            // An unknown style leaves formattedType empty, so shortMsg becomes an empty string.
            switch (_messageStyle)
            {
                case MessageStyle.MSG_GNU_C_COMPILER:
                    formattedType = "{0}: [{1}] ";
                    break;
                case MessageStyle.MSG_DALRALIO_DEFAULT:
                case MessageStyle.MSG_MS_DEV_STUDIO:
                    // DALRALIO and MS Developer Studio share the "SELLEZO ERROR [id]" prefix and differ
                    // only in the location layout below.
                    formattedType = "SELLEZO {0} [{1}] ";
                    // Example: an error with id 103 in this style gives "SELLEZO ERROR [103] ".
                    smType = smType.ToUpper();
                    break;
                case MessageStyle.MSG_DIAB_COMPILER:
                    // This format has no trailing space, e.g. "error (dcc:103)".
                    formattedType = "{0} (dcc:{1})";
                    break;
            }

            // generate message
            string shortMsg = string.Format(formattedType, smType, id);

            // get file info
            FileName file = new FileName();
            if (Program._sourceFile != null)
            {
                file.Open(Program._sourceFile.Read());
                if (_messagePath == MessagePath.MSG_PATH_ABSOLUTE)
                {
                    file.MakeAbsolutePath();
                }
            }

            string location = "";
            // format message location
            if (Program._sourceFile == null)
            {
                // Without a source file, every style uses the same layout, e.g. "SELLEZO ERROR
                // [103] : " followed by the message.
                location = shortMsg + ": ";
            }
            else
            {
                switch (_messageStyle)
                {
                    case MessageStyle.MSG_GNU_C_COMPILER:
                        // <filename>: <shortMsg>
                        if (null == state)
                        {
                            location = string.Format("{0}: {1}: ",
                                file.Read(), shortMsg);
                        }
                        // <filename> state <state>: <shortMsg>
                        else
                        {
                            location = string.Format("{0}:{2}: {1}: ",
                                file.Read(), shortMsg, state);
                        }
                        break;

                    case MessageStyle.MSG_DALRALIO_DEFAULT:
                        // <shortMsg> file "<filename>"
                        if (null == state)
                        {
                            location = string.Format("   {0}file \"{1}\": ",
                                shortMsg, file.Read());
                        }
                        // <shortMsg> file <filename> state <state>:
                        else
                        {
                            location = string.Format("   {0}file \"{1}\" state {2}: ",
                                shortMsg, file.Read(), state);
                        }
                        break;

                    case MessageStyle.MSG_MS_DEV_STUDIO:
                        // <filename> : <shortMsg>
                        if (null == state)
                        {
                            location = string.Format("{0} : {1}: ",
                                file.Read(), shortMsg);
                        }
                        // <filename>(<state>) : <shortMsg>
                        else
                        {
                            location = string.Format("{0}({2}) : {1}: ",
                                file.Read(), shortMsg, state);
                        }
                        break;

                    case MessageStyle.MSG_DIAB_COMPILER:
                        // "<filename>": <shortMsg>
                        if (null == state)
                        {
                            location = string.Format("\"{0}\": {1}: ",
                                file.Read(), shortMsg);
                        }
                        // "<filename>", state <state>: <shortMsg>
                        else
                        {
                            location = string.Format("\"{0}\", state {2}: {1}: ",
                                file.Read(), shortMsg, state);
                        }
                        break;
                } // end switch
            } // end else

            // suppression check
            bool isSuppressedMsg = false;
            // Each message type checks only its own bit. A type outside the three cases is never
            // suppressed.
            if ((mt == MessageType.Error) &&
                (_verbositySuppression & 0x0008) != 0)
            {
                isSuppressedMsg = true;
            }

            if ((mt == MessageType.Warning) &&
                (_verbositySuppression & 0x0004) != 0)
            {
                isSuppressedMsg = true;
            }

            if ((mt == MessageType.Informational) &&
                (_verbositySuppression & 0x0010) != 0)
            {
                isSuppressedMsg = true;
            }

            // print header on first message
            if (isFirstMessage && (isSuppressedMsg == false) && (_verbosity > 1) &&
                ((_verbositySuppression & 0x0001) == 0))
            {
                // Printed only when the first counted message is also shown. If that first message
                // is suppressed, the counters are already nonzero afterwards, so no later message
                // prints the header.
                Console.WriteLine("   compiling '{0}'...", file.Read());
            }

            // output line to console
            if (isSuppressedMsg == false)
            {
                // Example at verbosity 1: an error with id 103 prints, while an error with id 203
                // and all warnings stay silent.
                if ((_verbosity > 1) ||
                    ((_verbosity > 0) && ((mt == MessageType.Error) && (id < 200))))
                {
                    Console.WriteLine(location + msg);
                }
            }
        }

        #endregion
    } // end class
} // end namespace
