/*
 * Declares the enumerations and flag sets of the APipe namespace and holds no methods or state.
 * Members without an explicit value count up by one from the previous member, or from 0 for the
 * first, so inserting or reordering members renumbers everything after them. Enums declared
 * without an access modifier are internal to the assembly, and the rest are public. Several sets
 * use bit values so that their members can be combined.
 */
using System.Windows.Forms;

namespace APipe
{
    /**** APipe enums, interface structures ****/

    public enum AshExtensionInstructions
    {
        /// <summary>
        /// LOAD_IR is 0 and the members below count up to CREATE_WAIT_ENTRY at 10; INVALID is
        /// pinned at -1, so it stays outside that range whatever is added before it.
        /// </summary>
        LOAD_IR = 0,
        JUMP,
        JUMP_ARITHMETIC,
        JUMP_CONTROL,
        JUMP_STATUS,
        JUMP_START,
        JUMP_CONDITION,
        JUMP_FEEDBACK,
        JUMP_CORE_ID,
        CALL,
        CREATE_WAIT_ENTRY,
        INVALID = -1,
    }

    /// <summary>
    /// With no access modifier this enum is internal, so it cannot appear in the signature of a
    /// public member; the same holds for every other enum here that lacks public.
    /// </summary>
    enum COVERAGE_FLAG
    {
        COVERAGE_OFF = 0,
        COVERAGE_INSTR_NO_HIT,
        COVERAGE_BRANCH_NO_HIT,
        COVERAGE_ASM_BRANCH_TRUE_HIT,
        COVERAGE_ASM_BRANCH_FALSE_HIT,
        COVERAGE_C_HIT_PARTIAL,
        COVERAGE_ENTRY_INFERRED_HIT,
        COVERAGE_ALL_HIT,
    }

    public enum Coverage
    {
        /// <summary>
        /// Invalid is 0, so a Coverage field that was never assigned reads as Invalid rather than
        /// as a real coverage level.
        /// </summary>
        Invalid = 0,
        None,
        BranchNone,
        SrcPartial,
        AsmBranchTaken,
        AsmNonBranchTaken,
        All,
    }

    public enum FAST_TEXT_WIN_TYPE
    {
        FTWT_INVALID = 0,
        FTWT_CONFIG,
        FTWT_REGISTER,
        FTWT_TIMERS,
        FTWT_DATA_MEMORY,
        FTWT_DATA_24_MEMORY,
        FTWT_DATA_SUPV_MEMORY,
        FTWT_CODE_MEMORY,
        FTWT_CODE_SUPV_MEMORY,
        FTWT_PINS_MEMORY,
        FTWT_SPI_MEMORY,
        FTWT_CTRL_MEMORY,
        FTWT_SSSN_MEMORY,
        FTWT_WAIT_ROWS,
        FTWT_IO_PINS,
        FTWT_DACS,
        FTWT_OUTDRV_LIST,
        FTWT_HOST_INTERFACE,
        FTWT_SCHEDULER,
        FTWT_CHANNEL,
        FTWT_COUNTERS,
        FTWT_PERFORMANCE_MONITOR,
        FTWT_BUSSES,
    }

    public enum GasketCmdLineOption
    {
        GCLO_Build_Define = 0,
        GCLO_Script_Define,
        GCLO_Auto_Run,
        GCLO_Hardware_Debug,
        GCLO_Log_File,
        GCLO_Run_Quiet,
        GCLO_Log_Mode_Test_Suite,
        GCLO_Warning_Suppress,
        GCLO_Test_Name,
        GCLO_Network_Retry,
        GCLO_Network_Checkout,
        GCLO_Network_Checkin,
    }

    enum GasketFileAction
    {
        GFA_Open = 0,
        GFA_Save,
        GFA_GetName,
        GFA_Close,
    }

