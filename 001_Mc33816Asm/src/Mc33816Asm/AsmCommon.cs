namespace Mc33816Asm
{
  //
  // All error codes
  //
  public enum ErrorCode : int
  {
    //
    // easy way to indicate something is wrong --- may or may not
    // be an actual error.  Used, in some cases, as a return condition in
    // which are expecting an error.
    //
    Invalid = -1,


    /// <summary>
    /// Zero means success; every real error is positive and Invalid is negative.
    /// </summary>
    NoError = 0,

    //
    // Internal error
    //
    InternalError = 1,

    //
    // Here we have the first block of codes, the Parse block
    //
    TooFewParameters = 100,
    UnrecognizedInstruction = 101,
    UnrecognizedText = 102,
    InvalidParameter = 110,
    MissingParameter = 111,
    ExtraParameter = 112,
    InvalidParameterInThisCase = 113,
    BadPreProcess = 120,
    IllFormedPreProc = 121,
    IllFormedInclude = 122,
    BadPreProcTrailingText = 123,
    NoOpcodesToVerify = 124,
    VerifyOpcodeFailure = 125,
    VerifyOpcodeCountMismatch = 126,
    UnsupportedIncludeFileConstruct = 127,
    DuplicateDefine = 130,
    IfInsideIf = 131,
    ElseNotAfterIf = 132,
    EndifNotAfterIf = 133,
    EndIfMissing = 134,
    DuplicateLabel = 140,
    UnableToResolveLabel = 141,
    OutOfRangeIsrLabel = 142,

    //
    // near-branch instructions
    //
    JumpTooFar = 150,               // during Resolve pass
    /// <summary>
    /// The forward and backward codes are found while parsing, JumpTooFar only once labels are
    /// resolved.
    /// </summary>
    JumpTooFarForward = 151,        // during Parse pass, forward jump
    JumpTooFarBackward = 152,       // during Parse pass, backward jump
    JumpDestinationLabelMissing = 153,   // branch doesn't exist.
    JumpDestinationOutOfBoundsBackwards = 154,
    JumpDestinationOutOfBoundsForwards = 155,
    /// <summary>
    /// Not every code here is a hard error; some, like this one, describe a possible problem.
    /// </summary>
    JumpLabelUnused = 156,          // label never used in a branch instr

    MaxValueExceeded     = 160,
    ValueOutsideValidRange     = 161,

    //
    // File not found errors
    //
    IncludeFileNoExist = 170,
    AsmFileNoExist = 171,
    UnknownDefinesFileReadError = 172,
    DalralioCppNoExist = 173,
    DalralioCppFailed = 174,

    DuplicateVarName    = 180,
    DuplicateDataBankName   = 181,
    EmptyDataBankDef = 182,
    OutOfDataRam     = 183,
    UndefinedDataBank = 184,
    DatabankBadInit  = 185,

    PossibleDataFrameVarInfo = 190,
    UnstructuredRamAccess  = 191,
    UnstructuredDatabankWrite = 192,
    UnusedVariable = 193,

    UnusedRamDatabank  = 194,
    UnusedDatabankMember  = 195,
    MissingDatabankDeclaration  = 196,
    MissingVariableDeclaration = 197,
    InvalidDatabankMember = 198,
    UnknownError = 199,
    /// <summary>
    /// Both verify outcomes sit in the error numbering, including the success case.
    /// </summary>
    VerifyErrorSuccess = 200,
    VerifyErrorFailure = 201,

    /// <summary>
    /// Output and input file problems start at 300, with open failures kept apart from unknown
    /// write errors.
    /// </summary>
    WritingAsmFileUnknownError = 300,
    WritingBinFileUnknownError = 301,
    WritingCipBinFileUnknownError = 302,
    WritingHexFileUnknownError = 303,
    WritingAsmFileCannotOpen = 304,
    WritingBinFileCannotOpen = 305,
    WritingCipBinFileCannotOpen = 306,
    WritingHexFileCannotOpen = 307,
    ReadingCipKeyFileError = 308,
    ReadingDfiFileError = 309,

    WritingPscFileError = 310,

    WritingCodeRamFileUnknownError = 311,
    WritingCodeRamFileCannotOpen = 312,

    ReadingPscFileCannotOpen = 313,
    WritingDfiListingFileCannotOpen = 314,
    WritingElfDwarfFileError = 315,

    /// <summary>
    /// Command line codes start at 400; the numbers are not contiguous.
    /// </summary>
    CmdLineDuplicateHelp = 400,
    CmdLineMultipleVerbosity = 401,
    CmdLineInvalidVerbosity = 402,
    CmdLineInvalid = 403,
    CmdLineNoSource = 405,
    CmdLineOutputFileNameBaseMultiple = 406,
    CmdLineOutputFileNameBaseInvalid = 407,
    CmdLineMissingFileNameBase = 408,
    CmdLineMsgStyleMultiple = 411,
    CmdLineMsgStyleInvalid = 412,
    CmdLineMsgPathMultiple = 413,
    CmdLineMsgPathInvalid = 414,
    CmdLineSuppressVerbosityMultiple = 415,
    CmdLineSuppressVerbosityInvalid = 416,
    CmdLineStrictMultiple = 417,
    CmdLineManMultiple = 418,
    CmdLineManNotAlone = 419,
    CmdLineDuplicateVersion = 420,
    CmdLineDuplicateMan = 421,
    CmdLineWarnDisableInvalidVal = 422,
    CmdLineWarnDisableDuplicate = 423,
    CmdLineCreateHelpMultiple = 424,
    CmdLineCreateHelpNotAlone = 425,
    CmdLineKeyFileNameMultiple = 426,
    CmdLineKeyFileNameInvalid = 427,
    CmdLinePathNameInvalid = 428,
    CmdLineManCannotOpen = 429,
    CmdLineConvertDfiMultiple = 430,

    /// <summary>
    /// Value is part of the reported code, so existing numbers should not be renumbered.
    /// </summary>
    MaxCodeSizeExceeded = 450,
  }


  /// <summary>
  /// Kinds of reference left unresolved after parsing and patched later; UNKNOWN is zero, the
  /// default.
  /// </summary>
  public enum FixupType : int
  {
    UNKNOWN,
    DATA_VARIABLE,
    DATABANK,
    CODE_LABEL,
    IMMEDIATE,
    INVALID = -1,
  }            // used in Fixup class.
}
