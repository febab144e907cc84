namespace DalveBex
{
   public enum SELLEZO_Message_Codes
   {
      /// <summary>
      /// Codes are explicit, so members can be reordered or added without changing any code already
      /// in use.
      /// </summary>
      ERR_INTERNAL_ERROR = 1,

      /// <summary>
      /// Hundreds group the codes: 100s command line, 200s files, 300s thread content.
      /// </summary>
      ERR_INVALID_COMMAND_OPTION = 100,
      ERR_DUPLICATE_COMMAND_OPTION = 101,
      ERR_INVALID_OPTION_COMBINATION = 102,
      ERR_INVALID_SOURCE_FILE = 103,
      ERR_FAILED_NETWORK_CHECK_IN_OUT = 110,

      ERR_READING_XML_FILE = 200,
      ERR_UNABLE_TO_FIND_SOURCE_FILE = 201,
      ERR_UNABLE_TO_CREATE_DEBUG_FILE = 202,
      ERR_DEMO_LIMITATION = 203,

      ERR_THREAD_HAS_NO_EVENTS = 300,
      ERR_LSR_ASNYCH_ALT_ONLY = 301,
      ERR_UNDEFINED_TRANSITION_TABLE = 302,
      ERR_UNABLE_TO_WRITE_FILE = 303,
      /// <summary>
      /// 400 starts a separate group although it follows the 300s.
      /// </summary>
      ERR_JUMP_TRUE_COMBINATION = 400,
   }

   /// <summary>
   /// Command line message ids, which are also the exit codes.
   /// </summary>
   public static class MessageNumber
   {
      public const int ERROR_COMMAND_LINE_OPTION = (int)SELLEZO_Message_Codes.ERR_INVALID_COMMAND_OPTION;
      public const int ERROR_COMMAND_LINE_ARG = (int)SELLEZO_Message_Codes.ERR_DUPLICATE_COMMAND_OPTION;
      public const int ERROR_COMMAND_LINE_NETWORK = (int)SELLEZO_Message_Codes.ERR_INVALID_OPTION_COMBINATION;
   }

   public static class SemanticCheck
   {
      /// <summary>
      /// The verbosity that gives full messaging.
      /// </summary>
      public const int SE_DEBUG = 9;
   }

   public enum MessageFacility
   {
      scripting = SELLEZO_Message_Codes.ERR_INTERNAL_ERROR
   }

   public enum MessageType
   {
      Error,
      Warning,
      Informational
   }

   public enum MessageStyle
   {
      MSG_DALRALIO_DEFAULT,                // <file name>(<line number>) : <message type> SELLEZO<message code>
      MSG_MS_DEV_STUDIO,               // <file name>(<line number>) : <message type> : SELLEZO<message code> : <message text>
      MSG_GNU_C_COMPILER,              // <file name>:<line number>: <message type>
      MSG_DIAB_COMPILER                // "<file name>", line <line number>: <message type>
   }

   public enum MessagePath
   {
      MSG_PATH_ASIS,                   // Use the path exactly as specified on the cmd line (when the file was added to the project)
      MSG_PATH_ABSOLUTE
   }

} // namespace DalveBex;

namespace DalveBex
{
   public enum VerbositySuppression
   {
      /// <summary>
      /// Powers of two, so several suppressions combine with bitwise OR, for example banner plus
      /// warning gives 5.
      /// </summary>
      VST_BANNER = 1,
      VST_SUMMARY = 2,
      VST_WARNING = 4,
      VST_ERROR = 8,
      VST_INFO = 16
   }
}