    enum GasketFileType
    {
        GFT_INVALID = 0,
        GFT_MtdtBuild,
        GFT_ConsoleBat,
        GFT_LegacyProject,
        GFT_MtdtApp,
        GFT_Exe,
        GFT_StateMachine,
        GFT_Source,
        GFT_PrimaryScript,
        GFT_StartupScript,
        GFT_Vector,
        GFT_CodeCoverageStats,
        GFT_CodeLoad,
        GFT_SymbolTable,
        GFT_TraceBuffer,
        GFT_IsrScript,
        GFT_DiscoverSource,
    }

    public enum GasketSymbolStorageClass 
    {
         /// <summary>
         /// Hex values mark this as a bit set; GSSC_Register is the single bit 1.
         /// </summary>
         GSSC_None = 0x0000,        /* dummy type */
         GSSC_Register = 0x0001,
    }

    /** register access type */
    public enum REG_ACCESS_TYPE
    {
        /// <summary>
        /// None of these members has an explicit value, so READ is 0, WRITE is 1 and INVALID is 2;
        /// unlike most enums here, the zero default is a real access kind, not the invalid marker.
        /// </summary>
        REG_ACCESS_READ,
        REG_ACCESS_WRITE,
        REG_ACCESS_INVALID,
    }

    public enum GasketSymbolType 
     {
         GST_unknown = 0,
         GST_S8,
         GST_U8,
         GST_S16,
         GST_U16,
         GST_S24,
         GST_U24,
         GST_S32,
         GST_U32,
         GST_F32,
         GST_F64,
         /// <summary>
         /// GST_end_basic_types is 11 and divides the list: S8 to F64 take 1 to 10 below it, and
         /// Label to Enum take 12 to 17 above it.
         /// </summary>
         GST_end_basic_types,
         GST_Label,
         GST_Pointer,
         GST_Struct,
         GST_Union,
         GST_Array,
         GST_Enum
    };

    public enum GasketSymbolAddressMode
    {
        GSAM_None,
        GSAM_Immediate,
        GSAM_Indexed_By_Base,
        GSAM_Indexed_By_IR,
        GSAM_SPI,
    }

    public enum GasketMc33816VarStorageClass
    {
        /// <summary>
        /// Each non-default member is a distinct power of two, so members combine with bitwise OR,
        /// for example IMMEDIATE_VARS | DATABANKS gives 5. There is no [Flags] attribute, so
        /// ToString on a combined value prints the number.
        /// </summary>
        GMVSC_DEFAULT = 0x00000000,
        GMVSC_IMMEDIATE_VARS = 0x00000001,
        GMVSC_INDEXED_VARS = 0x00000002,
        GMVSC_DATABANKS = 0x00000004,
    };

    enum GasketMsgMake
    {
        GMM_INVALID = 0,
        GMM_FATAL,
        GMM_ERROR,
        GMM_WARNING,
        GMM_MESSAGE,
        GMM_MESSAGE_AND_TITLE,
        GMM_FATAL_BUG,
        GMM_WARNING_BUG,
    }

    enum GasketMsgRtn
    {
        GMR_RtnInvalid = 0,
        GMR_RtnOk,
        GMR_RtnCancel,
    }

    enum GasketMsgType
    {
        GMT_TypeInvalid = 0,
        GMT_TypeOkCancel,
        GMT_TypeOk,
        GMT_TypeOutputWindow,
        GMT_TypeOutputWindowPop,
    }

    enum GasketOutputWindowMsg
    {
        GOWM_INVALID = 0,
        GOWN_ERROR,
        GOWN_WARNING,
        GOWN_INFO,
    }

    enum GasketPassFail
    {
        GPF_PASS = 0,
        GPF_FAIL,
    }

    public enum GasketPopType
    {
        /// <summary>
        /// GasketProductType also uses the GPT_ prefix, but enum members are scoped by their type,
        /// so GPT_INVALID here and GPT_State_Machine_Compiler are separate names that both equal 0.
        /// </summary>
        GPT_INVALID = 0,
        GPT_ScriptFile,
        GPT_SourceFile,
        GPT_StateMachine,
        GPT_GotoTime,
    }

