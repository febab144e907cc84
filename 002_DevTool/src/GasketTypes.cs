/*
 * Declares integer-backed enumerations and two callback delegate types. The enums name targets,
 * analog nodes, conditions, coverage states, symbols, files, messages, run commands and hardware
 * states. Every enum member has an explicit value, so adding or reordering members never shifts
 * existing numbers, and a raw int that is stored or passed keeps its meaning. The two delegates
 * are marked for cdecl unmanaged calls, so they can be handed to native code as function pointers.
 * Nothing here holds state or runs logic.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Nodes sit in blocks starting at 16, 32, 48 and 80. The FIRST_ and LAST_ aliases reuse each
/// block's end values, so a range test reads first &lt;= n &amp;&amp; n &lt;= last; for example,
/// the sense block 16..19 holds four nodes and the injector block 32..39 holds eight. Because
/// aliases share values, Enum.ToString or Enum.GetName on such a value may return either name. Zero
/// is not a member, so default(ANALOG_NODE_NUM) matches no node, and INVALID_ANALOG_NODE is -1
/// instead.
/// </summary>
public enum ANALOG_NODE_NUM : int
{
    MC33816_SENSE1_VOLTS = 16,
    MC33816_SENSE2_VOLTS = 17,
    MC33816_SENSE3_VOLTS = 18,
    MC33816_SENSE4_VOLTS = 19,
    MC33816_FIRST_SENSE_VOLTAGE = 16,
    MC33816_LAST_SENSE_VOLTAGE = 19,
    MC33816_INECTOR1_AMPS = 32,
    MC33816_INECTOR2_AMPS = 33,
    MC33816_INECTOR3_AMPS = 34,
    MC33816_INECTOR4_AMPS = 35,
    MC33816_INECTOR5_AMPS = 36,
    MC33816_INECTOR6_AMPS = 37,
    MC33816_INECTOR7_AMPS = 38,
    MC33816_INECTOR8_AMPS = 39,
    MC33816_FIRST_INJECTOR_CURRENT = 32,
    MC33816_LAST_INJECTOR_CURRENT = 39,
    MC33816_DC_DC_V_BOOST = 48,
    MC33816_DC_DC_V_BATT = 49,
    MC33816_DC_DC_V_DRIVER = 50,
    MC33816_DC_DC_I_INDUCTOR = 51,
    MC33816_DC_DC_I_CAPACITOR = 52,
    MC33816_DC_DC_I_SENSE = 53,
    MC33816_DC_DC_I_LOAD = 54,
    MC33816_FIRST_DC_DC_NODE = 48,
    MC33816_LAST_DC_DC_NODE = 54,
    MC33816_DAC_1_VOLTAGE = 80,
    MC33816_DAC_2_VOLTAGE = 81,
    MC33816_DAC_3_VOLTAGE = 82,
    MC33816_DAC_4L_VOLTAGE = 83,
    MC33816_DAC_4H_VOLTAGE = 84,
    MC33816_DAC_4NEG_VOLTAGE = 85,
    MC33816_BOOST_DAC_VOLTAGE = 86,
    MC33816_FIRST_DAC_VOLTAGE = 80,
    MC33816_LAST_DAC_VOLTAGE = 86,
    INVALID_ANALOG_NODE = -1,
}

/// <summary>
/// AU_INVALID is zero, so an unset or default-initialized unit reads as invalid rather than as
/// volts.
/// </summary>
public enum ANALOG_UNIT : int
{
    AU_INVALID = 0,
    AU_VOLTS = 1,
    AU_AMPS = 2,
    AU_UNIT_LESS = 3,
}

public enum CHAN_NODE_STATE : int
{
    CNS_ETPU_HSR_NODE = 0,
    CNS_ETPU_LSR_NODE = 1,
    CNS_ETPU_MRLE_A_NODE = 2,
    CNS_ETPU_MRL_A_NODE = 3,
    CNS_ETPU_MRLE_B_NODE = 4,
    CNS_ETPU_MRL_B_NODE = 5,
    CNS_ETPU_TDL_A_NODE = 6,
    CNS_ETPU_TDL_B_NODE = 7,
    /// <summary>
    /// CNS_NUM equals the count of the eight states above it (0 to 7), so it can size an array
    /// indexed by state. A new state must be placed before it, and CNS_NUM raised to match.
    /// </summary>
    CNS_NUM = 8,
}

/// <summary>
/// Numbering differs from the public Coverage enum: full coverage is 7 here but 6 there, and 1
/// means instruction not hit here but None there. Converting between the two therefore needs a
/// name-by-name mapping, not an int cast.
/// </summary>
internal enum COVERAGE_FLAG : int
{
    COVERAGE_OFF = 0,
    COVERAGE_INSTR_NO_HIT = 1,
    COVERAGE_BRANCH_NO_HIT = 2,
    COVERAGE_ASM_BRANCH_TRUE_HIT = 3,
    COVERAGE_ASM_BRANCH_FALSE_HIT = 4,
    COVERAGE_C_HIT_PARTIAL = 5,
    COVERAGE_ENTRY_INFERRED_HIT = 6,
    COVERAGE_ALL_HIT = 7,
}

/// <summary>
/// Groups are bracketed by start and end marker members, which are not conditions themselves; the
/// members strictly between two markers form the group. For example, the low flag group runs from
/// 23 to 38 between markers 22 and 39, giving sixteen entries, and the high flag group runs from 41
/// to 56. first_conditional and last_conditional bound the whole list.
/// </summary>
public enum Conditional : int
{
    first_conditional = 0,
    invalid = 1,
    start_of_events = 2,
    tdl_a = 3,
    tdl_b = 4,
    mrl_a = 5,
    mrl_b = 6,
    lsr = 7,
    end_of_events = 8,
    start_of_hsrs = 9,
    hsr_1 = 10,
    hsr_2 = 11,
    hsr_3 = 12,
    hsr_4 = 13,
    hsr_5 = 14,
    hsr_6 = 15,
    hsr_7 = 16,
    end_of_hsrs = 17,
    start_of_fm = 18,
    fm_0 = 19,
    fm_1 = 20,
    end_of_fm = 21,
    idj_start_of_flag_low = 22,
    _f0 = 23,
    _f1 = 24,
    _f2 = 25,
    _f3 = 26,
    _f4 = 27,
    _f5 = 28,
    _f6 = 29,
    _f7 = 30,
    _f8 = 31,
    _f9 = 32,
    _f10 = 33,
    _f11 = 34,
    _f12 = 35,
    _f13 = 36,
    _f14 = 37,
    _f15 = 38,
    idj_end_of_flag_low = 39,
    idj_start_of_flag_high = 40,
    f0 = 41,
    f1 = 42,
    f2 = 43,
    f3 = 44,
    f4 = 45,
    f5 = 46,
    f6 = 47,
    f7 = 48,
    f8 = 49,
    f9 = 50,
    f10 = 51,
    f11 = 52,
    f12 = 53,
    f13 = 54,
    f14 = 55,
    f15 = 56,
    idj_end_of_flag_high = 57,
    idj_start_of_misc = 58,
    tc1 = 59,
    tc2 = 60,
    tc3 = 61,
    tc4 = 62,
    _start = 63,
    start = 64,
    opd = 65,
    idj_end_of_misc = 66,
    idj_start_of_voltage = 67,
    _sc1v = 68,
    _sc2v = 69,
    _sc3v = 70,
    _sc1s = 71,
    _sc2s = 72,
    _sc3s = 73,
    sc1v = 74,
    sc2v = 75,
    sc3v = 76,
    _vb = 77,
    vb = 78,
    idj_end_of_voltage = 79,
    idj_start_of_current = 80,
    cur1 = 81,
    cur2 = 82,
    cur3 = 83,
    cur4l = 84,
    cur4h = 85,
    cur4n = 86,
    _cur1 = 87,
    _cur2 = 88,
    _cur3 = 89,
    _cur4l = 90,
    _cur4h = 91,
    _cur4n = 92,
    ocur = 93,
    _ocur = 94,
    idj_end_of_current = 95,
    /// <summary>
    /// State bit n has the value start_of_state_bits + 1 + n; bit 5 gives 96 + 1 + 5 = 102, and
    /// bits 0 to 15 fill 97 to 112.
    /// </summary>
    start_of_state_bits = 96,
    state_bit_0 = 97,
    state_bit_1 = 98,
    state_bit_2 = 99,
    state_bit_3 = 100,
    state_bit_4 = 101,
    state_bit_5 = 102,
    state_bit_6 = 103,
    state_bit_7 = 104,
    state_bit_8 = 105,
    state_bit_9 = 106,
    state_bit_10 = 107,
    state_bit_11 = 108,
    state_bit_12 = 109,
    state_bit_13 = 110,
    state_bit_14 = 111,
    state_bit_15 = 112,
    end_of_state_bits = 113,
    jump_state = 114,
    force_state = 115,
    last_conditional = 116,
}

public enum Coverage : int
{
    Invalid = 0,
    None = 1,
    BranchNone = 2,
    SrcPartial = 3,
    AsmBranchTaken = 4,
    AsmNonBranchTaken = 5,
    All = 6,
}

public enum DISCRETE_NODE_DATA_TYPES : int
{
    DN_Unknown = 0,
    DN_Integer = 1,
    DN_Float = 2,
    DN_Enumerated = 3,
}

public enum EntryTableType : int
{
    unassigned_entry_table = 0,
    standard_entry_table = 1,
    alternate_entry_table = 2,
}

public enum FAST_TEXT_WIN_TYPE : int
{
    FTWT_INVALID = 0,
    FTWT_CONFIG = 1,
    FTWT_REGISTER = 2,
    FTWT_TIMERS = 3,
    FTWT_DATA_MEMORY = 4,
    FTWT_DATA_24_MEMORY = 5,
    FTWT_DATA_SUPV_MEMORY = 6,
    FTWT_CODE_MEMORY = 7,
    FTWT_CODE_SUPV_MEMORY = 8,
    FTWT_PINS_MEMORY = 9,
    FTWT_SPI_MEMORY = 10,
    FTWT_CTRL_MEMORY = 11,
    FTWT_SSSN_MEMORY = 12,
    FTWT_WAIT_ROWS = 13,
    FTWT_IO_PINS = 14,
    FTWT_DACS = 15,
    FTWT_OUTDRV_LIST = 16,
    FTWT_HOST_INTERFACE = 17,
    FTWT_SCHEDULER = 18,
    FTWT_CHANNEL = 19,
    FTWT_COUNTERS = 20,
    FTWT_PERFORMANCE_MONITOR = 21,
    FTWT_BUSSES = 22,
}

/// <summary>
/// Cdecl makes the marshaller build a caller-cleans-stack native function pointer from a delegate
/// instance. The managed delegate must stay referenced for as long as native code may call it, or
/// the garbage collector can reclaim it and leave the pointer dangling.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int FPtr2(string title, string msg, int Type);

/// <summary>
/// The same cdecl marshalling and lifetime rule as FPtr2 applies; every argument after the string
/// arrives as a plain int.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int FPtr3(string target, int verHi, int verLo, int buildChar);

public enum GasketCmdLineOption : int
{
    GCLO_Build_Define = 0,
    GCLO_Script_Define = 1,
    GCLO_Auto_Run = 2,
    GCLO_Hardware_Debug = 3,
    GCLO_Log_File = 4,
    GCLO_Run_Quiet = 5,
    GCLO_Log_Mode_Test_Suite = 6,
    GCLO_Warning_Suppress = 7,
    GCLO_Test_Name = 8,
    GCLO_Network_Retry = 9,
    GCLO_Network_Checkout = 10,
    GCLO_Network_Checkin = 11,
}

/// <summary>
/// GEMN_CHAN is a count of 32; used as a bound on zero-based indices, it allows 0 to 31.
/// </summary>
public enum GasketEtpuMaxNums : int
{
    GEMN_CHAN = 32,
}

internal enum GasketFileAction : int
{
    GFA_Open = 0,
    GFA_Save = 1,
    GFA_GetName = 2,
    GFA_Close = 3,
}

internal enum GasketFileType : int
{
    GFT_INVALID = 0,
    GFT_MtdtBuild = 1,
    GFT_ConsoleBat = 2,
    GFT_LegacyProject = 3,
    GFT_MtdtApp = 4,
    GFT_Exe = 5,
    GFT_StateMachine = 6,
    GFT_Source = 7,
    GFT_PrimaryScript = 8,
    GFT_StartupScript = 9,
    GFT_Vector = 10,
    GFT_CodeCoverageStats = 11,
    GFT_CodeLoad = 12,
    GFT_SymbolTable = 13,
    GFT_TraceBuffer = 14,
    GFT_IsrScript = 15,
    GFT_DiscoverSource = 16,
}

/// <summary>
/// The nonzero members are the distinct bits 1, 2 and 4, so values can be OR-combined. Without a
/// Flags attribute, ToString on a combination such as 3 prints the number rather than member names.
/// </summary>
public enum GasketMc33816VarStorageClass : int
{
    GMVSC_DEFAULT = 0,
    GMVSC_IMMEDIATE_VARS = 1,
    GMVSC_INDEXED_VARS = 2,
    GMVSC_DATABANKS = 4,
}

internal enum GasketMsgMake : int
{
    GMM_INVALID = 0,
    GMM_FATAL = 1,
    GMM_ERROR = 2,
    GMM_WARNING = 3,
    GMM_MESSAGE = 4,
    GMM_MESSAGE_AND_TITLE = 5,
    GMM_FATAL_BUG = 6,
    GMM_WARNING_BUG = 7,
}

internal enum GasketMsgRtn : int
{
    GMR_RtnInvalid = 0,
    GMR_RtnOk = 1,
    GMR_RtnCancel = 2,
}

internal enum GasketMsgType : int
{
    GMT_TypeInvalid = 0,
    GMT_TypeOkCancel = 1,
    GMT_TypeOk = 2,
    GMT_TypeOutputWindow = 3,
    GMT_TypeOutputWindowPop = 4,
}

public enum GasketNodeDataType : int
{
    GNDT_REAL = 0,
    GNDT_BEHAVIOR = 1,
}

internal enum GasketNodeNextIndex : int
{
    GNNI_PREVIOUS = 0,
    GNNI_NEXT = 1,
}

internal enum GasketNodeRoundTime : int
{
    GNRT_ROUND_EARLIER = 0,
    GNRT_ROUND_LATER = 1,
    GNRT_ROUND_EXTRAPOLATE = 2,
}

internal enum GasketOutputWindowMsg : int
{
    GOWM_INVALID = 0,
    GOWN_ERROR = 1,
    GOWN_WARNING = 2,
    GOWN_INFO = 3,
}

/// <summary>
/// GPF_PASS is zero, so a default or uninitialized result reads as a pass.
/// </summary>
internal enum GasketPassFail : int
{
    GPF_PASS = 0,
    GPF_FAIL = 1,
}

/// <summary>
/// This enum and GasketProductType both use the GPT_ prefix, but as separate enums their names do
/// not clash; qualify them by enum type.
/// </summary>
public enum GasketPopType : int
{
    GPT_INVALID = 0,
    GPT_ScriptFile = 1,
    GPT_SourceFile = 2,
    GPT_StateMachine = 3,
    GPT_GotoTime = 4,
}

public enum GasketProductType : int
{
    GPT_State_Machine_Compiler = 0,
}

public enum GasketScriptExitType : int
{
    GSET_INVALID = 0,
    GSET_SCRIPT_NO_EXIT = 1,
    GSET_SCRIPT_EXIT_PASS = 2,
    GSET_SCRIPT_EXIT_FAIL = 3,
}

/// <summary>
/// GSR_INVALID is 20, at the end rather than zero, so default(GasketStepRun) is GSR_STEP_INTO, not
/// the invalid value. A field meant to start unset must be assigned explicitly.
/// </summary>
internal enum GasketStepRun : int
{
    GSR_STEP_INTO = 0,
    GSR_STEP_OVER = 1,
    GSR_STEP_OUT = 2,
    GSR_STEP_SCRIPT = 3,
    GSR_STEP_ASSEMBLY = 4,
    GSR_STEP_ANYTHING = 5,
    GSR_STEP_THREAD_START = 6,
    GSR_STEP_THREAD_END = 7,
    GSR_STEP_ANGLE_TICK = 8,
    GSR_STEP_ANGLE_TEETH = 9,
    GSR_GO = 10,
    GSR_RESET_AND_GO = 11,
    GSR_RESET = 12,
    GSR_STOP = 13,
    GSR_TERMINATE = 14,
    GSR_GOTO_CURSOR = 15,
    GSR_GOTO_ABS_TIME = 16,
    GSR_GOTO_DELTA_TIME = 17,
    GSR_GOTO_ABS_ANGLE = 18,
    GSR_GOTO_DELTA_ANGLE = 19,
    GSR_INVALID = 20,
}

public enum GasketSymbolAddressMode : int
{
    GSAM_None = 0,
    GSAM_Immediate = 1,
    GSAM_Indexed_By_Base = 2,
    GSAM_Indexed_By_IR = 3,
    GSAM_SPI = 4,
}

internal enum GasketSymbolDisplayType : int
{
    GSDT_MtDt_default = 0,
    GSDT_DevTool_default = 1,
    GSDT_decimal = 2,
    GSDT_hex = 3,
    GSDT_float = 4,
    GSDT_Invalid = 5,
}

internal enum GasketSymbolGetSet : int
{
    GSGS_READ = 0,
    GSGS_WRITE = 1,
}

public enum GasketSymbolStorageClass : int
{
    GSSC_None = 0,
    GSSC_Register = 1,
}

public enum GasketSymbolType : int
{
    GST_unknown = 0,
    GST_S8 = 1,
    GST_U8 = 2,
    GST_S16 = 3,
    GST_U16 = 4,
    GST_S24 = 5,
    GST_U24 = 6,
    GST_S32 = 7,
    GST_U32 = 8,
    GST_F32 = 9,
    GST_F64 = 10,
    /// <summary>
    /// Members below this marker (1 to 10) are scalar types, and the marker itself is not a type.
    /// Composite kinds such as struct, union and array sit above it, so a test of 0 &lt; t &lt; 11
    /// picks a basic type.
    /// </summary>
    GST_end_basic_types = 11,
    GST_Label = 12,
    GST_Pointer = 13,
    GST_Struct = 14,
    GST_Union = 15,
    GST_Array = 16,
    GST_Enum = 17,
}

internal enum GasketSymbolTypeHint : int
{
    GSTH_None = 0,
    GSTH_Local = 1,
    GSTH_ETpuChan = 2,
    GSTH_ETpuEngine = 3,
    GSTH_ETpuGlobal = 4,
}

public enum GasketTargetType : int
{
    GTT_INVALID = 0,
    GTT_SIM_ETPU = 1,
    GTT_SIM32 = 2,
    GTT_MC33816 = 3,
}

/// <summary>
/// Inactive is 8 rather than 0, so a freshly defaulted field reads as OpenHwInterface, not
/// Inactive.
/// </summary>
internal enum HardwareState : int
{
    OpenHwInterface = 0,
    SwitchToHardware = 1,
    RunDiagnosticTest = 2,
    LoadingCode = 3,
    LoadingStartupScript = 4,
    Running = 5,
    SwitchBackToSim = 6,
    CloseHwInterface = 7,
    Inactive = 8,
}