    public enum GasketProductType
    {
        GPT_State_Machine_Compiler = 0,
    }

    /*
     * Script exit types: used to report status of script exit.
    */
    public enum GasketScriptExitType
    {
        /// <summary>
        /// GSET_INVALID takes 0 implicitly, so an unset exit type reads as invalid and not as a
        /// pass or a fail.
        /// </summary>
        GSET_INVALID,
        GSET_SCRIPT_NO_EXIT,
        GSET_SCRIPT_EXIT_PASS,
        GSET_SCRIPT_EXIT_FAIL,
    }

    enum GasketStepRun
    {
        GSR_STEP_INTO = 0,
        GSR_STEP_OVER,
        GSR_STEP_OUT,
        GSR_STEP_SCRIPT,
        GSR_STEP_ASSEMBLY,
        GSR_STEP_ANYTHING,
        GSR_STEP_THREAD_START,
        GSR_STEP_THREAD_END,
        GSR_STEP_ANGLE_TICK,
        GSR_STEP_ANGLE_TEETH,
        GSR_GO,
        GSR_RESET_AND_GO,
        GSR_RESET,
        GSR_STOP,
        GSR_TERMINATE,
        GSR_GOTO_CURSOR,
        GSR_GOTO_ABS_TIME,
        GSR_GOTO_DELTA_TIME,
        GSR_GOTO_ABS_ANGLE,
        GSR_GOTO_DELTA_ANGLE,
        /// <summary>
        /// GSR_INVALID comes last, so its value of 20 depends on the count of members above it;
        /// adding a step kind before it changes that value.
        /// </summary>
        GSR_INVALID,
    }

    /*
     * Symbol get/set type: used to request current reg/var value, and indicate
     * the value is being read or set.
    */
    enum GasketSymbolGetSet
    {
        GSGS_READ = 0,
        GSGS_WRITE = 1
    }

    /*
     * Symbol Display type: specifies how values are interpreted and displayed.
    */
    enum GasketSymbolDisplayType
    {
        GSDT_MtDt_default = 0,
        GSDT_DevTool_default,
        GSDT_decimal,
        GSDT_hex,
        GSDT_float,
        GSDT_Invalid
    }

    enum GasketSymbolTypeHint
    {
        GSTH_None = 0,
        GSTH_Local,
        GSTH_ETpuChan,
        GSTH_ETpuEngine,
        GSTH_ETpuGlobal,
    }

    public enum GasketTargetType
    {
        GTT_INVALID = 0,
        GTT_SIM_ETPU,
        GTT_SIM32,
        GTT_MC33816,
    }

    enum HardwareState
    {
        /// <summary>
        /// OpenHwInterface is 0, so the default state is the first stage rather than Inactive,
        /// which is 8.
        /// </summary>
        OpenHwInterface = 0,
        SwitchToHardware,
        RunDiagnosticTest,
        LoadingCode,
        LoadingStartupScript,
        Running,
        SwitchBackToSim,
        CloseHwInterface,
        Inactive,
    }

    public enum LICENSE_STATUS
    {
        /// <summary>
        /// The demo license is 0, so an unassigned LICENSE_STATUS reads as demo.
        /// </summary>
        LS_DEMO_LICENSE = 0,
        LS_EVAL_LICENSE,
        LS_FULL_LICENSE,
    }

    public enum LICENSE_TYPE
    {
        LT_NODE_LOCK = 0,
        LT_DONGLE,
        LT_NETWORK,
    }

    public enum PASSFAIL
    {
        PASS = 0,
        FAIL,
    }

    public enum SCRIPT_XML_FLAGS
    {
        /// <summary>
        /// SXF_default clears every bit, and the other members are single bits that combine with
        /// OR, for example SXF_internal | SXF_write_reg gives 5.
        /// </summary>
        SXF_default = 0,
        SXF_internal = 1,
        SXF_skip_arg0 = 2,
        SXF_write_reg = 4,
    }
}
