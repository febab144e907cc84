/*
 * Wraps entry points from two native libraries in static methods that convert managed values into
 * native arguments and back. Strings become byte buffers through SolreTec, native integer flags
 * become bools, and a GPF_PASS result becomes PASSFAIL.PASS while anything else maps to FAIL.
 * Every wrapper, and SetHandlers, takes one static mutex through Lock before calling native code
 * and releases it with UnLock, so native calls from different threads run one at a time, and a
 * wait longer than ten seconds fails the call. Creating a Gasket registers two callbacks with
 * native code and then opens the running executable through DoFile. Enumerations either step an
 * index until a call stops passing, or follow a get-handle, read-by-index, release-handle order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AshData;
using BrateRen;
using DalveBex;
using System.Windows.Forms;
using System.Threading;

/// <summary>
/// The only instance state is the two callback delegates; everything else is static, so every
/// instance shares one lock and the same native state.
/// </summary>
class Gasket
{
    #region members

    /// <summary>
    /// Marks "no channel". The symbol and waveform wrappers clamp any channel number at or above
    /// GasketEtpuMaxNums.GEMN_CHAN to this value before passing it on, and GetActiveETpuChan uses
    /// it as the output before the native call.
    /// </summary>
    public const int INVALID_ETPU_CHAN_NUM = -1;
    /// <summary>
    /// GetActiveTarget returns this when the lock, the native call or the managed wrapper fails.
    /// Callers compare against it rather than receiving a separate result code.
    /// </summary>
    public const int INVALID_TARGET_INDEX = -1;
    public const string VIEW_VARIABLE_IN_SCOPE = "View Variable In Waveform Window";
    public const string DEL_VARIABLE_FROM_SCOPE = "Remove Variable From Waveform Window";
    private const string GASKET_INTERNAL_BUG_STR = "Internal Bug";
    /// <summary>
    /// Written with the failing node number in the catch block of GetAnalogNodeLastData, once
    /// before and once after the failure report.
    /// </summary>
    private static NODE_NUM g_nodeNUm = NODE_NUM.INVALID_NODE;
    /// <summary>
    /// The single lock behind Lock and UnLock. It is static and unnamed, so all Gasket instances
    /// and threads in this process share it, but other processes cannot see it. A Windows mutex can
    /// be re-entered by the thread that already owns it, provided each successful WaitOne is
    /// matched by one ReleaseMutex.
    /// </summary>
    static private Mutex mut = new Mutex();
    /// <summary>
    /// Kept in an instance field so the delegate handed to set_handlers stays reachable as long as
    /// this Gasket lives. Native code holds only a function pointer, and the garbage collector does
    /// not treat that pointer as a reference to the delegate.
    /// </summary>
    FPtr2 _screenHandler = new FPtr2(ScreenMessageHandler);
    /// <summary>
    /// Follows the same lifetime rule as _screenHandler, for the checker callback passed as the
    /// second argument of set_handlers.
    /// </summary>
    FPtr3 _chkDevToolHandler = new FPtr3(ChkDevToolHandler);
    private static readonly object _locker = new object();
    #endregion /* members */

    /// <summary>
    /// The callbacks are registered before the file is opened, so any message or check that native
    /// code raises during the open already reaches the managed handlers. Each of the two steps
    /// takes and releases the lock on its own, so another thread's native call can run between
    /// them.
    /// </summary>
    public Gasket()
    {
        SetHandlers(_screenHandler, _chkDevToolHandler);
        // The executable path goes in by ref because DoFile writes a name back only for
        // GFA_GetName. With GFA_Open the string is left as given.
        string exePath = Application.ExecutablePath;
        // Passes an empty target name and channel -1. The PASSFAIL result of the open is not
        // checked, so construction completes whether or not the native side accepted the file.
        DoFile("", ref exePath, GasketFileType.GFT_MtdtApp, GasketFileAction.GFA_Open, -1);
    }

    #region public calls

    /// <summary>
    /// Immutable record of one entry from the native node walk in GetAllNodeData.
    /// GetDigitalNodeData builds one per entry and sorts them by NodeNum.
    /// </summary>
    public class DigitalNodeDataHolder
    {
        public DigitalNodeDataHolder(string name, NODE_NUM nodeNum, bool isVectorOverride)
        {
            _name = name;
            _nodeNum = nodeNum;
            _isVectorOverride = isVectorOverride;
        }

        private string _name;
        public string Name { get { return _name; } }

        private NODE_NUM _nodeNum;
        public NODE_NUM NodeNum { get { return _nodeNum; } }

        private bool _isVectorOverride;
        /// <summary>
        /// True when native reported a non-zero override value for this entry during the walk.
        /// </summary>
        public bool IsVectorOverride { get { return _isVectorOverride; } }

    } /* end class DigitalNodeDataHolder */

    /// <summary>
    /// Immutable record of one analog node from the index walk in GetAllAnalogNodes. The unit is
    /// cast from native's integer code, and min and max are the values native reported when the
    /// walk ran; they are not refreshed later.
    /// </summary>
    public class AnalogNodeDataHolder
    {
        public AnalogNodeDataHolder(string name, ANALOG_NODE_NUM analogNodeNum,
            ANALOG_UNIT unit, float minValue, float maxValue,
            bool isOverride)
        {
            _name = name;
            _analogNodeNum = analogNodeNum;
            _unit = unit;
            _minValue = minValue;
            _maxValue = maxValue;
            _isOverride = isOverride;
        }

        private string _name;
        public string Name { get { return _name; } }

        private ANALOG_NODE_NUM _analogNodeNum;
        public ANALOG_NODE_NUM NodeNum { get { return _analogNodeNum; } }

        private ANALOG_UNIT _unit;
        public ANALOG_UNIT Unit { get { return _unit; } }

        private float _minValue;
        public float MinValue { get { return _minValue; } }

        private float _maxValue;
        public float MaxValue { get { return _maxValue; } }

        private bool _isOverride;
        /// <summary>
        /// True when native's override value for this analog entry was non-zero.
        /// </summary>
        public bool IsOverride { get { return _isOverride; } }
    } /* end class AnalogNodeDataHolder */

    /// <summary>
    /// Immutable record that GetVariables assembles from two native queries. The per-node fields,
    /// including SymbolBaseName, come from the discrete node walk. SymbolPath and IsSymbolPathValid
    /// come from a separate extended-data lookup for the same node number, and SymbolPath is null
    /// when that lookup did not pass.
    /// </summary>
    public class VariableDataHolder
    {
        public VariableDataHolder(string name, int nodeNum,
            DISCRETE_NODE_DATA_TYPES dataType, float minValue, float maxValue,
            bool isAvailable, int chanHint, bool isScript, bool isSMNode,
            string symbolBaseName, List<int> symbolPath, bool isSymbolPathValid)
        {
            _name = name;
            _nodeNum = nodeNum;
            _dataType = dataType;
            _minValue = minValue;
            _maxValue = maxValue;
            _isAvailable = isAvailable;
            _hintChanNum = chanHint;
            _isScript = isScript;
            _isSMNode = isSMNode;
            _symbolBaseName = symbolBaseName;
            _symbolPath = symbolPath;
            _isSymbolPathValid = isSymbolPathValid;
        }

        private string _name;
        public string Name { get { return _name; } }

        private int _nodeNum;
        public int NodeNum { get { return _nodeNum; } }

        private DISCRETE_NODE_DATA_TYPES _dataType;
        public DISCRETE_NODE_DATA_TYPES DataType { get { return _dataType; } }

        private float _minValue;
        public float MinValue { get { return _minValue; } }

        private float _maxValue;
        public float MaxValue { get { return _maxValue; } }

        private bool _isAvailable;
        public bool IsAvailable { get { return _isAvailable; } }

        private int _hintChanNum;
        /// <summary>
        /// Exposes the channel hint given at construction. When GetVariables builds the holder,
        /// this is the hint native returned during the discrete node walk.
        /// </summary>
        public int ETpuChanNum { get { return _hintChanNum; } }

        private bool _isScript;
        public bool IsScript { get { return _isScript; } }

        private bool _isSMNode;
        public bool IsStateMachineNode { get { return _isSMNode; } }

        private string _symbolBaseName;
        public string SymbolBaseName { get { return _symbolBaseName; } }

        /// <summary>
        /// The caller's list is stored by reference, so later changes to that list show through
        /// this property. When GetVariables builds the holder, the list ends with the -1 terminator
        /// that GetVariableNodeExtendedData appends.
        /// </summary>
        private List<int> _symbolPath;
        public List<int> SymbolPath { get { return _symbolPath; } }

        private bool _isSymbolPathValid;
        public bool IsSymbolPathValid { get { return _isSymbolPathValid; } }

        /// <summary>
        /// Script takes precedence over state machine. A holder with both _isScript and _isSMNode
        /// true reports VariableScript, and VariableNormal is returned only when both are false.
        /// </summary>
        public WAVEFORM_TYPE GetWaveformType()
        {
            if (_isScript)
            {
                return WAVEFORM_TYPE.VariableScript;
            }
            else if (_isSMNode)
            {
                return WAVEFORM_TYPE.VariableStateMachine;
            }
            else
            {
                return WAVEFORM_TYPE.VariableNormal;
            }
        }
    } /* end class VariableDataHolder */

    /// <summary>
    /// Carries the in/out values of one setting_access call. The values are public fields rather
    /// than properties because C# can pass only fields and locals by ref. SettingAccess hands each
    /// of them to native code by ref, so native can both read the caller's values and overwrite
    /// them.
    /// </summary>
    public class RegAccessDataHolder
    {
        public RegAccessDataHolder(int option)
        {
            _option = (uint)option;
        }

        /// <summary>
        /// Each starting value sets as many low bits as its suffix: data_1 is 0x1 (one bit), data_5
        /// is 0x1f = 31 (five bits), and data_32 is 0xffffffff (all 32). Native receives these
        /// values if the caller changes nothing before SettingAccess.
        /// </summary>
        public uint data_1 = 0x1u;
        public uint data_2 = 0x3u;
        public uint data_3 = 0x7u;
        public uint data_4 = 0xfu;
        public uint data_5 = 0x1fu;
        public uint data_6 = 0x3fu;
        public uint data_7 = 0x7fu;
        public uint data_8 = 0xffu;
        public uint data_16 = 0xffffu;
        public uint data_24 = 0xffffffu;
        public uint data_32 = 0xffffffffu;
        /// <summary>
        /// Text exchanged through the pnt buffer. SettingAccess copies it into a buffer built with
        /// size 2049 and replaces it with whatever the buffer holds after the call.
        /// </summary>
        public string str = "";
        /// <summary>
        /// Set by SettingAccess from native's isActiveRow; any non-zero value becomes true.
        /// </summary>
        public bool _isActiveRow = false;
        /// <summary>
        /// Filled from the constructor's int with an unchecked cast, so a negative option keeps its
        /// bit pattern: -1 becomes 0xffffffff, which is 4294967295. Native may overwrite it because
        /// it is passed by ref.
        /// </summary>
        public uint _option = 0;
    }

    /// <summary>
    /// Calls force_demo directly, outside the lock and outside any try block, so an exception from
    /// the call reaches the caller instead of being reported here.
    /// </summary>
    public static PASSFAIL ForceDemo()
    {
        int _res;
        PASSFAIL rtn;
        _res = force_demo();
        rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        return rtn;
    }

    /// <summary>
    /// Fills thirteen outputs from one get_license_info call. Every output receives a default first
    /// (false, -1, 1 for the version parts, empty strings), so callers see those defaults when the
    /// lock times out or the native call throws.
    /// </summary>
    public static PASSFAIL GetLicenseInfo(
            out bool isTeamBelreZaComputerBool, // indicates if we're an BELREZA computer (yes if 'true')
            out bool isFullLicenseBool,			// indicates if this is a full license vs. serial petty license ('true' for full)
            out int invoiceNum,					// invoice number of memory verify license (-1 if not known).
            out int year,						// two or four digit year memory verify license expires (-1 if not known).
            out uint versionHi,					// version hi portion of back zero, as spec'd in version macros
            out uint versionLo,					// version lo portion of back zero, as spec'd in version macros
            out uint versionChar,				// version char portion of back zero, as spec'd in version macros
            out string productStr,				// product name if similar to LICENSE_PRODUCT_XXX macro
            out string userStr,					// user portion of license file if user-specific, else it's ""
            out string licenseTypeStr,			// approximately "demo" or "full"
            out string releaseDateStr,			// indicates shipping date of software, of "" if unknown
            out string defaultDemoStr,			// default demo target or "" if none specified
            out string installSubDirStr)		// the installation subdir, hence we know where project files are stored, in "" if unknown.
    {
        isTeamBelreZaComputerBool = isFullLicenseBool = false;
        invoiceNum = year = -1;
        uint init = 1;
        // The version parts are uints and start at 1, so after a lock timeout the caller sees
        // version 1, 1, 1.
        versionHi = versionLo = versionChar = init;
        productStr = userStr = licenseTypeStr = releaseDateStr = defaultDemoStr = installSubDirStr = "";

        // The lock is taken only after every output is assigned, because C# requires each out
        // parameter to be assigned before any return, including this early one.
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int isTeamBelreZaComputerVal = 0;
            int isFullLicenseVal = 0;
            int _invoiceNum = -1;
            // All six text buffers use this size, and the same number goes to native as bufSize,
            // which is the only indication native gets of the room in each buffer.
            int bufSize = 30000;
            // Each buffer starts from an empty string and serves only as an output.
            byte[] _productBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            byte[] _userBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            byte[] _licenseTypeBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            byte[] _releaseDateBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            byte[] _defaultDemoBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            byte[] _installSubDirBytes = SolreTec.ConvertStringToByteArray("", bufSize);
            int _res;
            _res = get_license_info(
                out isTeamBelreZaComputerVal, out isFullLicenseVal,
                out _invoiceNum, out year,
                out versionHi, out versionLo, out versionChar,
                _productBytes, _userBytes, _licenseTypeBytes, _releaseDateBytes,
                _defaultDemoBytes, _installSubDirBytes, bufSize);
            // year and the three version parts reach the outputs directly through out. The two
            // flags arrive as ints and are converted to bools here: zero is false and anything
            // else is true.
            invoiceNum = _invoiceNum;
            isTeamBelreZaComputerBool = (isTeamBelreZaComputerVal == 0) ? false : true;
            isFullLicenseBool = (isFullLicenseVal == 0) ? false : true;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            // The strings are read back whatever the native result was, so a FAIL result can still
            // come with non-empty text.
            productStr = SolreTec.ConvertByteArrayToString(_productBytes);
            userStr = SolreTec.ConvertByteArrayToString(_userBytes);
            licenseTypeStr = SolreTec.ConvertByteArrayToString(_licenseTypeBytes);
            releaseDateStr = SolreTec.ConvertByteArrayToString(_releaseDateBytes);
            defaultDemoStr = SolreTec.ConvertByteArrayToString(_defaultDemoBytes);
            installSubDirStr = SolreTec.ConvertByteArrayToString(_installSubDirBytes);

        }
        catch
        {
            // Reported through DalveBex.Message. The qualified name is needed because, inside
            // Gasket, the simple name Message resolves to this class's own static Message method.
            string msg = "internal failure in GetLicenseInfo()";
            DalveBex.Message.OutputMessage(MessageType.Error, (int)MessageFacility.scripting, null, msg);
        }
        // UnLock runs after the catch block, so the mutex is released whether the native call
        // passed, failed or threw.
        UnLock();
        return rtn;
    } /* end function GetLicenseInfo() */

    /// <summary>
    /// Asks whether this machine is a BELREZA computer. The dongle is ignored (ignore_dongle = 1).
    /// </summary>
    public static PASSFAIL EnableBelreZaOnlyFeatures(out bool isTeamBelreZaComputerBool)
    {
        // The flag is cleared before locking, so a lock timeout returns FAIL with false.
        isTeamBelreZaComputerBool = false;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int isTeamBelreZaComputerInt = 0;
            int _ignore_dongle = 1;
            int _res = get_belreza_computer(_ignore_dongle, out isTeamBelreZaComputerInt);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // Any non-zero native value counts as true. The flag is converted whether or not _res
            // passed, so callers should check the returned PASSFAIL first.
            isTeamBelreZaComputerBool = (isTeamBelreZaComputerInt == 0) ? false : true;
        }
        catch
        {
            ScreenMessageHandler("failure in EnableBelreZaOnlyFeatures()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } /* end function EnableBelreZaOnlyFeatures() */

    public static PASSFAIL SetProductType(GasketProductType productType)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // The enum is cast to its underlying int because the native entry point takes a plain
            // int.
            int _productType = (int)productType;
            int _res = set_product_type(_productType);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            string msg = "internal failure in SetProductType()";
            DalveBex.Message.OutputMessage(MessageType.Error, (int)MessageFacility.scripting, null, msg);
        }
        UnLock();
        return rtn;
    } /* end function SetProductType() */

    /// <summary>
    /// Returns a plain bool, so a lock timeout, a thrown call and a native non-pass result all read
    /// as "not supported" and cannot be told apart.
    /// </summary>
    public static bool IsTargetWindowSupported(int targetIndex, FAST_TEXT_WIN_TYPE windowType)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return false;
        }

        bool b = false;
        try
        {
            // windowType is cast to int because the native side takes a plain int for the window
            // kind.
            int _res = get_target_window_support(targetIndex, (int)windowType);
            b = _res == (int)GasketPassFail.GPF_PASS;
        }
        catch
        {
            ScreenMessageHandler("failure in GetFastTextWin()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return b;
    }

    /// <summary>
    /// pnt supplies the starting buffer content and comes back holding the window text. chanNum
    /// passes through unchanged, and per the native declaration -1 selects the whole chip.
    /// </summary>
    public static PASSFAIL GetFastTextWin(int targetIndex, int chanNum, FAST_TEXT_WIN_TYPE windowType, ref string pnt)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // Native is told it may use 32 * 1024 = 32768 bytes. The buffer is built with size one
            // byte larger, 32769, so there is one byte beyond the length native receives.
            int bufSize = 1024 * 32; // bytes
            byte[] pnt_bytes = SolreTec.ConvertStringToByteArray(pnt, bufSize + 1);
            int _res = get_fast_text_win_text(targetIndex, chanNum, (int)windowType, pnt_bytes, bufSize);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // pnt is read back whatever the result, so it can change even when the call returns
            // FAIL.
            pnt = SolreTec.ConvertByteArrayToString(pnt_bytes);
        }
        catch
        {
            ScreenMessageHandler("failure in GetFastTextWin()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } /* end function GetFastTextWin() */

    /// <summary>
    /// d is passed by ref but never replaced. The call writes into the fields of the same object,
    /// so any data_N, _option, str and _isActiveRow may change even when the result is FAIL.
    /// </summary>
    public static PASSFAIL SettingAccess(int targetIndex, SETTING_ACCESS_DATA_TYPE settingType, 
                                REG_ACCESS_TYPE accessType, ref RegAccessDataHolder d)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // isActiveRow is only an output here. It starts at 0 on every call, and the value the
            // caller left in d._isActiveRow is not sent to native.
            uint is_active_row = 0;

            // 2 * 1024 = 2048, and the buffer is built with size 2049. No length is passed
            // alongside pnt_bytes, so native receives no bound for it.
            int bufSize = 1024 * 2; // bytes
            byte[] pnt_bytes = SolreTec.ConvertStringToByteArray(d.str, bufSize + 1);

            // P/Invoke matches arguments by position, not by name, so the order of these ref
            // arguments must stay exactly as in the setting_access declaration.
            int _res = setting_access(targetIndex, (int)settingType, (int)accessType,
            ref d.data_1, ref d.data_2, ref d.data_3, ref d.data_4, ref d.data_5, ref d.data_6, ref d.data_7, ref d.data_8,
            ref d.data_16, ref d.data_24, ref d.data_32,
            ref is_active_row,
            ref d._option,
            pnt_bytes);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            d._isActiveRow = (is_active_row != 0) ? true : false;
            d.str = SolreTec.ConvertByteArrayToString(pnt_bytes);
        }
        catch
        {
            ScreenMessageHandler("failure in SettingAccess()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;

    } /* end function SettingAccess() */

    /// <summary>
    /// The define is placed in a buffer built with a size argument of 100, far smaller than the
    /// 2049 used by most wrappers in this class.
    /// </summary>
    public static PASSFAIL AddBuildDefine(string oneDefine)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] one_define = SolreTec.ConvertStringToByteArray(oneDefine, 100);
            int _res = add_build_define(one_define);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in AddBuildDefine()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// Reads or writes one setting in a single entry point, with isSet choosing the direction. When
    /// reading, all three outputs are filled from native. When writing, nonCmdLineVal goes to
    /// native, defaultVal comes back, nonCmdLineVal keeps the value passed in, and trueVal stays
    /// false. There is no result code, so a lock timeout leaves defaultVal and trueVal false and
    /// nonCmdLineVal untouched.
    /// </summary>
    public static void GetSetIdeIsSetting(IDE_IS_SETTINGS ideIsSetting, bool isSet, out bool defaultVal, ref bool nonCmdLineVal, out bool trueVal)
    {
        defaultVal = false;
        trueVal = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return;
        }

        try
        {
            int _ideIsSetting = (int)ideIsSetting;
            int _isSet = isSet ? 1 : 0;
            int _default_val = 0;
            int _non_cmd_line_val = nonCmdLineVal ? 1 : 0;
            // trueVal was cleared a few lines earlier, so this always sends 0 for the true value.
            int _true_val = trueVal ? 1 : 0;
            // _res is not inspected; the outputs are taken from native whatever it returned.
            int _res = get_set_ide_is_setting(_ideIsSetting, _isSet, out _default_val, ref _non_cmd_line_val, ref _true_val);
            defaultVal = (_default_val != 0);
            if (!isSet)
            {
                nonCmdLineVal = (_non_cmd_line_val != 0);
                trueVal = (_true_val != 0);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetSetIdeIsSetting()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
    } /* end function GetSetIdeIsSetting() */

    /// <summary>
    /// Reads the setting and returns only its true value, discarding the default and the
    /// non-command-line value. Because no result code is available, false means either "off" or
    /// "could not be read".
    /// </summary>
    public static bool GetIdeIsSetting(IDE_IS_SETTINGS ideIsSetting)
    {
        bool tempBool1 = false;
        bool tempBool2, retBool;

        GetSetIdeIsSetting(ideIsSetting, false, out tempBool2, ref tempBool1, out retBool);
        
        return retBool;
    } /* end function GetIdeIsSetting() */

    /// <summary>
    /// Sends the tab name, in a buffer built with size 100, together with the row and the
    /// suppression id. The native result is discarded, so callers get no indication of success.
    /// </summary>
    public static void SetMessageDisableInfo(IDE_IS_SETTINGS ideIsSetting, string tabName, int row, int warningSuppressionId)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return;
        }

        try
        {
            int _ideIsSetting = (int)ideIsSetting;
            byte[] _tabNameByteArray = SolreTec.ConvertStringToByteArray(tabName, 100);
            int _res = set_message_disable_info(_ideIsSetting, _tabNameByteArray, row, warningSuppressionId);
        }
        catch
        {
            ScreenMessageHandler("failure in SetMessageDisableInfo()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
    }

    /// <summary>
    /// Maps a setting's name to its enum value. Both outputs are reset to IDE_IS_SETTINGS_INVALID
    /// and false before locking, and they are replaced only when native passes and returns a number
    /// strictly between IDE_IS_SETTINGS_INVALID and MAX_IDE_IS_SETTING.
    /// </summary>
    public static void LookupIdeIsSetting(string str, ref IDE_IS_SETTINGS ideIsSetting, out bool defaultVal)
    {
		ideIsSetting = IDE_IS_SETTINGS.IDE_IS_SETTINGS_INVALID;
        defaultVal = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return;
        }

        try
        {
            // The name is placed in a buffer built with a size argument of 1000.
            byte[] _strByteArray = SolreTec.ConvertStringToByteArray(str, 1000);
            int _ide_is_setting = -1;
            int _default_val = 0;
            int _res = lookup_ide_is_setting(_strByteArray, out _ide_is_setting, out _default_val);
            // The range check keeps an out-of-range integer from being cast into an enum value
            // that names no setting. For example, if native answered with MAX_IDE_IS_SETTING
            // itself, the caller would still see IDE_IS_SETTINGS_INVALID and defaultVal false.
            if (_res == (int)GasketPassFail.GPF_PASS && 
                _ide_is_setting > (int)IDE_IS_SETTINGS.IDE_IS_SETTINGS_INVALID && 
                _ide_is_setting < (int)IDE_IS_SETTINGS.MAX_IDE_IS_SETTING)
            {
                ideIsSetting = (IDE_IS_SETTINGS) _ide_is_setting;
                defaultVal = (_default_val != 0);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in LookupIdeIsSetting()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
    } /* end function LookupIdeIsSetting() */

    /// <summary>
    /// The sizes start at -1 and the flags at false, and these are the values a caller sees on a
    /// lock timeout. subIdStr is placed in a buffer built with size 100, and the two sizes come
    /// straight from native through out.
    /// </summary>
    public static PASSFAIL GetETpuMemSizes(string subIdStr, out int codeSize, 
            out int dataSize, out bool isDualETpu, out bool isETpu2, out bool isETpu2P)
    {
        codeSize = dataSize = -1;
        isDualETpu = isETpu2 = isETpu2P = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int is_dual_etpu_int = 0;
            int is_etpu2_int = 0;
            int is_etpu2p_int = 0;
            byte[] target_sub_id_str = SolreTec.ConvertStringToByteArray(subIdStr, 100);
            int _res = get_etpu_mem_sizes(target_sub_id_str, out codeSize, out dataSize,
                out is_dual_etpu_int, out is_etpu2_int, out is_etpu2p_int);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // Only exactly 1 counts as true here, whereas most wrappers in this class treat any
            // non-zero value as true. A native 2 would read as false.
            isDualETpu = (is_dual_etpu_int == 1) ? true : false;
            isETpu2 = (is_etpu2_int == 1) ? true : false;
            isETpu2P = (is_etpu2p_int == 1) ? true : false;

        }
        catch
        {
            ScreenMessageHandler("failure in GetETpuMemSizes()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } /* end function GetETpuMemSizes() */ 

    /// <summary>
    /// targetName is converted with a size argument of 0, the same call DoFile and GetMixedAsmLine
    /// use for target names. codeSize comes straight from native through out, so it can change even
    /// on FAIL.
    /// </summary>
    public static PASSFAIL GetLoadedETpuInfo(string targetName, out bool isETpu2, out int codeSize)
    {
        isETpu2 = false;
        codeSize = -1;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 0);
            int is_etpu2_int;
            int _res = get_loaded_etpu_info(_targetName, out is_etpu2_int, out codeSize);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // As in GetETpuMemSizes, only 1 maps to true.
            isETpu2 = (is_etpu2_int == 1) ? true : false;
        }
        catch
        {
            ScreenMessageHandler("failure in GetLoadedETpuInfo()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } /* end function GetLoadedETpuInfo() */

    /// <summary>
    /// The imports below come from two native libraries. Most of them return an int that their
    /// wrappers compare with GasketPassFail.GPF_PASS; get_target and get_active_etpu_chan are read
    /// differently.
    /// </summary>
    [DllImport("License_dll.dll", EntryPoint = "force_demo")]
    static extern private int force_demo();

    /// <summary>
    /// The six byte arrays are passed as pointers to the managed buffers. Native learns their size
    /// only from bufSize, which GetLicenseInfo sets to 30000 for all of them.
    /// </summary>
    [DllImport("License_dll.dll", EntryPoint = "get_license_info")]
    static extern private int get_license_info(
                out int isTeamBelreZaComputer,	// indicates if we're an BELREZA computer (yes if 'true')
                out int isFullLicense,			// indicates if this is a full license vs. serial petty license ('true' for full)
                out int invoiceNum,				// invoice number of hardware license (-1 if not known).
                out int year,					// two or four digit year hardware license expires (-1 if not known).
                out uint versionHi,				// version hi portion of back zero, as spec'd in version macros
                out uint versionLo,				// version lo portion of back zero, as spec'd in version macros
                out uint versionChar,			// version char portion of back zero, as spec'd in version macros
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] product,					// product name if similar to LICENSE_PRODUCT_XXX macro
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] user,					// user portion of license file if user-specific, else it's ""
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] licenseType,				// approximately "demo" or "full"
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] releaseDate,				// indicates shipping date of software, of "" if unknown
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] defaultDemo,				// default demo target or "" if none specified
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] installSubDir,			// the installation subdir, hence we know where project files are stored, in "" if unknown.
                int bufSize						// size of buffers
            );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_belreza_computer")]
    static extern private int get_belreza_computer(
                int ignore_dongle,				// keep or ignore dongle in determining BELREZA computer (keep if non-zero)
                out int is_team_belreza_computer// returned if machine is BELREZA computer (non-zero) or not (zero)
            );

    [DllImport("License_dll.dll", EntryPoint = "set_product_type")]
    static extern private int set_product_type(
                int product_type // what product: EICE, SMDEBUG, etc.
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_target_window_support")]
    static extern private int get_target_window_support(int targetIndex, // the hint is we need to have chip throughput to even see these UI windows
                int windowType		// which window
                );

    /// <summary>
    /// bufSize is the only bound native receives for pnt, so any caller must pass a buffer at least
    /// that large.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_fast_text_win_text")]
    static extern private int get_fast_text_win_text(int targetIndex, // the hint is we need to have chip throughput to even see these UI windows
                int chanNum,		// -1 if whole chip, else eTPU timer engine channel number
                int windowType,		// which window
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] pnt,			// text window contents will go in here
                int bufSize	// length of array
                );

    /// <summary>
    /// data_1 to data_32, isActiveRow and option are all passed by reference. This lets native read
    /// the caller's values and write results into the same variables in one call.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "setting_access")]
    static extern private int setting_access(int targetIndex, // refers to which target in IDE is being looked at
                int settingType,// symbolic setting type:
                                //     SETTING_ACCESS_TYPE_INVALID     		= 0x600,	/* invalid (internal bug?) type */
                                //     SETTING_ACCESS_TYPE_IP_RECORDER     	= 0x601,	/* eTPU IP recorder (cb on non-dual eTPU and eTPU2) */
                                //     SETTING_ACCESS_TYPE_CONTEXT_TIME 	= 0x602,	/* context save time (non-match mode) */
                                //     SETTING_ACCESS_TYPE_IDE_MISC    		= 0x603,	/* various of things, see data_1 code list below */
                                //     SETTING_ACCESS_TYPE_SPD816_SETTINGS	= 0x604,	/* detailed internal operation of spd816 eTPU ASM */
                int accessType,	// REG_ACCESS_TYPE_INVALID = -1,
                                // REG_ACCESS_TYPE_READ, /* read command */
                                // REG_ACCESS_TYPE_WRITE, /* write command */
                                // REG_ACCESS_TYPE_READ_BUTTON, /* right click context menu choice */
                                // REG_ACCESS_TYPE_WRITE_BUTTON, /* right click context menu choice */
                                // REG_ACCESS_TYPE_INTERNAL_CHECK, /* determine if monitor A or B in context menu */
                                // REG_ACCESS_SET_OPTION, /* set viewing internals option via IDE */
                                // REG_ACCESS_SET_BREAK_ON_INV_ADDR /* set break on invalid address option via IDE */
        ref uint data_1,	// various uses, depending, see data_1 code list below
        ref uint data_2,	// various uses, depending, see data_1 code list below
        ref uint data_3,	// various uses, depending, see data_1 code list below
        ref uint data_4,	// various uses, depending, see data_1 code list below
        ref uint data_5,	// various uses, depending, see data_1 code list below
        ref uint data_6,	// various uses, depending, see data_1 code list below
        ref uint data_7,	// various uses, depending, see data_1 code list below
        ref uint data_8,	// various uses, depending, see data_1 code list below
        ref uint data_16,	// various uses, depending, see data_1 code list below
        ref uint data_24,	// various uses, depending, see data_1 code list below
        ref uint data_32,	// various uses, depending, see data_1 code list below
        ref uint isActiveRow,	// for IP recorder, is selected row the active row
        ref uint option,		// various uses, depending, see data_1 code list below
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] pnt			// various uses, depending, see data_1 code list below
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "add_build_define")]
    static extern private int add_build_define(
                    [MarshalAs(UnmanagedType.LPArray)]
                    byte[] one_define);		// a string like "-Dname=value". If value starts with '$' then a simple $ENV_NAME will get expanded.

    /// <summary>
    /// is_set chooses the direction. The two ref ints carry input when setting and output when
    /// reading, which is why GetSetIdeIsSetting copies them back only when isSet is false.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_set_ide_is_setting")]
    static extern private int get_set_ide_is_setting(
                int ide_is_setting,
                int is_set, // if zero then read, else if non-zero then set
                out int default_val, // default value
                ref int non_cmd_line_int_val, // non-command line value
                ref int true_val // true value            
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "set_message_disable_info")]
    static extern private int set_message_disable_info(
                int ide_is_setting,
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] tab_name,
                int row,
                int warning_suppression_id
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "lookup_ide_is_setting")]
    static extern private int lookup_ide_is_setting(
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] str,
                out int ide_is_setting,
                out int default_val
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_etpu_mem_sizes")]
    static extern private int get_etpu_mem_sizes(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] target_sub_id_str, // chip sub id (bo3450.15, spd816, "IDR", etc.)
        out int code_size, // size of etpu code ram
        out int data_size, // size of etpu data ram
        out int is_dual_etpu_int, // is dualetpu arch or not
        out int is_etpu2_int, // set when is 4.0 etpu2
        out int is_etpu2p_int // set when is 4.0 etpu2p
               );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_loaded_etpu_info")]
    static extern private int get_loaded_etpu_info(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,	// target name
        out int is_etpu2_int,	// set if 4.x micros, else not, or see ret
        out int code_size	// size of etpu code ram
        );

    /// <summary>
    /// Public, so it can be called from outside Gasket. Inside this class only SetHandlers calls
    /// it, and it does so while holding the lock.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "set_handlers")]
    static extern public void set_handlers(
        FPtr2 cb1, // callback for screen messages
        FPtr3 cb2 // callback to check for some devtool words
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "set_dev_tool_checker")]
    static extern public void set_dev_tool_checker(
        FPtr2 cb // callback to check for some devtool words
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "make_message")]
    static extern private int make_message(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] msg1,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] msg2,
        int type
        );

    /// <summary>
    /// type, action and channel are plain ints here; DoFile casts GasketFileType and
    /// GasketFileAction to them.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "do_file")]
    static extern private int do_file(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        int type,
        int action,
        int channel
        );

    /// <summary>
    /// sort_order and is_project are in/out. DoSourceCodeSearch passes the caller's searchOrder
    /// straight through and converts isProject to 0 or 1 and back.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "do_source_code_search")]
    static extern private int do_source_code_search(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        int action,
        int index,
        ref int sort_order,
        ref int is_project
        );

    [DllImport("License_dll.dll", EntryPoint = "set_cmd_line_option")]
    static extern private int set_cmd_line_option(
        int option_type,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] option,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] response
        );

    /// <summary>
    /// Each byte array receives a name from native, and GetActiveInfo supplies buffers built with
    /// size 2049 for all eight. The integer and enum outputs are written directly into the caller's
    /// variables.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_active_info")]
    static extern private int get_active_info(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] target_name,
        out int is_halted_target,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] src_file_name,
        out int src_only_line_num,
        out int mixed_line_num,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] script_file_name,
        out int script_line_num,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] state_machine_file_name, // NULL if not a state machine operation
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] state_name, // NULL if not a state machine operation (or if nothing yet)
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] current_state_name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] previous_state_name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] last_transition_name,
        out GasketPopType pop_type,
        out GasketScriptExitType script_exit_type
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_product_license_info")]
    static extern private int get_product_license_info(
                    [MarshalAs(UnmanagedType.LPArray)]
                    byte[] product_name, // returned null terminated
                    out LICENSE_STATUS ls,
                    out LICENSE_TYPE lt
                    );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_mixed_asm_line")]
    static extern private int get_mixed_asm_line(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] returnLine,
        int mixedAsmLine
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_coverage")]
    static extern private int get_coverage(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        int mixedAsmLine,
        out uint data_32
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "find_nearest_valid_line")]
    static extern private int find_nearest_valid_line(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] file_name,
        int is_source,
        ref int file_line,
        ref int asm_offset
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "add_breakpoint")]
    static extern private int add_breakpoint(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] file_name,
        int file_line,
        int is_source,
        int asm_offset
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "delete_all_breakpoints")]
    static extern private int delete_all_breakpoints();

    /// <summary>
    /// One entry point both reads and writes the active target: isGet true makes native write
    /// targetIndex, and false sends it. A bool parameter without MarshalAs is marshalled as a
    /// four-byte Win32 BOOL by default.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_set_active_target")]
    static extern private int get_set_active_target(
        ref int targetIndex,
        bool isGet
        );

    /// <summary>
    /// Unlike most imports here, its return value is not only a status: GetTarget also casts it to
    /// the target type.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_target")]
    static extern private int get_target(
        int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName
        );

    /// <summary>
    /// Per the comment in GetActiveETpuChan, it returns -1 on error instead of a GasketPassFail
    /// code, so its wrapper treats any value of 0 or more as success.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_active_etpu_chan")]
    static extern private int get_active_etpu_chan(
        out int active_chan_num
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "step_run")]
    static extern private int step_run(
        GasketStepRun type,
        int count,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] targetName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] stateName,
        int fileLine,
        int isMixedAsm,
        int ks,
        int sec,
        int ms,
        int us,
        int ns,
        int cycles,
        int degrees,
        int hundreths
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "lookup_spd816_sm_transition_explanation")]
    static extern private int lookup_spd816_sm_transition_explanation(
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] transitionStr,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] explanationStr
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "run_objects_for_awhile")]
    static extern private int run_objects_for_awhile();

    /// <summary>
    /// Times come back as three 32-bit words, and the wrappers pass time_wa, time_wb and time_wc to
    /// the U96 constructor in that order.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_current_time")]
    static extern private int get_current_time(
                out uint time_wa,
                out uint time_wb,
                out uint time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_oldest_data_time")]
    static extern private int get_oldest_data_time(
        int target_index,
        int waveform_type,
        int nodeNum,
        out uint time_wa,
        out uint time_wb,
        out uint time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_context_time")]
    static extern private int get_context_time(
                out uint time_wa,
                out uint time_wb,
                out uint time_wc,
                out int is_valid
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_femtoseconds_per_clock")]
    static extern private int get_femtoseconds_per_clock(
        int targetIndex,
        out uint femtoseconds
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_time_display_settings")]
    static extern private int get_time_display_settings(
        out BASE_TIME base_time,
        out int leading_digits,
        out int trailing_digits
        );

    /// <summary>
    /// The reference time goes in as three words, and the matched sample's index, states and time
    /// come back as outputs. GetDigitalNodeByTime fills the three words from U96 GetMost, GetMiddle
    /// and GetLeast, in that order.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_by_time")]
    static extern private int get_node_by_time(int targetIndex, GasketNodeDataType data_type,
                uint time_wa,
                uint time_wb,
                uint time_wc,
                GasketNodeRoundTime round_type,
                int node_num,
                int get_chan_state,
                out int index,
                out uint node_state,
                out uint chan_state,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    /// <summary>
    /// Takes the previous index and the previous node and channel states as inputs. This lets
    /// GetNodeByIndex move from one sample to the next by feeding each result back in.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_by_index")]
    static extern private int get_node_by_index(
                int targetIndex, 
                GasketNodeDataType data_type, 
                GasketNodeNextIndex next_type,
                int start_index,
                int node_num,
                int get_chan_state,
                uint last_node_state,
                uint last_chan_state,
                out int index,
                out uint node_state,
                out uint chan_state,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_index_time")]
    static extern private int get_index_time(
                int targetIndex,
                GasketNodeDataType data_type,
                GasketNodeNextIndex next_type,
                int index_offset,
                out int index,
                out uint time_wa,
                out uint time_wb,
                out uint time_wc
                );

    /// <summary>
    /// Returns one timestamp as three words and three further stamps as four words each, plus the
    /// index to request next. GetAnalyzerData writes these outputs straight into the fields of
    /// newly created objects.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_datastamp")]
    static extern private int get_node_datastamp(
                int targetIndex,
                int index,
                out int nextIndex,
                out uint time_wa,
                out uint time_wb,
                out uint time_wc,
                out uint bd_wa,
                out uint bd_wb,
                out uint bd_wc,
                out uint bd_wd,
                out uint cndl_wa,
                out uint cndl_wb,
                out uint cndl_wc,
                out uint cndl_wd,
                out uint cndh_wa,
                out uint cndh_wb,
                out uint cndh_wc,
                out uint cndh_wd
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_by_time")]
    static extern private int get_analog_node_by_time(
                int targetIndex,
                uint time_wa,
                uint time_wb,
                uint time_wc,
                GasketNodeRoundTime round_type,
                int node_num,
                out int index,
                out float value,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_by_index")]
    static extern private int get_analog_node_by_index(
                int targetIndex,
                GasketNodeNextIndex next_type,
                int node_num,
                int start_index,
                out int index,
                out float value,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_last_data")]
    static extern private int get_analog_node_last_data(
                int targetIndex,
                int node_num,
                out float value,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_data_range")]
    static extern private int get_analog_node_data_range(
                int targetIndex,
                int node_num,
                uint start_time_wa,
                uint start_time_wb,
                uint start_time_wc,
                uint end_time_wa,
                uint end_time_wb,
                uint end_time_wc,
                out float max_value,
                out float min_value,
                out int num_points
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_state_by_time")]
    static extern private int get_discrete_node_state_by_time(
                int targetIndex,
                uint time_wa,
                uint time_wb,
                uint time_wc,
                GasketNodeRoundTime round_type,
                int node_num,
                out int index,
                out float value,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc,
                int get_enum_name,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] enum_name
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_state_by_index")]
    static extern private int get_discrete_node_state_by_index(
                int targetIndex,
                GasketNodeNextIndex next_type,
                int node_num,
                int start_index,
                out int index,
                out float value,
                out uint ns_time_wa,
                out uint ns_time_wb,
                out uint ns_time_wc
                );

    /// <summary>
    /// Native reads symPath as an int list ending at -1, which AddWaveformVariable appends after
    /// copying the caller's path.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "add_discrete_node_symbol")]
    static extern private int add_discrete_node_symbol(
        int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fullName,
        [MarshalAs(UnmanagedType.LPArray)]
        int[] symPath,
        ref int chanHint,
        out int isChanVar,
        int isScript,
        int isStateMachine,
        int forceAdd,
        int isSkipAdd,
        out int nodeNum
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "remove_discrete_node_symbol")]
    static extern private int remove_discrete_node_symbol(
     int targetIndex,
     int nodeNum
     );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_data_range")]
    static extern private int get_discrete_node_data_range(
                int targetIndex,
                int node_num,
                uint start_time_wa,
                uint start_time_wb,
                uint start_time_wc,
                uint end_time_wa,
                uint end_time_wb,
                uint end_time_wc,
                out float max_value,
                out float min_value,
                out int numPoints
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_num_from_name")]
    static extern private int get_node_num_from_name(int targetIndex, 
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] node_name,
                out NODE_NUM node_num);

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_log_enable")]
    static extern private int get_node_log_enable(int targetIndex, NODE_NUM node_num, out int enable);

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_behavior_available")]
    static extern private int get_node_behavior_available(int targetIndex, NODE_NUM node_num, out int available);

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_node_group_info")]
    static extern private int get_node_group_info(int targetIndex, NODE_NUM node_num, 
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] description); // returned null terminal, must be at least 2048 bytes wide 

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_first_node_data")]
    static extern private int get_first_node_data(
                int targetIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,
                out int nodeNum,
                out int isOverride
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_next_node_data")]
    static extern private int get_next_node_data(
                int targetIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] prevNode,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,
                out int nodeNum,
                out int isOverride
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_data_by_index")]
    static extern private int get_analog_node_data_by_index(
               int targetIndex,
                int anIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,
                out int unitNum,
                out float minValue,
                out float maxValue,
                out int nodeNum,
                out int isOverride
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_analog_node_data_by_name")]
    static extern private int get_analog_node_data_by_name(
                int targetIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,	// node name to use
                out int unitNum,	// the unit of this node, or AU_INVALID
                out float minValue,	// minimum value of this node ever seen, or 0
                out float maxValue,	// maximum value of this node ever seen, or 1
                out int nodeNum,	// the numeric value of the ANxx node, e.g. '38', 'AN38' not even seen
                out int isOverride	// if zero (false), node name, else numeric name given, e.g. if ANxx node, index 
        );

    /// <summary>
    /// The output order here puts maxVal before minVal, whereas get_discrete_node_by_name lists
    /// minValue first. GetAllDiscreteNodes passes max_value and then min_value to match this order.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_by_index")]
    static extern private int get_discrete_node_by_index(
                int targetIndex,
                int dnIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] symbol_base_name,
                out int nodeNum,
                out DISCRETE_NODE_DATA_TYPES dataType,
                out float maxVal,
                out float minVal,
                out int available,
                out int chanHint,
                out int isScript,
                out int isSMNode
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_by_name")]
    static extern private int get_discrete_node_by_name(
                int targetIndex,
                [MarshalAs(UnmanagedType.LPArray)]
        byte[] name,	// node name to use
				int eTpuchanNum,
                out int nodeNum,	// the numeric value of the DNxxx node, e.g. '38', 'DN38' not even seen
                out DISCRETE_NODE_DATA_TYPES dataType,	// the data type of this discrete node
                out float minValue,	// minimum value of this node ever seen
                out float maxValue,	// maximum value of this node ever seen
                out int available,	// if zero for not available data for 'name' given
                out int is_script	// if zero (false) then normal signal, else script variable (e.g. 'global_g_dbg5')
        );

    /// <summary>
    /// Native fills symPath. GetVariableNodeExtendedData gives it 64 ints with no length and reads
    /// up to the first -1.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_discrete_node_extended_data")]
    static extern private int get_discrete_node_extended_data(
                int targetIndex,
                int nodeNum,
				[MarshalAs(UnmanagedType.LPArray)]
				byte[] baseName,
				[MarshalAs(UnmanagedType.LPArray)]
				int[] symPath,
                out int chanHint,
                out int isScript
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "enable_disable_log_group")]
    static extern private int enable_disable_log_group(int targetIndex,
                NODE_GROUP group,
                int isEnable
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_thread_group_mask")]
    static extern private int get_thread_group_mask(int targetIndex,
                THREAD_GROUP tg,
                out uint mask
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "set_thread_group_mask")]
    static extern private int set_thread_group_mask(int targetIndex,
                THREAD_GROUP tg,
                uint mask
                );

    /// <summary>
    /// name, val and type act as inputs or outputs depending on readWrite. A non-zero enumTypeRef
    /// tells the caller that literals can be read with the enum handle calls declared below.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_set_symbol_by_name")]
    static extern private int get_set_symbol_by_name(int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Input for get requests, return for set requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] val, // Input for set requests, return for get requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] type, // Input for get/set requests. This will be returned for set requests if name is unknown and auto create is enabled. 
        int chanHint,
        out int isChanVar,
        out int canExpand,
        out uint enumTypeRef,
        GasketSymbolDisplayType format,
        [MarshalAs(UnmanagedType.LPArray)]
        int[] symPath,
        GasketSymbolGetSet readWrite,
        GasketSymbolTypeHint typeHint,
        int option
        );

    /// <summary>
    /// Start of the enum literal protocol: get a handle and a count, read literals 0 to lit_cnt - 1
    /// with get_enum_literal_by_index, then free the handle with release_enum_literal_handle.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_enum_literal_handle")]
    static extern private int get_enum_literal_handle(
                uint enum_type_id,
                out int lit_cnt,
                out uint handle
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_enum_literal_by_index")]
    static extern private int get_enum_literal_by_index(
                uint handle,
                int index,
				[MarshalAs(UnmanagedType.LPArray)]
				byte[] name,
                out int value
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "release_enum_literal_handle")]
    static extern private int release_enum_literal_handle(
                uint handle
                );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_set_symbol_by_address")]
    static extern private int get_set_symbol_by_address(int targetIndex, 
        uint address, // Target's address of the symbol we want 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Input for get requests, return for set requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] val, // Input for set requests, return for get requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] type, // Input for get/set requests. This will be returned for set requests if name is unknown and auto create is enabled. 
        int chanHint,
        out int isChanVar,
        out int canExpand,
        out uint enumTypeRef,
        GasketSymbolDisplayType format,
        [MarshalAs(UnmanagedType.LPArray)]
        int[] symPath,
        GasketSymbolGetSet readWrite,
        GasketSymbolTypeHint typeHint,
        int option
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_set_script_symbol_by_name")]
    static extern private int get_set_script_symbol_by_name(int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] filename, // Source file name (not required when full name of symbol isn't know); case insensitive. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Input for get requests, return for set requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] val, // Input for set requests, return for get requests. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] type, // Input for get/set requests, return for get requests. 
        GasketSymbolDisplayType format,
        GasketSymbolGetSet readWrite
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_symbol_by_index")]
    static extern private int get_symbol_by_index(int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Input for get requests, return for set requests. 
        out int symRef, // Input for get requests, return for set requests. 
        out int canExpand, // nonzero for structure, array, and union symbol types; zero otherwise. 
        int index,
        GasketSymbolTypeHint typeHint,
        int option // filter symbols based on symbol options. 0 for normal set of symbols. 
        );

    /// <summary>
    /// The local, global and script variable lookups all follow the same handle protocol: open a
    /// handle that reports a symbol count, read indices 0 to count - 1, then release the handle
    /// with the matching release call.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "get_local_variable_handle")]
    static extern private int get_local_variable_handle(int targetIndex,
        int chan_num, // eTPU timer engine channel number to look at, with 0 indicating channel zero and -1 for global symbols. 
        out int symCnt, // Return the total number of symbols in this function's locals 
        out uint handle // This variable needed to read symbols out of this function's locals 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_local_variable_by_index")]
    static extern private int get_local_variable_by_index(int targetIndex,
        uint handle, // This variable was returned from get_local_variable_handle(). 
        int index, // Symbol index to access, good from 0 to number of symbols in the function. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Return the variable name at this index. 
        out int isChanVar, // Input for get requests, return for set requests. 
        out int canExpand // nonzero for structure, array, and union symbol types; zero otherwise. 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "release_local_variable_handle")]
    static extern private int release_local_variable_handle(int targetIndex,
        uint handle // This variable was returned from get_local_variable_handle(). 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_global_variable_handle")]
    static extern private int get_global_variable_handle(int targetIndex,
        int gmsvc, // Specifies which mode (or all for -1). 
        int includeRegVars, // Include (non-zero) or exclude (zero) global register vars, such as 'OR0.TCR1P'; this prevents allowing setting them, beyond just reading them. 
        out int symCnt, // Return the total number of symbols in these global variables. 
        out uint handle // This variable needed to read symbols out of these global variables. 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_global_variable_by_index")]
    static extern private int get_global_variable_by_index(int targetIndex,
        uint handle, // This variable was returned from get_global_variable_handle(). 
        int index, // Which symbol requested, values from 0 to number of symbols in these global variables. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Return the variable name at this index. 
        out int canExpand // Return nonzero for structure, array, and union symbol types; zero otherwise. 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "release_global_variable_handle")]
    static extern private int release_global_variable_handle(int targetIndex,
        uint handle // This variable was returned from get_global_variable_handle().
        );

    /// <summary>
    /// Types are built in steps. add_struct_union_type or add_enumeration_type returns a type_id,
    /// and the member, literal and symbol calls later take that id as input.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "add_struct_union_type")]
    static extern private int add_struct_union_type(int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] file_name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] type_name,
        int is_struct, // non-zero on add struct, zero on add union. 
        uint size, // Size of structure/union in bytes.
        out uint type_id // access id for new structure/union.
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "add_struct_union_member")]
    static extern private int add_struct_union_member(int targetIndex,
        uint su_type_id, // returned from add_struct_union_type. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] member_name,
        int is_bitfield, // non-zero on add struct, zero on add union. 
        GasketSymbolType sym_type,
        uint type_id, // returned from add_struct_union_type, add_enumeration_type or if 'sym_type' is not GST_structure, GST_union, or GST_enumeration, then -1. 
        uint offset,
        uint size // size of bitfields in bits, or ignored if not a bit field.
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "add_enumeration_type")]
    static extern private int add_enumeration_type(int targetIndex,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] file_name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] type_name,
        uint size, // Size of structure/union in bytes. Normally is 4.
        out uint type_id // access id for new enumeration.
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "add_enumeration_literal")]
    static extern private int add_enumeration_literal(int targetIndex,
        uint e_type_id, // returned from add_enumeration_type. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] literal_name,
        int value
        );

    /// <summary>
    /// addr_or_val holds either an address or a constant depending on sym_addr_mode. The
    /// register-variable wrapper further down always passes GSAM_SPI together with an address.
    /// </summary>
    [DllImport("Mtdt_dll.dll", EntryPoint = "add_global_symbol")]
    static extern private int add_global_symbol(int targetIndex, 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] fileName,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] sym_name,
        GasketSymbolStorageClass sym_storage_class,
        GasketSymbolType sym_type,
        GasketSymbolAddressMode sym_addr_mode,
        uint type_id, // returned from add_struct_union_type, add_enumeration_type, or if 'sym_type' is not GST_structure, GST_union, or GST_enumeration, then -1.
        uint addr_or_val // constant value if GSAM_CONST_* else an address
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_script_variable_handle")]
    static extern private int get_script_variable_handle(int targetIndex,
        int getAllDefs, // Bool: (non-zero/true) for all source and header script defined variables, if target known at this point, or (zero/false) only for top level source.
        out int symCnt, // Returned, total number of global symbols in source/all files. 
        out uint handle // This variable needed to read symbols out of global source/all files
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_script_variable_by_index")]
    static extern private int get_script_variable_by_index(int targetIndex,
        uint handle, // This variable was returned from get_script_variable_handle(). 
        int index, // Which symbol requested, values from 0 to number of symbols in global source file/all files. 
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] name, // Return the variable name at this index. 
        out GasketSymbolType type, // Return what type, e.g. structure, array, floating point, integer, character, etc. 
        out int canExpand // Return nonzero for structure, array, and union symbol types; zero otherwise. 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "release_script_variable_handle")]
    static extern private int release_script_variable_handle(int targetIndex,
        uint handle // This variable was returned from get_script_variable_handle(). 
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "is_script_command_valid")]
    static extern private int is_script_command_valid(int cmd_index,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] cmd_name,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] script_target_list,
        int param_cnt
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "is_script_command_param_valid")]
    static extern private int is_script_command_param_valid(int cmd_index,
        int param_index,
        [MarshalAs(UnmanagedType.LPArray)]
        byte[] param_type_name
        );

    [DllImport("Mtdt_dll.dll", EntryPoint = "get_mc33816_address_mask")]
    static extern private int get_mc33816_address_mask(
        int target_index, 
        uint address, 
        out uint mask
        );

	#endregion

    #region private calls

    /// <summary>
    /// Serves both as the native screen-message callback and as the failure reporter in every catch
    /// block of this class. It ignores msg, title and type and always returns GMR_RtnOk, so the
    /// catch blocks display nothing, and native receives the OK reply to every message.
    /// </summary>
    public static int ScreenMessageHandler(string msg, string title, int type)
    {
        GasketMsgRtn rtn = GasketMsgRtn.GMR_RtnOk;

        return (int)rtn;
    } // end unmanaged function ScreenMessageHandler(string msg, string title, int type)

	/// <summary>
	/// Native callback for the tool check. It ignores the target string and the three
	/// minimum-version parts and returns GPF_FAIL for every call.
	/// </summary>
	private static int ChkDevToolHandler(String targetStr, 
            int minVerHi,  // minimum version, hi portion of back zero, as spec'd in version macros
            int minVerLo,  // minimum version, lo portion of back zero, as spec'd in version macros
            int minBuildChar)	// minimum version, char portion of back zero, as spec'd in version macros
    {
        GasketPassFail rtn = GasketPassFail.GPF_FAIL;

        return (int)rtn;
    } // end unmanaged function ChkDevToolHandler(String targetStr, int minVerHi, int minVerLo, int minBuildChar)

    /// <summary>
    /// This is an instance method, unlike the other wrappers, because the constructor passes in its
    /// own delegate fields. The lock keeps registration from overlapping another thread's native
    /// call.
    /// </summary>
    public void SetHandlers(FPtr2 screen_handler,
        FPtr3 chk_dev_tool_handler)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return;
        }

        try
        {
            set_handlers(screen_handler, chk_dev_tool_handler);
        }
        catch 
        {
            ScreenMessageHandler("failure in SetHandlers()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

		UnLock();
	}

    /// <summary>
    /// Both texts are placed in buffers built with a size argument of 20000 each. make_message's
    /// result is discarded, so callers cannot tell whether the message was shown.
    /// </summary>
    public static void Message(
        string msg1,
        string msg2,
        GasketMsgMake type)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return;
        }

        try
        {
            byte[] _msg1 = SolreTec.ConvertStringToByteArray(msg1, 20000);
            byte[] _msg2 = SolreTec.ConvertStringToByteArray(msg2, 20000);
            int _res = make_message(_msg1, _msg2, (int)type);
        }
        catch 
        {
            ScreenMessageHandler("failure in Message()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
    }

    /// <summary>
    /// The only helper that sends a second text: title travels as msg1 and msg as msg2. The helpers
    /// below send an empty msg2 and differ only in the GasketMsgMake type.
    /// </summary>
    public static void TitleMessage(
        string title,
        string msg)
    {
        Message(title, msg, GasketMsgMake.GMM_MESSAGE_AND_TITLE);
    }

    public static void Error(string msg)
    {
        Message(msg, "", GasketMsgMake.GMM_ERROR);
    }

    public static void Warning(string msg)
    {
        Message(msg, "", GasketMsgMake.GMM_WARNING);
    }

    public static void Info(string msg)
    {
        Message(msg, "", GasketMsgMake.GMM_MESSAGE);
    }

    /// <summary>
    /// Bug and FatalBug send GMM_WARNING_BUG and GMM_FATAL_BUG; the native side decides how each
    /// kind is shown.
    /// </summary>
    public static void Bug(string msg)
    {
        Message(msg, "", GasketMsgMake.GMM_WARNING_BUG);
    }

    public static void FatalBug(string msg)
    {
        Message(msg, "", GasketMsgMake.GMM_FATAL_BUG);
    }

    /// <summary>
    /// fileName is an input and, for GFA_GetName, also an output. It is rewritten only when the
    /// action is GFA_GetName and native passes, so a failed request leaves the caller's string
    /// unchanged.
    /// </summary>
    public static PASSFAIL DoFile(string targetName,
        ref string fileName,
        GasketFileType type,
        GasketFileAction action,
        int channel // -1 to buffer all, else eTPU timer engine channel number
        )
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // The target name uses a size argument of 0, while file names use 2049. The
            // constructor calls this method with an empty target name.
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 0);
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            int _res = do_file(_targetName, _fileName, (int)type, (int)action, channel);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (action == GasketFileAction.GFA_GetName && rtn == PASSFAIL.PASS)
            {
                fileName = SolreTec.ConvertByteArrayToString(_fileName);
            }
        }
        catch 
        {
            ScreenMessageHandler("failure in DoFile()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function DoFile() 

    /// <summary>
    /// searchOrder goes to native by reference without conversion, so native's value reaches the
    /// caller even on failure or for any action. isProject and fileName, by contrast, are copied
    /// back only for a passing GFA_GetName.
    /// </summary>
    public static PASSFAIL DoSourceCodeSearch(string targetName,
        ref string fileName,
        GasketFileAction action,
        int index,
        ref int searchOrder,
        ref bool isProject)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 0);
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            // isProject goes in as 1 or 0 and comes back through the same int.
            int _isProject = isProject ? 1 : 0;
            int _res = do_source_code_search(_targetName, _fileName, (int)action,
                index, ref searchOrder, ref _isProject);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (action == GasketFileAction.GFA_GetName && rtn == PASSFAIL.PASS)
            {
                fileName = SolreTec.ConvertByteArrayToString(_fileName);
                isProject = (_isProject == 0) ? false : true;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in DoSourceCodeSearch()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function PASSFAIL DoSourceCodeSearch()

    /// <summary>
    /// response starts empty. Once the call runs, it takes whatever native put in its 2049-byte
    /// buffer, regardless of the result code. Failures here are reported through DalveBex.Message,
    /// with the option text appended to the message.
    /// </summary>
    public static PASSFAIL SetCmdLineOption(GasketCmdLineOption optionType, 
        string option,
        out string response)
    {
        response = "";
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _option = SolreTec.ConvertStringToByteArray(option, 1024*2 + 1);
            byte[] _response = SolreTec.ConvertStringToByteArray("", 1024*2 + 1);
            int _res = set_cmd_line_option((int)optionType, _option, _response);
            response = SolreTec.ConvertByteArrayToString(_response);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            string msg = "internal failure in SetCmdLineOption(), option = " + option;
            DalveBex.Message.OutputMessage(MessageType.Error, (int)MessageFacility.scripting, null, msg);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// Asks native where execution currently stands. Every output receives a default before locking
    /// (empty strings, -1 line numbers, invalid pop and exit types), so a lock timeout returns FAIL
    /// with those values. The strings and the halted flag are replaced only on a passing call, but
    /// the line numbers and the two enums are written directly by native and can change even when
    /// the result is FAIL.
    /// </summary>
    public static PASSFAIL GetActiveInfo(
        string targetName, // the target, may be 'null' or "" for no target chosen; known to be ASHBUG
        out bool isHaltedTarget, // indicates if the active target is usable or not; known to be ASHBUG
        out string srcFileName, // source file name (from source file, or mixed asm '//' comment) of where we are, or "" of not available; known to be ASHBUG
        out int srcOnlylineNum, // line number of where we are, or of the source file only, or -1 if not available; known to be ASHBUG
        out int mixedLineNum, // the absolute mixed asm line number based and so it's compatable with breakpoints and 'fetched' cursor, or -1 if not available; known to be ASHBUG
        out string scriptFileName, // script file name of script file running, or "" of not available; known to be ASHBUG
        out int scriptLineNum, // line number of script file running, or -1 if not available; known to be ASHBUG
        out string stateMachineFileName, // file name that contains the file, or "" if not a state machine operation
        out string stateName, // the name of the state, or "" if not a state machine operation (or if nothing yet)
        out string currentStateName, // the name of 'current' the state machine state, else "" if not applicable; known to be ASHBUG
        out string previousStateName, // the name of 'previous' the state machine state, else "" if not applicable; known to be ASHBUG
        out string lastTransitionName, // the name of the last state machine transition taken, else "" if not applicable; known to be ASHBUG
        out GasketPopType popType, // the type of pop as a result of the operation
        out GasketScriptExitType scriptExitType // the type of script exit
        )
    {
        isHaltedTarget = false;
        srcFileName = "";
        srcOnlylineNum = mixedLineNum = -1;
        scriptFileName = "";
        scriptLineNum = -1;
        stateMachineFileName = "";
        stateName = "";
        currentStateName = "";
        previousStateName = "";
        lastTransitionName = "";
        popType = GasketPopType.GPT_INVALID;
        scriptExitType = GasketScriptExitType.GSET_INVALID;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 2048*1 + 1);
            byte[] _srcFileName = SolreTec.ConvertStringToByteArray(srcFileName, 2048*1 + 1);
            byte[] _scriptFileName = SolreTec.ConvertStringToByteArray(scriptFileName, 2048*1 + 1);
            byte[] _stateMachineFileName = SolreTec.ConvertStringToByteArray(scriptFileName, 2048*1 + 1);
            byte[] _stateName = SolreTec.ConvertStringToByteArray(scriptFileName, 2048*1 + 1);
            byte[] _currentStateName = SolreTec.ConvertStringToByteArray(currentStateName, 2048*1 + 1);
            byte[] _previousStateName = SolreTec.ConvertStringToByteArray(previousStateName, 2048*1 + 1);
            byte[] _lastTransitionName = SolreTec.ConvertStringToByteArray(lastTransitionName, 2048*1 + 1);
            // The halted flag is collected as an int and becomes a bool only on a passing call.
            int _isHaltedTarget = 0;
            int _res = get_active_info(_targetName, out _isHaltedTarget, _srcFileName,
                out srcOnlylineNum, out mixedLineNum, _scriptFileName, out scriptLineNum,
                _stateMachineFileName, _stateName, _currentStateName, _previousStateName, _lastTransitionName,
                out popType, out scriptExitType);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                isHaltedTarget = (_isHaltedTarget == 0) ? false : true;
                targetName = SolreTec.ConvertByteArrayToString(_targetName);
                srcFileName = SolreTec.ConvertByteArrayToString(_srcFileName);
                scriptFileName = SolreTec.ConvertByteArrayToString(_scriptFileName);
                stateMachineFileName = SolreTec.ConvertByteArrayToString(_stateMachineFileName);
                stateName = SolreTec.ConvertByteArrayToString(_stateName);
                currentStateName = SolreTec.ConvertByteArrayToString(_currentStateName);
                previousStateName = SolreTec.ConvertByteArrayToString(_previousStateName);
                lastTransitionName = SolreTec.ConvertByteArrayToString(_lastTransitionName);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetActiveInfo()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// The defaults are LS_DEMO_LICENSE and LT_NODE_LOCK, which a caller receives on a lock
    /// timeout. Once the call runs, ls and lt hold native's values directly, while productName is
    /// set only on success.
    /// </summary>
    public static PASSFAIL GetProductLicenseInfo(out string productName,
        out LICENSE_STATUS ls,
        out LICENSE_TYPE lt)
    {
        productName = "";
        ls = LICENSE_STATUS.LS_DEMO_LICENSE;
        lt = LICENSE_TYPE.LT_NODE_LOCK;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // productName is empty at this point, so the buffer starts from an empty string and
            // only receives native's text.
            byte[] _productName = SolreTec.ConvertStringToByteArray(productName, 1024 * 2 + 1);
            int _res = get_product_license_info(_productName, out ls, out lt);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            if (rtn == PASSFAIL.PASS)
            {
                productName = SolreTec.ConvertByteArrayToString(_productName);
            }

        }
        catch
        {
            ScreenMessageHandler("failure in GetProductLicenseInfo()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// Returns null in several cases: lock timeout, native failure, an exception, or an empty line.
    /// Only a non-empty line comes back as text, so callers must treat null as "no line" rather
    /// than specifically as an error.
    /// </summary>
    public static string GetMixedAsmLine(
    	string targetName,
        string fileName,
        int mixedAsmLine
        )
    {
        String rtn = null;

        if (Lock() != PASSFAIL.PASS)
        {
            return null;
        }

        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 0);
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            byte[] _lineBuf = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1); // allow some extra at end, like %EICE_COM1 or ' <---- 0x0123456'
            int _res = get_mixed_asm_line(_targetName, _fileName, _lineBuf, mixedAsmLine);
            PASSFAIL pf = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (pf == PASSFAIL.PASS)
            {
                rtn = SolreTec.ConvertByteArrayToString(_lineBuf);
                if (rtn.Length <= 0)
                {
                    rtn = null; // not error -- just may not exist
                }
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetMixedAsmLine()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;

    } // end function GetMixedAsmLine

    /// <summary>
    /// Maps native COVERAGE_FLAG values onto the Coverage enum. rtn starts at Coverage.Invalid, so
    /// a lock timeout, a thrown call or a failing native result all return Invalid.
    /// </summary>
    public static Coverage GetCoverage(
        	string targetName,
            string fileName,
            int mixedAsmLine
        )
        {
        Coverage rtn = Coverage.Invalid;

        if (Lock() != PASSFAIL.PASS)
        {
            return Coverage.Invalid;
        }

        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray(targetName, 0);
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            // Seeded with all bits set. Because it is an out argument, native's value replaces it
            // whenever the call returns.
            uint _cov = 0xffffffff;
            int _res = get_coverage(_targetName, _fileName, mixedAsmLine, out _cov);
            PASSFAIL pf = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // The cast happens before the pass check, but the switch below uses the result only
            // when the call passed.
            COVERAGE_FLAG cf = (COVERAGE_FLAG)_cov;
            if (pf != PASSFAIL.FAIL)
            {
                switch (cf)
                {
                    // An inferred entry hit is shown the same way as a full hit; both return
                    // Coverage.All.
                    case COVERAGE_FLAG.COVERAGE_ENTRY_INFERRED_HIT:
                    case COVERAGE_FLAG.COVERAGE_ALL_HIT: rtn = Coverage.All; break;
                    case COVERAGE_FLAG.COVERAGE_C_HIT_PARTIAL: rtn = Coverage.SrcPartial; break;
                    case COVERAGE_FLAG.COVERAGE_ASM_BRANCH_FALSE_HIT: rtn = Coverage.AsmNonBranchTaken; break;
                    case COVERAGE_FLAG.COVERAGE_ASM_BRANCH_TRUE_HIT: rtn = Coverage.AsmBranchTaken; break;
                    case COVERAGE_FLAG.COVERAGE_BRANCH_NO_HIT: rtn = Coverage.BranchNone; break;
                    case COVERAGE_FLAG.COVERAGE_INSTR_NO_HIT: rtn = Coverage.None; break;
                    // Unknown flag values fall through to Invalid, the same as COVERAGE_OFF.
                    default:
                    case COVERAGE_FLAG.COVERAGE_OFF: rtn = Coverage.Invalid; break;
                }
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetCoverage()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;

    } // end function GetCoverage

    /// <summary>
    /// fileLine and asmOffset go to native by reference, so native's adjusted line and offset reach
    /// the caller directly, with no copy step in between.
    /// </summary>
    public static PASSFAIL FindNearestValidLine(
    	string fileName, 
         bool isSource, // if true, file_name if a source file
        ref int fileLine, // the new line number we should go to, if available, or same as input
        ref int asmOffset // the new assembly line we should go to, if available, or 0
        )
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            int _isSource = isSource ? 1 : 0;
            int _res = find_nearest_valid_line(_fileName, _isSource, ref fileLine, ref asmOffset);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in FindNearestValidLine()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// fileName may carry the line number itself, with fileLine set to -1. The buffer, built with
    /// size 2049, then has to hold the full path plus that suffix.
    /// </summary>
    public static PASSFAIL AddBkpnt(
    	string fileName,	// can have line number in it, for instance "C:\foo.c:30"
        int fileLine,		// line number to set, or -1 if in fileName
        bool isSource,		// true => source file name, else assembly file
        int asmOffset			// assembly line number to use, or -1 for fileLine for source, 0 for assembly
    )
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024 * 2 + 1);
            int _isSource = isSource ? 1 : 0;
            int _res = add_breakpoint(_fileName, fileLine, _isSource, asmOffset);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in AddBkpnt()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    public static PASSFAIL DeleteAllBkpnts()
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = delete_all_breakpoints();

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in DeleteAllBkpnts()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// Uses the shared get_set_active_target entry in read mode (isGet true). A lock timeout, an
    /// exception and a non-pass result all return INVALID_TARGET_INDEX, so callers compare against
    /// that constant instead of receiving a separate status.
    /// </summary>
    public static int GetActiveTarget()
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return INVALID_TARGET_INDEX;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        int GAET_targetIndex = INVALID_TARGET_INDEX;

        try
        {
            int _res = get_set_active_target(ref GAET_targetIndex, true);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetActiveTarget()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return (rtn == PASSFAIL.FAIL) ? INVALID_TARGET_INDEX : GAET_targetIndex;
    } // end public static int GetActiveTarget()

    /// <summary>
    /// Same entry point in write mode. The index is copied into a local because the entry point
    /// takes it by ref; anything native writes there stays in the local and does not reach the
    /// caller.
    /// </summary>
    public static PASSFAIL SetActiveTarget(int targetIndex)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        int SAT_targetIndex = targetIndex;

        try
        {
            int _res = get_set_active_target(ref SAT_targetIndex, false);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in SetActiveTarget()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end public static PASSFAIL SetActiveTarget(int targetIndex)

    /// <summary>
    /// Here the native return value carries the answer itself. Any value other than GPF_PASS counts
    /// as success and is cast to GasketTargetType, while a result equal to GPF_PASS counts as
    /// failure and leaves name and type as they were passed in.
    /// </summary>
    public static PASSFAIL GetTarget(int targetIndex, 
        ref string name, // name of target
        ref GasketTargetType type) // type of target
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _targetName = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int _res = get_target(targetIndex, _targetName);

            rtn = (_res != (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn != PASSFAIL.FAIL)
            {
                name = SolreTec.ConvertByteArrayToString(_targetName);
                type = (GasketTargetType)_res;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetTarget()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end unmanaged function int GetTarget(int targetIndex, ref string name, ref GasketTargetType type)

    /// <summary>
    /// chanNum starts at INVALID_ETPU_CHAN_NUM. Once the call runs, native writes it directly, so
    /// the caller sees native's value even when _res is negative.
    /// </summary>
    public static PASSFAIL GetActiveETpuChan(out int chanNum)
    {
        chanNum = INVALID_ETPU_CHAN_NUM;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int _res = get_active_etpu_chan(out chanNum);

            rtn = (_res >= 0) ? PASSFAIL.PASS : PASSFAIL.FAIL; // value of -1 on error so can't use gasket pass fail values
        }
        catch
        {
            ScreenMessageHandler("failure in GetActiveETpuChan()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end unmanaged function GetActiveETpuChan(out int chanNum)

    /// <summary>
    /// Sends transitionStr and receives one explanation sentence in a second 2049-byte buffer. That
    /// sentence is copied out only when the call passes; otherwise explanationStr stays empty.
    /// </summary>
    public static PASSFAIL LookupSpd816Explanation(
        string transitionStr,
        out string explanationStr // just one sentence, or "", if not applicable
        )
    {
        explanationStr = "";

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _transitionByteArray = SolreTec.ConvertStringToByteArray(transitionStr, 1024 * 2 + 1);
            byte[] _explanationByteArray = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int _res = lookup_spd816_sm_transition_explanation(_transitionByteArray, _explanationByteArray);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            if (rtn != PASSFAIL.FAIL)
            {
                explanationStr = SolreTec.ConvertByteArrayToString(_explanationByteArray);
            }

        }
        catch
        {
            ScreenMessageHandler("failure in get_spd816_sm_transition_explanation()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end unmanaged function LookupSpd816Explanation(string transitionStr, out string explanationStr)

    public static PASSFAIL RunObjectsForAwhile()
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        // _res starts as GPF_FAIL, so an exception from the call, caught below, still yields FAIL
        // after the lock is released.
        int _res = (int) GasketPassFail.GPF_FAIL;
        try
        {
            _res = run_objects_for_awhile();
        }
        catch
        {
            ScreenMessageHandler("failure in RunObjectsForAwhile()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
    } // end unmanaged function RunObjectsForAwhile()

    /// <summary>
    /// currentTime is null only after a lock timeout or an exception. Once the call returns, a new
    /// value is built from the three words whether or not the call passed, so callers must check
    /// the result before trusting the time.
    /// </summary>
    public static PASSFAIL GetCurrentTime(
        out U96 currentTime) // current time the data has been recorded until
    {
        currentTime = null;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            uint time_wa = 0, time_wb = 0, time_wc = 0;
            int _res = get_current_time(out time_wa, out time_wb, out time_wc);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            currentTime = new U96(time_wa, time_wb, time_wc);
        }
        catch
        {
            ScreenMessageHandler("failure in GetCurrentTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetCurrentTime()

    /// <summary>
    /// waveformType is cast to int for the native call, and nodeNum chooses which node's oldest
    /// time is wanted. As in GetCurrentTime, the output object is built even when the result is
    /// FAIL.
    /// </summary>
    public static PASSFAIL GetOldestDataTime(int targetIndex,
        WAVEFORM_TYPE waveformType,
        int nodeNum,
        out U96 oldestDataTime)		// oldest time the data has been recorded
    {
        oldestDataTime = null;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _waveform_type = (int)waveformType;
            uint time_wa = 0, time_wb = 0, time_wc = 0;
            int _res = get_oldest_data_time(targetIndex, _waveform_type, nodeNum,
                        out time_wa, out time_wb, out time_wc);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            oldestDataTime = new U96(time_wa, time_wb, time_wc);
        }
        catch
        {
            ScreenMessageHandler("failure in GetOldestDataTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetOldestDataTime()

  
    /// <summary>
    /// Returns two kinds of status: the PASSFAIL result of the call, and isValid from native. A
    /// passing call can still report isValid false, and both the time and the flag are filled
    /// whether or not the call passed.
    /// </summary>
    public static PASSFAIL GetContextTime(
        out U96 contextTime, // oldest time the data has been recorded
        out bool isValid)
    {
        contextTime = null;
        isValid = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            uint time_wa = 0, time_wb = 0, time_wc = 0;
            int _isValid = 0;
            int _res = get_context_time(out time_wa, out time_wb, out time_wc, out _isValid);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            contextTime = new U96(time_wa, time_wb, time_wc);
            isValid = (_isValid == 0) ? false : true;
        }
        catch
        {
            ScreenMessageHandler("failure in GetContextTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetContextTime()

    // Some day femtoseconds will not be implementable like double or float
    public static PASSFAIL GetFemtosecondsPerClock(int targetIndex,
        out uint femtoseconds)
    {
        // Stays 0 until native writes it, so a lock timeout returns FAIL with 0.
        femtoseconds = 0;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_femtoseconds_per_clock(targetIndex, out femtoseconds);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetFemtosecondsPerClock()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetFemtosecondsPerClock()

    /// <summary>
    /// The defaults are microseconds, with 6 leading and 2 trailing digits. They survive only a
    /// lock timeout, because once the call runs native writes all three outputs directly.
    /// </summary>
    public static PASSFAIL GetTimeDisplaySettings(out BASE_TIME baseTime, 
         out int leadingDigits, out int trailingDigits)
    {
        baseTime = BASE_TIME.BASE_US;
        leadingDigits = 6;
        trailingDigits = 2;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_time_display_settings(out baseTime, out leadingDigits, out trailingDigits);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetTimeDisplaySettings()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetTimeDisplaySettings()

    /// <summary>
    /// nodeState supplies the node number and receives the found index, time, pin state and channel
    /// state. It is updated even when the native call fails, using whatever the outputs hold (zeros
    /// unless native wrote them). refTime is passed by ref but is only read.
    /// </summary>
    public static PASSFAIL GetDigitalNodeByTime(int targetIndex, 
		GasketNodeDataType dataType,
        GasketNodeRoundTime roundType,
        bool getChanState,
        ref U96 refTime,
        ref NodeState nodeState)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int index = 0;
            uint node_state = 0;
            uint chan_state = 0;
            uint time_wa = 0;
            uint time_wb = 0;
            uint time_wc = 0;
            // The time words go in most, middle, least order, matching time_wa, time_wb and
            // time_wc in the native declaration.
            int _res = get_node_by_time(targetIndex, dataType,
               refTime.GetMost(), refTime.GetMiddle(), refTime.GetLeast(),
                        roundType,
                        nodeState.ReadNodeNum(),
                        getChanState ? 1 : 0,
                        out index,
                        out node_state,
                        out chan_state,
                        out time_wa,
                        out time_wb,
                        out time_wc
                );

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            U96 time = new U96(time_wa, time_wb, time_wc);
            nodeState.Set(index, ref time, (uint)node_state);
            nodeState.SetChanState(chan_state);

        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeByTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function GetDigitalNodeByTime()

    /// <summary>
    /// Moves on from the sample described by nodeState: its index, node number and last pin and
    /// channel states are all sent, and nodeState is overwritten only on a passing call. Calling
    /// this repeatedly with the same nodeState therefore walks the samples one step per call in the
    /// direction given by nextType, and a failure leaves nodeState at the last good sample.
    /// </summary>
    public static PASSFAIL GetNodeByIndex(int targetIndex,
        GasketNodeDataType dataType,
        GasketNodeNextIndex nextType,
        int getChanState,	// non-zero if get channel state
        ref NodeState nodeState)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int index = 0;
            uint node_state = 0;
            uint chan_state = 0;
            uint time_wa = 0;
            uint time_wb = 0;
            uint time_wc = 0;

            int _res = get_node_by_index(targetIndex, dataType,
                    nextType,
                    nodeState.ReadIndex(),
                    nodeState.ReadNodeNum(),
                    getChanState,
                    nodeState.ReadPinState(),
                    nodeState.ReadChanState(),
                    out index,
                    out node_state,
                    out chan_state,
                    out time_wa,
                    out time_wb,
                    out time_wc);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                U96 time = new U96(time_wa, time_wb, time_wc);
                nodeState.Set(index, ref time, (uint)node_state);
                nodeState.SetChanState(chan_state);
            }

        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeByIndex()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// index is written by native directly, but time stays null unless the call passes. A null time
    /// therefore marks failure even when index has changed.
    /// </summary>
    public static PASSFAIL GetIndexTime(int targetIndex,
        GasketNodeDataType dataType,
        GasketNodeNextIndex nextType,
        int indexOffset,
        out int index,
        out U96 time)
    {
        index = 0;
        time = null;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }
        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            uint time_wa = 0, time_wb = 0, time_wc = 0;
            int _res = get_index_time( targetIndex, dataType, nextType, indexOffset, out index,
                out time_wa, out time_wb, out time_wc);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                time = new U96(time_wa, time_wb, time_wc);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetIndexTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    }

    /// <summary>
    /// Reads the stamp at currIndex and returns nextIndex for the following call, so a caller can
    /// walk all stamps by passing nextIndex back as currIndex. The four ref objects are replaced
    /// with new objects after every completed native call, pass or fail; after a lock timeout or an
    /// exception they keep the caller's references.
    /// </summary>
    public static PASSFAIL GetAnalyzerData(int targetIndex, int currIndex, ref int nextIndex, ref U96 timeStamp, ref U128 basicDataStamp, ref U128 chanNodeDataStampLow, ref U128 chanNodeDataStampHigh)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            U128 bd = new U128();
            U128 cndl = new U128();
            U128 cndh = new U128();

            int _res = get_node_datastamp(targetIndex, currIndex, out nextIndex, out ts.least, out ts.middle, out ts.most,
                              out bd.msA, out bd.msB, out bd.lsC, out bd.lsD,
                              out cndl.msA, out cndl.msB, out cndl.lsC, out cndl.lsD,
                              out cndh.msA, out cndh.msB, out cndh.lsC, out cndh.lsD);
            timeStamp = ts;
            basicDataStamp = bd;
            chanNodeDataStampLow = cndl;
            chanNodeDataStampHigh = cndh;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetAnalyzerData()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// findTime is only read. index and value are written directly by native, and timeStamp is
    /// replaced with a new object after the call regardless of its result.
    /// </summary>
    public static PASSFAIL GetAnalogNodeByTime(int targetIndex,
        U96 findTime,
        GasketNodeRoundTime roundType,
        int nodeNum,
        ref int index,
        ref float value,
        ref U96 timeStamp)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            int _res = get_analog_node_by_time(targetIndex, findTime.GetMost(), findTime.GetMiddle(), findTime.GetLeast(),
                    roundType,
                    nodeNum,
                    out index,
                    out value,
                    out ts.most, out ts.middle, out ts.least);
            timeStamp = ts;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetAnalogNodeByTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// index is both the start point and the answer. Its current value goes in by value as
    /// start_index, and native writes the found index back into the same variable, so repeated
    /// calls walk the analog samples.
    /// </summary>
    public static PASSFAIL GetAnalogNodeByIndex(int targetIndex,
        GasketNodeNextIndex nextType,
        int nodeNum,
        ref int index,
        ref float value,
        ref U96 timeStamp)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            int _res = get_analog_node_by_index(targetIndex, nextType, nodeNum, index,
                out index, out value, out ts.most, out ts.middle, out ts.least);
            timeStamp = ts;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetAnalogNodeByIndex()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// Reads the latest sample of one analog node. value and timeStamp change after any completed
    /// call, even one that fails.
    /// </summary>
    public static PASSFAIL GetAnalogNodeLastData(int targetIndex, 
        int nodeNum, 
        ref float value, 
        ref U96 timeStamp)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            int _res = get_analog_node_last_data(targetIndex, nodeNum,
                out value, out ts.most, out ts.middle, out ts.least);
            timeStamp = ts;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            g_nodeNUm = (NODE_NUM)nodeNum;
            ScreenMessageHandler("failure in GetAnalogNodeLastData()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
            g_nodeNUm = (NODE_NUM)nodeNum;
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// The wrapper's parameters list min before max, but the native call takes max first. The
    /// arguments are swapped in the call so each value lands in the matching variable.
    /// </summary>
    public static PASSFAIL GetAnalogNodeDataRange(int targetIndex,
        int nodeNum,
        U96 startTime,
        U96 endTime,
        ref float min,
        ref float max,
        ref int numPoints)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_analog_node_data_range(targetIndex, nodeNum,
                startTime.GetMost(), startTime.GetMiddle(), startTime.GetLeast(),
                endTime.GetMost(), endTime.GetMiddle(), endTime.GetLeast(),
                out max, out min, out numPoints);

            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetAnalogNodeDataRange()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// Works like GetAnalogNodeByTime but for a discrete node, with an optional enum name. When
    /// getEnumName is true native is asked for the literal, which is copied out only on a passing
    /// call; otherwise enumName stays empty.
    /// </summary>
    public static PASSFAIL GetVariableStateByTime(int targetIndex,
        U96 findTime,
        GasketNodeRoundTime roundType,
        int nodeNum,
        ref int index,
        ref float value,
        ref U96 timeStamp,
        bool getEnumName,
        out string enumName)
    {
        enumName = "";

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            byte[] _enumNameByteArray = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int _res = get_discrete_node_state_by_time(targetIndex, findTime.GetMost(), findTime.GetMiddle(), findTime.GetLeast(),
                                roundType, nodeNum,
                                out index, out value, out ts.most, out ts.middle, out ts.least,
                                getEnumName ? 1 : 0, _enumNameByteArray);
            timeStamp = ts;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                enumName = SolreTec.ConvertByteArrayToString(_enumNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetDiscreteNodeStateByTime()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// Uses the same index-walking pattern as GetAnalogNodeByIndex, applied to discrete node data.
    /// </summary>
    public static PASSFAIL GetVariableState(int targetIndex,
        GasketNodeNextIndex nextType,
        int nodeNum,
        ref int index,
        ref float value,
        ref U96 timeStamp)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            U96 ts = new U96();
            int _res = get_discrete_node_state_by_index(targetIndex, nextType, nodeNum, index,
                                out index, out value, out ts.most, out ts.middle, out ts.least);
            timeStamp = ts;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetDiscreteNodeStateByIndex()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// Registers a variable for waveform display and returns the node number native assigns to it.
    /// A null name or a null path fails before the lock is taken, with nodeNum left at
    /// INVALID_NODE.
    /// </summary>
    public static PASSFAIL AddWaveformVariable(int targetIndex, string name, 
					string fullName, List<int> symPath, ref int chanNum, 
					bool isScript, bool isStateMachine, bool forceAdd, bool isSkipAdd,
					out int nodeNum, out bool isChanVar)
	{
        nodeNum = (int)NODE_NUM.INVALID_NODE;
        isChanVar = false;

        if (name == null || symPath == null)
        {
            return PASSFAIL.FAIL;
        }

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024 * 2 + 1);
            byte[] _fullName = SolreTec.ConvertStringToByteArray(fullName, 1024 * 2 + 1);
            // The path plus its -1 terminator needs Count + 1 slots, and the array has Count + 5.
            // For a path of [2, 0] the array becomes [2, 0, -1, 0, 0, 0, 0].
            int[] _symPath = new int[symPath.Count + 5]; // add a few just in case
            int index = 0;
            foreach (int pi in symPath)
            {
                _symPath[index++] = pi;
            }
            _symPath[index] = -1; // end-of-list marker

			// Channel numbers at or above GEMN_CHAN become INVALID_ETPU_CHAN_NUM before the call.
			// Because chanNum is ref, the caller sees the clamped value, and native may also write
			// a different channel back.
			if (chanNum >= (int)GasketEtpuMaxNums.GEMN_CHAN)
			{
				chanNum = INVALID_ETPU_CHAN_NUM;
			}

            int _chan_var = 0;
            int _res = add_discrete_node_symbol(targetIndex, _name, _fullName, _symPath, 
                                ref chanNum, out _chan_var, 
                                isScript ? 1 : 0, isStateMachine ? 1 : 0,
                                forceAdd ? 1 : 0, isSkipAdd ? 1 : 0, out nodeNum);
            // isChanVar and nodeNum are native outputs and are set whatever _res says; only rtn
            // tells whether they are meaningful.
            isChanVar = (_chan_var == 0) ? false : true;
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in AddDiscreteNodeSymbol()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// Pairs with AddWaveformVariable and removes the discrete node symbol registered under
    /// nodeNum.
    /// </summary>
    public static PASSFAIL RemoveVariableWaveformSymbol(int targetIndex, int nodeNum)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;

        try
        {
            int _res = remove_discrete_node_symbol(targetIndex, nodeNum);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

        }
        catch
        {
            ScreenMessageHandler("failure in RemoveDiscreteNodeSymbol()",
                            GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }


    /// <summary>
    /// Applies the same argument swap as GetAnalogNodeDataRange: native takes max first, while this
    /// signature lists min first.
    /// </summary>
    public static PASSFAIL GetVariableMinMax(int targetIndex,
        int nodeNum,
        U96 startTime,
        U96 endTime,
        ref float min,
        ref float max,
        ref int numPoints)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_discrete_node_data_range(targetIndex, nodeNum,
                startTime.GetMost(), startTime.GetMiddle(), startTime.GetLeast(),
                endTime.GetMost(), endTime.GetMiddle(), endTime.GetLeast(),
                out max, out min, out numPoints);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetDiscreteNodeDataRange()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// nodeNum is written by native directly. It starts as INVALID_NODE, so a lock timeout returns
    /// that value.
    /// </summary>
    public static PASSFAIL GetNodeNumFromName(int targetIndex, string nodeName, out NODE_NUM nodeNum)
    {
        nodeNum = NODE_NUM.INVALID_NODE;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _nodeName = SolreTec.ConvertStringToByteArray(nodeName, 1024 * 2 + 1);
            int _res = get_node_num_from_name(targetIndex, _nodeName, out nodeNum);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeNumFromName()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// enable stays an int from native rather than a bool; 0 is the value returned on a lock
    /// timeout.
    /// </summary>
    public static PASSFAIL GetNodeLogEnable(int targetIndex, NODE_NUM nodeNum, out int enable)
    {
        enable = 0;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_node_log_enable(targetIndex, nodeNum, out enable);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeLogEnable()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// available is set only when the call passes, and any non-zero native value counts as true.
    /// </summary>
    public static PASSFAIL GetNodeBehaviorAvailable(int targetIndex, NODE_NUM nodeNum, out bool available)
    {
        available = false;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _avail = 0;
            int _res = get_node_behavior_available(targetIndex, nodeNum, out _avail);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

            if (rtn == PASSFAIL.PASS)
            {
                available = (_avail == 0) ? false : true;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeBehaviorAvailable()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    public static PASSFAIL GetNodeGroupInfo(int targetIndex, NODE_NUM nodeNum, out string description)
    {
        description = "";
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            // Built with size 2049: the native declaration asks for at least 2048 bytes for the
            // description, which leaves one byte to spare.
            byte[] _description = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int _res = get_node_group_info(targetIndex, nodeNum, _description);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                description = SolreTec.ConvertByteArrayToString(_description);
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetNodeGroupInfo()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }




    /// <summary>
    /// Converts the parallel lists from GetAllNodeData into holder objects and sorts them by node
    /// number, ascending; for example, nodes 7, 2, 5 come out as 2, 5, 7. The result of
    /// GetAllNodeData is not checked, so a lock timeout simply produces an empty list.
    /// </summary>
    public static List<DigitalNodeDataHolder> GetDigitalNodeData(int targetIndex)
    {
        List<string> nodeNameList;
        List<int> nodeNumIntList;
        List<bool> overrideList;

        GetAllNodeData(targetIndex, out nodeNameList, out nodeNumIntList, out overrideList);
        List<DigitalNodeDataHolder> dnDataList = new List<DigitalNodeDataHolder>();
        for (int i = 0; i < nodeNameList.Count; i++)
        {
            string name = nodeNameList[i];
            NODE_NUM nodeNum = (NODE_NUM)nodeNumIntList[i];
            bool isOverride = overrideList[i];
            dnDataList.Add(new DigitalNodeDataHolder(name, nodeNum, isOverride));
        }

        // The comparer returns the difference of the two numbers, which is negative when n1 sorts
        // first and zero for equal numbers. List.Sort is not stable, so entries with the same node
        // number may come out in any order.
        dnDataList.Sort(delegate(DigitalNodeDataHolder n1, DigitalNodeDataHolder n2)
        {
            int node_num_1 = (int)n1.NodeNum;
            int node_num_2 = (int)n2.NodeNum;
            return node_num_1 - node_num_2;
        });

        return dnDataList;
    }

    
    /// <summary>
    /// Walks the native node list: get_first_node_data returns the first entry, and each
    /// get_next_node_data call is keyed by the previous entry's name. The walk ends at the first
    /// non-pass result. Once the lock is held the method returns PASS in every case, so an empty
    /// list is the only sign that nothing was read. The three lists stay index-aligned: entry i of
    /// each list belongs to the same node.
    /// </summary>
    public static PASSFAIL GetAllNodeData(int targetIndex,
        out List<string> nodeNameList,
        out List<int> nodeNumList,
        out List<bool> overrideList)
    {
        nodeNameList = new List<string>();
        nodeNumList = new List<int>();
        overrideList = new List<bool>();

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        try
        {
            // A single 2049-byte name buffer is reused for every entry in the walk.
            byte[] _name = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            int node_num = -1;
            int is_override_int = 0;

            int _res = get_first_node_data(targetIndex,
                _name,
                out node_num,
                out is_override_int
                );

            // The loop condition is the only exit. The loop runs while native keeps passing, and
            // each pass appends one entry to all three lists before asking for the next.
            while (_res == (int)GasketPassFail.GPF_PASS)
            {
                string name = SolreTec.ConvertByteArrayToString(_name);
                bool is_override = (is_override_int == 0) ? false : true;
                nodeNameList.Add(name);
                nodeNumList.Add(node_num);
                overrideList.Add(is_override);

                // The previous name is copied into its own buffer, built with size 256, because
                // _name is about to be reused as the output of the next call.
                byte[] _prevNode = SolreTec.ConvertStringToByteArray(name, 256);

                // Zeroes the first name.Length bytes of the reused buffer, so the next name is
                // written over zeros rather than over the previous name's bytes.
                for (int j = 0; j < name.Length; j++)
                {
                    _name[j] = (byte)0;
                }

                // get next..........................
                _res = get_next_node_data(targetIndex,
                    _prevNode,
                    _name,
                    out node_num,
                    out is_override_int
                    );
            } // end while (_res == (int)GasketPassFail.GPF_PASS)

        }
        catch
        {
            ScreenMessageHandler("failure in GetAllNodeData()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// Packs the six parallel lists from GetAllAnalogNodes into holders, keeping native's order
    /// with no sorting. The units are already ANALOG_UNIT values, and the node numbers are cast to
    /// ANALOG_NODE_NUM here.
    /// </summary>
    public static List<AnalogNodeDataHolder> GetAnalogSignalData(int targetIndex)
    {
        List<AnalogNodeDataHolder> analogData = new List<AnalogNodeDataHolder>();
        List<string> nodeNameList;
        List<int> nodeNumList;
        List<ANALOG_UNIT> unitList;
        List<float> minValueList, maxValueList;
        List<bool> overrideList;
        GetAllAnalogNodes(targetIndex, out nodeNameList, out unitList, out minValueList, out maxValueList,
            out nodeNumList, out overrideList);
        for (int i = 0; i < nodeNameList.Count; i++)
        {
            ANALOG_NODE_NUM analogNodeNum = (ANALOG_NODE_NUM)nodeNumList[i];
            analogData.Add(new AnalogNodeDataHolder(nodeNameList[i], analogNodeNum,
                unitList[i], minValueList[i], maxValueList[i], overrideList[i]));
        } // end for (int i = 0; i < nodeNameList.Count; i++)
        return analogData;
    }

    /// <summary>
    /// Reads analog nodes by index starting at 0 and stops at the first index for which native does
    /// not pass. As in GetAllNodeData, PASS is returned for any walk once the lock is held,
    /// including one that read nothing.
    /// </summary>
    public static PASSFAIL GetAllAnalogNodes(int targetIndex,
        out List<string> nodeNameList,	// various node names that have an associated DN node number
        out List<ANALOG_UNIT> unitList,	// the AU_*** units enum for each analog node
        out List<float> minValueList,	// the min value of the AN node ever seen
        out List<float> maxValueList,	// the max value of the AN node ever seen
        out List<int> nodeNumList,	// the numeric value of the ANxx node, e.g. '38', 'AN38' not even seen
        out List<bool> overrideList)	// if false, node name, else numeric name given e.g. if ANxx node, index 
    {
        nodeNameList = new List<string>();
        unitList = new List<ANALOG_UNIT>();
        minValueList = new List<float>();
        maxValueList = new List<float>();
        nodeNumList = new List<int>();
        overrideList = new List<bool>();

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        try
        {
            int anIndex = 0;
            // The name buffer here is built with size 1025, about half the size most single-name
            // wrappers in this class use.
            byte[] _name = SolreTec.ConvertStringToByteArray("", 1024 * 1 + 1);
            int unit_num = 0;
            float min_value = 0.0f;
            float max_value = 0.0f;
            int node_num = (int)NODE_NUM.INVALID_NODE;
            int is_override_int = 0;
            int _res = get_analog_node_data_by_index(targetIndex, anIndex, _name,
                                                                        out unit_num, out min_value, out max_value,
                                                                        out node_num, out is_override_int);
            while (_res == (int)GasketPassFail.GPF_PASS)
            {
                // The index is incremented before the current entry is stored, but the stored
                // values are still the ones native returned for the previous index. For example,
                // the first call reads index 0, the loop moves to 1, stores node 0's data, and
                // then asks for index 1.
                anIndex++;
                string name = SolreTec.ConvertByteArrayToString(_name);
                nodeNameList.Add(name);
                ANALOG_UNIT unit = (ANALOG_UNIT)unit_num;
                unitList.Add(unit);
                minValueList.Add(min_value);
                maxValueList.Add(max_value);
                nodeNumList.Add(node_num);
                bool isIsOverride = (is_override_int == 0) ? false : true;
                overrideList.Add(isIsOverride);

                for (int j = 0; j < name.Length; j++)
                {
                    _name[j] = (byte)0;
                }

                _res = get_analog_node_data_by_index(targetIndex, anIndex, _name,
                                                                        out unit_num, out min_value, out max_value,
                                                                        out node_num, out is_override_int);
            } // end while (_res == (int)GasketPassFail.GPF_PASS)

        }
        catch
        {
            ScreenMessageHandler("failure in GetAllAnalogNodes()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return PASSFAIL.PASS;
    } // end function GetAllAnalogNodes

    /// <summary>
    /// minValue and maxValue default to 0 and 1 and take native's values directly once the call
    /// runs. The unit and the override flag are set only on a passing call, so a failure leaves
    /// unit at AU_INVALID.
    /// </summary>
    public static PASSFAIL GetAnalogNodeByName(int targetIndex,
        string nodeName,
        out ANALOG_UNIT unit,
        out float minValue,
        out float maxValue,
        out int nodeNum,
        out bool isOverrideName)
    {
        unit = ANALOG_UNIT.AU_INVALID;
        minValue = 0.0f;
        maxValue = 1.0f;
        nodeNum = (int)NODE_NUM.INVALID_NODE;
        isOverrideName = false;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _nodeName = SolreTec.ConvertStringToByteArray(nodeName, 256);
            int unit_num = 0;
            int is_override_int = 0;
            int _res = get_analog_node_data_by_name(targetIndex,
                _nodeName,
                out unit_num,
                out minValue,
                out maxValue,
                out nodeNum,
                out is_override_int
                );
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                isOverrideName = (is_override_int == 0) ? false : true;
                unit = (ANALOG_UNIT)unit_num;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetAnalogNodeByName()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end function GetAnalogNodeByName

    /// <summary>
    /// Combines two native queries per node: the full discrete node walk first, then one
    /// extended-data call per node for its symbol path. Each query takes the lock on its own, so
    /// another thread's native calls can run in between. If the walk cannot take the lock, an empty
    /// list is returned. The channel hint and script flag from the extended data are discarded; the
    /// holder gets those values from the walk.
    /// </summary>
    public static List<VariableDataHolder> GetVariables(int targetIndex)
    {
        List<VariableDataHolder> variableDataList = new List<VariableDataHolder>();
        List<string> nodeNameList = new List<string>();
        List<int> nodeNumList = new List<int>();
        List<DISCRETE_NODE_DATA_TYPES> dataTypeList = new List<DISCRETE_NODE_DATA_TYPES>();
        List<float> minValueList = new List<float>();
        List<float> maxValueList = new List<float>();
        List<bool> availableList = new List<bool>();
        List<int> chanHintList = new List<int>();
        List<bool> isScriptList = new List<bool>();
        List<bool> isSMNodeList = new List<bool>();
        List<string> symbolBaseNameList = new List<string>();
        if (GetAllDiscreteNodes(targetIndex,
            out nodeNameList,
            out nodeNumList,
            out dataTypeList,
            out minValueList,
            out maxValueList,
            out availableList,
            out chanHintList,
            out isScriptList,
            out isSMNodeList,
            out symbolBaseNameList) == PASSFAIL.PASS)
        {
            for (int i = 0; i < nodeNameList.Count; i++)
            {
                int nodeNum = nodeNumList[i];
                string symbolBaseName;
                List<int> symbolPath;
                int symbolChanNum;
                bool isScript;
                bool isSymbolPathValid = false;
                // A failing extended-data call does not drop the node. The node is still added,
                // with symbolPath null and isSymbolPathValid false.
                if (GetVariableNodeExtendedData(targetIndex, nodeNum, out symbolBaseName, 
                    out symbolPath, out symbolChanNum, out isScript) == PASSFAIL.PASS)
                {
                    isSymbolPathValid = true;
                }
                VariableDataHolder vdh = new VariableDataHolder(nodeNameList[i], nodeNumList[i],
                                                    dataTypeList[i], minValueList[i], maxValueList[i],
                                                    availableList[i], chanHintList[i], isScriptList[i], 
                                                    isSMNodeList[i], symbolBaseNameList[i],
                                                    symbolPath, isSymbolPathValid
                                                    );
                variableDataList.Add(vdh);
            }
        }
        return variableDataList;
    }

    /// <summary>
    /// Uses the same index walk as GetAllAnalogNodes, filling ten parallel lists per discrete node,
    /// with the same rule that PASS is returned whenever the lock was taken.
    /// </summary>
    public static PASSFAIL GetAllDiscreteNodes(int targetIndex,
        out List<string> nodeNameList,
        out List<int> nodeNumList,
        out List<DISCRETE_NODE_DATA_TYPES> dataTypeList,
        out List<float> minValueList,
        out List<float> maxValueList,
        out List<bool> availableList,
        out List<int> chanHintList,
        out List<bool> isScriptList,
        out List<bool> isSMNodeList,
        out List<string> symbolBaseNameList)

    {
        nodeNameList = new List<string>();
        nodeNumList = new List<int>();
        dataTypeList = new List<DISCRETE_NODE_DATA_TYPES>();
        minValueList = new List<float>();
        maxValueList = new List<float>();
        availableList = new List<bool>();
        chanHintList = new List<int>();
        isScriptList = new List<bool>();
        isSMNodeList = new List<bool>();
        symbolBaseNameList = new List<string>();

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        try
        {
            int dnIndex = 0;
            byte[] _name = SolreTec.ConvertStringToByteArray("", 1024 * 1 + 1);
            byte[] _symbol_base_name = SolreTec.ConvertStringToByteArray("", 1024 * 1 + 1);
            int node_num = (int)NODE_NUM.INVALID_NODE;
            DISCRETE_NODE_DATA_TYPES data_type = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
            float max_value = 0.0f;
            float min_value = 0.0f;
            int available_int = 0;
            // Starts at -1 and is then overwritten by each native call.
            int chanHint = -1;
            int is_script = 0;
            int is_sm_node = 0;
            int _res = get_discrete_node_by_index(targetIndex,
                dnIndex, _name, _symbol_base_name, out node_num, out data_type,
                out max_value, out min_value, out available_int,
                out chanHint, out is_script, out is_sm_node
                );

            while (_res == (int)GasketPassFail.GPF_PASS)
            {
                dnIndex++;

                string name = SolreTec.ConvertByteArrayToString(_name);
                nodeNameList.Add(name);

                string symbol_base_name = SolreTec.ConvertByteArrayToString(_symbol_base_name);
                symbolBaseNameList.Add(symbol_base_name);
                
                nodeNumList.Add(node_num);
                dataTypeList.Add(data_type);
                minValueList.Add(min_value);
                maxValueList.Add(max_value);
                availableList.Add(available_int == 0 ? false : true);
                chanHintList.Add(chanHint);
                isScriptList.Add(is_script == 0 ? false : true);
                isSMNodeList.Add(is_sm_node == 0 ? false : true);

                for (int j = 0; j < name.Length; j++)
                {
                    _name[j] = (byte)0;
                }

                _res = get_discrete_node_by_index(targetIndex,
                    dnIndex, _name, _symbol_base_name, out node_num, out data_type,
                    out max_value, out min_value, out available_int,
                    out chanHint, out is_script, out is_sm_node
                    );
            } // end while (_res == (int)GasketPassFail.GPF_PASS)

        }
        catch
        {
            ScreenMessageHandler("failure in GetAllDiscreteNodes()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// available and isScript are converted from native's ints whether or not the call passed,
    /// while the other outputs are written by native directly. eTpuChanNum is forwarded exactly as
    /// given.
    /// </summary>
    public static PASSFAIL GetDiscreteNodeByName(int targetIndex,
        string nodeName,
		int eTpuChanNum,
    	out int nodeNum,	// the numeric value of the DNxxx node, e.g. '38', 'DN38' not even seen
        out DISCRETE_NODE_DATA_TYPES dataType,	// the data type of this discrete node
        out float minValue,	// minimum value of this node ever seen
        out float maxValue,	// maximum value of this node ever seen
        out bool available,	// false for not available for data for 'name' given
        out bool isScript)  // false for normal signal, else script variable (e.g. 'global_g_dbg5')
    {
        minValue = 0.0f;
        maxValue = 1.0f;
        nodeNum = (int)NODE_NUM.INVALID_NODE;
        dataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
        available = false;
        isScript = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _isAvailable = 0;
            int _isScript = 0;
            // The name buffer is built with a size argument of 256, as in GetAnalogNodeByName.
            byte[] _nodeName = SolreTec.ConvertStringToByteArray(nodeName, 256);

            int _res = get_discrete_node_by_name(targetIndex, _nodeName, eTpuChanNum, out nodeNum, 
                out dataType, out minValue, out maxValue, out _isAvailable, out _isScript);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            available = (_isAvailable == 0) ? false : true;
            isScript = (_isScript == 0) ? false : true;
        }
        catch
        {
            ScreenMessageHandler("failure in GetDiscreteNodeByName()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end function GetDiscreteNodeByName

    /// <summary>
    /// Fetches the base name, symbol path, channel hint and script flag of one discrete node.
    /// baseName and symPath stay null unless the call passes, while chanHint comes straight from
    /// native.
    /// </summary>
    public static PASSFAIL GetVariableNodeExtendedData(int targetIndex,
                                                        int nodeNum,
                                                        out string baseName,
                                                        out List<int> symPath,
                                                        out int chanHint,
                                                        out bool isScript)
    {
        baseName = null;
        symPath = null;
        chanHint = -1;
        isScript = false;

        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            byte[] _baseName = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
            // Native receives 64 ints for the path and no length, and the reader below stops at
            // the first -1.
            int[] _symPath = new int[64];
            int _isScript = 0;
            int _res = get_discrete_node_extended_data(targetIndex,
                                                        nodeNum,
                                                        _baseName,
                                                        _symPath,
                                                        out chanHint,
                                                        out _isScript);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                baseName = SolreTec.ConvertByteArrayToString(_baseName);
                symPath = new List<int>();
                int index = 0;
                // Copies entries up to the -1 terminator and then appends the -1 itself, so the
                // list keeps the terminator. A native path of 3, 1, -1 becomes [3, 1, -1].
                while (_symPath[index] != -1)
                {
                    symPath.Add(_symPath[index++]);
                }
                symPath.Add(-1);
                isScript = (_isScript == 0) ? false : true;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetDiscreteNodeExtendedData()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end function GetVariableNodeExtendedData


    /// <summary>
    /// isEnable becomes 1 or 0, and the whole group is switched in a single native call.
    /// </summary>
    public static PASSFAIL EnableDisableLogGroup(int targetIndex, NODE_GROUP group, bool isEnable)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = enable_disable_log_group(targetIndex, group, isEnable ? 1 : 0);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;

        }
        catch
        {
            ScreenMessageHandler("failure in EnableDisableLogGroup()",
                            GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    }

    /// <summary>
    /// mask starts at 0, which is the value returned on a lock timeout; otherwise native writes it
    /// directly.
    /// </summary>
    public static PASSFAIL GetThreadGroupMask(int targetIndex, THREAD_GROUP tg, out uint mask)
    {
        mask = 0;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_thread_group_mask(targetIndex, tg, out mask);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetThreadGroupMask()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;

    } // end function GetThreadGroupMask()

    /// <summary>
    /// Writes the whole mask in one call with no read-modify-write, so a caller that wants to
    /// change only some bits has to read the mask with GetThreadGroupMask first.
    /// </summary>
    public static PASSFAIL SetThreadGroupMask(int targetIndex, THREAD_GROUP tg, uint mask)
    {
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;

        try
        {
            int _res = set_thread_group_mask(targetIndex, tg, mask);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in SetThreadGroupMask()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }

        UnLock();
        return rtn;
    } // end function SetThreadGroupMask()

	/// <summary>
	/// Reads or writes one symbol by name, with readWrite choosing the direction, and also collects
	/// the literal names and values when the symbol has an enum type. name, val and type are copied
	/// back after the first native call whatever it returned. The enum lists start empty and stay
	/// empty for symbols without an enum type.
	/// </summary>
	public static PASSFAIL GetSetSymbolByName(int targetIndex, 
        ref string name, // Input for get requests, return for set requests. 
        ref string val, // Input for set requests, return for get requests. 
        ref string type, // Input for get/set requests. This will be returned for set requests if name is unknown and auto create is enabled. 
        int chanHint,
        ref int isChanVar,
        ref int canExpand,
		out List<string> enumLit,
		out List<int> enumLitVal,
		GasketSymbolDisplayType format,
        List<int> symPath,
		GasketSymbolGetSet readWrite,
		GasketSymbolTypeHint typeHint,
		int option)
	{
		enumLit = new List<string>();
		enumLitVal = new List<int>();
		
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			byte[] _val = SolreTec.ConvertStringToByteArray(val, 1024*2 + 1);
			byte[] _type = SolreTec.ConvertStringToByteArray(type, 1024*2 + 1);
            // Uses the same path copy as AddWaveformVariable: Count + 5 slots, with -1 after the
            // last entry. A null symPath throws here inside the try block, and the call returns
            // FAIL.
            int[] _symPath = new int[symPath.Count + 5];
            int i = 0;
            foreach (int index in symPath)
            {
                _symPath[i++] = index;
            }
            _symPath[i] = -1; // end-of-list marker
			
			// chanHint is a value parameter here, so the clamp to INVALID_ETPU_CHAN_NUM affects
			// only this call. In AddWaveformVariable, by contrast, the caller sees the clamped
			// value.
			if (chanHint >= (int)GasketEtpuMaxNums.GEMN_CHAN)
			{
				chanHint = INVALID_ETPU_CHAN_NUM;
			}

			uint _enumTypeRef = 0;
			// isChanVar and canExpand are passed straight through as native outputs and can change
			// even if the call fails.
			int _res = get_set_symbol_by_name(targetIndex, _name, _val, _type, chanHint, 
                                                                out isChanVar, out canExpand, 
                                                                out _enumTypeRef, format, 
                                                                _symPath,
																readWrite, typeHint, option);
			name = SolreTec.ConvertByteArrayToString(_name);
			val = SolreTec.ConvertByteArrayToString(_val);
			type = SolreTec.ConvertByteArrayToString(_type);
			
			// A zero enum reference means the symbol has no enum type, and no literal handle is
			// opened.
			if (_enumTypeRef != 0)
			{ // check enum
				int lit_cnt = 0;
				uint handle = 0;
				// lit_cnt is the number of literals to read, and handle identifies this enum in
				// the next two calls.
				_res = get_enum_literal_handle(_enumTypeRef, out lit_cnt, out handle);
				rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		
				if (rtn == PASSFAIL.PASS)
				{ // get each enum value
					string enumstr = "";
					// The same buffer is reused for every literal and is not cleared between
					// reads.
					byte[] litBytes = SolreTec.ConvertStringToByteArray(enumstr, 1024*2 + 1);;

					int litVal = 0;		
					// Stops at the first literal that fails. The handle is then released here, and
					// the failed read stays the result.
					for (int k = 0; k < lit_cnt && rtn == PASSFAIL.PASS; k++)
					{
						_res = get_enum_literal_by_index(handle, k, litBytes, out litVal);
						rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
						
						// The literal is appended even when its read failed, so after a failure
						// both lists end with that entry.
						enumstr = SolreTec.ConvertByteArrayToString(litBytes);
						enumLit.Add(enumstr);
						enumLitVal.Add(litVal);
					}
					if (rtn != PASSFAIL.PASS)
					{
						release_enum_literal_handle(handle);
					}
				} // end if (rtn == PASSFAIL.PASS)

				// On success the handle is released here, and the release result decides rtn; on
				// the failure path the handle was already released above.
				if (rtn == PASSFAIL.PASS)
				{ // release handle
					_res = release_enum_literal_handle(handle);
					rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
				}
			} // end if (_enumTypeRef != 0)
			
			// rtn is recomputed from the last native result. That is the symbol call itself when
			// no enum was involved, and otherwise the last enum call made. For example, an enum
			// with three literals, all read and released successfully, ends with the release's
			// GPF_PASS.
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetSetSymbolByName()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} /* end function PASSFAIL GetSetSymbolByName() */

	/// <summary>
	/// Follows the same flow as GetSetSymbolByName, including the path copy, channel clamp and enum
	/// literal collection, but the symbol is chosen by target address instead of by name.
	/// </summary>
	public static PASSFAIL GetSetSymbolByAddress(int targetIndex, 
        uint address, // Target's address of the symbol we want 
        ref string name, // Input for get requests, return for set requests. 
        ref string val, // Input for set requests, return for get requests. 
        ref string type, // Input for get/set requests. This will be returned for set requests if name is unknown and auto create is enabled. 
        int chanHint,
        ref int isChanVar,
        ref int canExpand,
		out List<string> enumLit,
		out List<int> enumLitVal,
		GasketSymbolDisplayType format,
        List<int> symPath,
		GasketSymbolGetSet readWrite,
		GasketSymbolTypeHint typeHint,
		int option)
	{
		enumLit = new List<string>();
		enumLitVal = new List<int>();
		
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			byte[] _val = SolreTec.ConvertStringToByteArray(val, 1024*2 + 1);
			byte[] _type = SolreTec.ConvertStringToByteArray(type, 1024*2 + 1);
            int[] _symPath = new int[symPath.Count + 5];
            int i = 0;
            foreach (int index in symPath)
            {
                _symPath[i++] = index;
            }
            _symPath[i] = -1; // end-of-list marker

		    if (chanHint >= (int)GasketEtpuMaxNums.GEMN_CHAN)
			{
				chanHint = INVALID_ETPU_CHAN_NUM;
			}

			uint _enumTypeRef = 0;
			int _res = get_set_symbol_by_address(targetIndex, address, 
                                                    _name, _val, _type, 
                                                    chanHint, 
                                                    out isChanVar, out canExpand, 
                                                    out _enumTypeRef, format,
																_symPath,
																readWrite, typeHint, option);
			name = SolreTec.ConvertByteArrayToString(_name);
			val = SolreTec.ConvertByteArrayToString(_val);
			type = SolreTec.ConvertByteArrayToString(_type);
			
			if (_enumTypeRef != 0)
			{ // check enum
				int lit_cnt = 0;
				uint handle = 0;
				_res = get_enum_literal_handle(_enumTypeRef, out lit_cnt, out handle);
				rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		
				if (rtn == PASSFAIL.PASS)
				{ // get each enum value
					string enumstr = "";
					byte[] litBytes = SolreTec.ConvertStringToByteArray(enumstr, 1024*2 + 1);;

					int litVal = 0;		
					for (int k = 0; k < lit_cnt && rtn == PASSFAIL.PASS; k++)
					{
						_res = get_enum_literal_by_index(handle, k, litBytes, out litVal);
						rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
						
						enumstr = SolreTec.ConvertByteArrayToString(litBytes);
						enumLit.Add(enumstr);
						enumLitVal.Add(litVal);
					}
					if (rtn != PASSFAIL.PASS)
					{
						release_enum_literal_handle(handle);
					}
				} // end if (rtn == PASSFAIL.PASS)

				if (rtn == PASSFAIL.PASS)
				{ // release handle
					_res = release_enum_literal_handle(handle);
					rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
				}
			} // end if (_enumTypeRef != 0)
			
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetSetSymbolByAddress()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} /* end function PASSFAIL GetSetSymbolByAddress() */	

    /// <summary>
    /// A script-symbol variant with no channel hint, path or enum handling. fileName is passed by
    /// ref but is only read, while name, val and type are copied back whether or not the call
    /// passed.
    /// </summary>
    public static PASSFAIL GetSetScriptSymbolByName(int targetIndex, 
        ref string fileName, // Source file name (scope focus; not required when full name of symbol isn't know), case in-sensitive. 
        ref string name, // Input for get requests, return for set requests. 
        ref string val, // Input for set requests, return for get requests. 
        ref string type, // Input for get/set requests, return for get requests. 
        GasketSymbolDisplayType format,
		GasketSymbolGetSet readWrite)
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _fileName = SolreTec.ConvertStringToByteArray(fileName, 1024*2 + 1);
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			byte[] _val = SolreTec.ConvertStringToByteArray(val, 1024*2 + 1);
			byte[] _type = SolreTec.ConvertStringToByteArray(type, 1024*2 + 1);
			int _res = get_set_script_symbol_by_name(targetIndex, _fileName, _name, _val, _type, 
                                                        format, readWrite);
			name = SolreTec.ConvertByteArrayToString(_name);
			val = SolreTec.ConvertByteArrayToString(_val);
			type = SolreTec.ConvertByteArrayToString(_type);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetSetScriptSymbolByName()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} /* end function PASSFAIL GetSetScriptSymbolByName() */

	public static PASSFAIL GetSymbolByIndex(int targetIndex, 
        ref string name, // Input for get requests, return for set requests. 
         ref int symRef, // Input for get requests, return for set requests. 
        ref int canExpand, // nonzero for structure, array, and union symbol types; zero otherwise. 
        int index, 
        GasketSymbolTypeHint typeHint, 
        int option) // filter symbols based on symbol options. 0 for normal set of symbols. 
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        UnLock();
        return PASSFAIL.PASS;
    } // end function PASSFAIL GetSymbolByIndex()

	/// <summary>
	/// First step of the local-variable protocol. The returned handle must later go to
	/// ReleaseLocalVariableHandle, and GetLocalVariableByIndex accepts indices 0 to symCnt - 1.
	/// symCnt and handle are ref here, but native only writes them.
	/// </summary>
	public static PASSFAIL GetLocalVariableHandle(int targetIndex,
		int chanNum, // eTPU timer engine channel number to look at, with 0 indicating channel zero and -1 for global symbols. 
		ref int symCnt, // Return the total number of symbols in this function's locals 
		ref uint handle) // This variable needed to read symbols out of this function's locals 
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int _res = get_local_variable_handle(targetIndex, chanNum, out symCnt, out handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetLocalVariableHandle()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL GetLocalVariableHandle()

	/// <summary>
	/// name, isChanVar and canExpand are filled whatever the call returned, so callers must check
	/// the result before using them.
	/// </summary>
	public static PASSFAIL GetLocalVariableByIndex(int targetIndex,
		uint handle, // This variable was returned from get_local_variable_handle(). 
		int index, // Symbol index to access, good from 0 to number of symbols in the function. 
		out string name, // Return the variable name at this index. 
		out bool isChanVar, // Is the variable channel hint specific or not? 
		out bool canExpand) // nonzero for structure, array, and union symbol types; zero otherwise. 
	{
		name = "";
		isChanVar = false;
		canExpand = false;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			int _isChanVar = 0;
			int _canExpand = 0;
			int _res = get_local_variable_by_index(targetIndex, handle, index, _name, out _isChanVar, out _canExpand);
			name = SolreTec.ConvertByteArrayToString(_name);
			isChanVar = (_isChanVar == 0) ? false : true;
			canExpand = (_canExpand == 0) ? false : true;
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetLocalVariableByIndex()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL GetLocalVariableByIndex()

	/// <summary>
	/// Closes a handle obtained from GetLocalVariableHandle, ending that walk.
	/// </summary>
	public static PASSFAIL ReleaseLocalVariableHandle(int targetIndex,
		uint handle) // This variable was returned from get_local_variable_handle(). 
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int _res = release_local_variable_handle(targetIndex, handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in ReleaseLocalVariableHandle()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL ReleaseLocalVariableHandle()

	/// <summary>
	/// Runs the whole global-variable protocol under one lock: open a handle, read each index, drop
	/// duplicate names, then release. symNames is null if the lock, the handle request or the code
	/// before the list is created fails; otherwise it holds the unique names in first-seen order.
	/// </summary>
	public static PASSFAIL GetGlobalSymbolNames(int targetIndex,
        GasketMc33816VarStorageClass gmsvc, // Specifies which mode (or -1 for all modes). 
        bool includeRegVars, // Include (true) or exclude (false) global register vars, such as 'OR0.TCR1P'; this prevents allowing setting them, beyond just reading them. 
		out List<string> symNames) //  List of symbol names. 
	{
		symNames = null;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int symCnt = 0;
			uint handle = 0;
			// gmsvc is cast to int, and per the parameter note -1 asks for all modes.
			// includeRegVars becomes 1 or 0.
			int _res = get_global_variable_handle(targetIndex, (int)gmsvc, includeRegVars ? 1 : 0, out symCnt, out handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                int index;
                int canExpand;
                byte[] _name;
                string name = "";
                symNames = new List<string>();
                // Stops at the first failed read. The handle is then released here, and the failed
                // read stays the result.
                for (index = 0; index < symCnt && rtn == PASSFAIL.PASS; index++)
                {
                    canExpand = 0;
                    // A new buffer is built for each index, so the previous name cannot remain in
                    // it.
                    _name = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
                    _res = get_global_variable_by_index(targetIndex, handle, index, _name, out canExpand);
                    rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
                    name = SolreTec.ConvertByteArrayToString(_name);
                    // let us have unique names
                    if (!symNames.Exists(delegate(string chk) { return chk == name; }))
                    {
                        symNames.Add(name);
                    }
                } // for (index = 0; index < symCnt && rtn == PASSFAIL.PASS; index++)
                if (rtn != PASSFAIL.PASS)
                {
                    release_global_variable_handle(targetIndex, handle);
                }
            } // end if (rtn == PASSFAIL.PASS)

            if (rtn == PASSFAIL.PASS)
            { // done walking the globals
                _res = release_global_variable_handle(targetIndex, handle);
                rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            }
		}
        catch
        {
            ScreenMessageHandler("failure in GetGlobalSymbolNames()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL GetGlobalSymbolNames()

	/// <summary>
	/// isUnion is inverted for native, whose flag is non-zero for a struct: true sends 0 and false
	/// sends 1. The returned typeId is the id that AddStructUnionMember and symbol calls expect as
	/// their type id.
	/// </summary>
	public static PASSFAIL AddStructUnionType(int targetIndex, 
                                        string fileName, // The file name of the source file that this occurred in. 
                                        string typeName, 
                                        bool isUnion,
                                        uint byteSize,
                                        out uint typeId)
	{
		typeId = 0;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _fileName = SolreTec.ConvertStringToByteArray("", 1024*2 + 1);
			byte[] _typeName = SolreTec.ConvertStringToByteArray(typeName, 1024*2 + 1);
			int _res = add_struct_union_type(targetIndex, _fileName, _typeName, isUnion ? 0 : 1, byteSize, out typeId);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in AddStructUnionType()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL AddStructUnionType()

	/// <summary>
	/// suTypeId must come from AddStructUnionType, and mSize is read as a bit count only when
	/// isBitfield is true. isBitfield goes to native as 1 or 0.
	/// </summary>
	public static PASSFAIL AddStructUnionMember(int targetIndex, 
		uint suTypeId, // The type Identifier as returned from add_struct_union_type. 
		string memberName,
		bool isBitfield,
		GasketSymbolType gst, // Symbol type of this member. 
		uint mTypeId, // The type Identifier as returned from add_struct_union_type, add_enumeration_type or if new_type is not GST_structure, GST_union, or GST_enumeration, then -1). 
		uint mOffset,
		uint mSize) // size of bitfields in bits, else ignored if not a bit field
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _memberName = SolreTec.ConvertStringToByteArray(memberName, 1024*2 + 1);
			int _res = add_struct_union_member(targetIndex, suTypeId, _memberName, isBitfield ? 1 : 0, gst, mTypeId, mOffset, mSize);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in AddStructUnionMember()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;		
	} // end function PASSFAIL AddStructUnionMember()

	/// <summary>
	/// The typeId returned here is the eTypeId that AddEnumerationLiteral expects; byteSize is
	/// passed on unchanged.
	/// </summary>
	public static PASSFAIL AddEnumerationType(int targetIndex, 
                                        string fileName, // The file name of the source file that this occurred in. 
                                        string typeName, 
                                        uint byteSize,
                                        out uint typeId)
	{
		typeId = 0;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _fileName = SolreTec.ConvertStringToByteArray("", 1024*2 + 1);
			byte[] _typeName = SolreTec.ConvertStringToByteArray(typeName, 1024*2 + 1);
			int _res = add_enumeration_type(targetIndex, _fileName, _typeName, byteSize, out typeId);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in AddEnumerationType()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // function PASSFAIL AddEnumerationType()

	/// <summary>
	/// Adds one name/value pair to the enumeration eTypeId, so it is called once per literal. The
	/// name is placed in a 2049-byte buffer.
	/// </summary>
	public static PASSFAIL AddEnumerationLiteral(int targetIndex, 
		uint eTypeId, // The enumeration type Identifier as returned from add_enumeration_type. 
		string literalName,
		int value)
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _literalName = SolreTec.ConvertStringToByteArray(literalName, 1024 * 2 + 1);
			int _res = add_enumeration_literal(targetIndex, eTypeId, _literalName, value);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in AddEnumerationLiteral()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn; // function PASSFAIL AddEnumerationLiteral()
	}

	/// <summary>
	/// Registers a global symbol with storage class GSSC_None and address mode GSAM_SPI, passing
	/// address as native's addr_or_val along with an empty file name. typeId is sent as given; per
	/// the native note, -1 is expected for types that are not a struct, union or enumeration.
	/// </summary>
	public static PASSFAIL AddMc33816RegisterGlobalVar(int targetIndex,
		string name,
		uint address,
		GasketSymbolType gst,
		uint typeId)
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _fileName = SolreTec.ConvertStringToByteArray("", 1024*2 + 1);
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			int _res = add_global_symbol(targetIndex, _fileName, _name, 
                                    GasketSymbolStorageClass.GSSC_None,
                                    gst,
                                    GasketSymbolAddressMode.GSAM_SPI,
                                    typeId, address);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in AddMc33816RegisterGlobalVar()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;		
	} //  function PASSFAIL AddMc33816RegisterGlobalVar()

	/// <summary>
	/// Opens a script-variable handle for a manual walk with GetScriptVariableByIndex and
	/// ReleaseScriptVariableHandle. Each of those calls takes the lock separately, whereas
	/// GetScriptVariableNames does the same walk under one lock.
	/// </summary>
	public static PASSFAIL GetScriptVariableHandle(int targetIndex,
		bool getAllDefs, // Bool: (non-zero/true) for all source and header script defined variables, if target known at this point, or (zero/false) only for top level source. 
		ref int symCnt, // Returned, total number of global symbols in source/all files. 
		ref uint handle) // This variable needed to read symbols out of global source/all files 
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int _res = get_script_variable_handle(targetIndex, getAllDefs ? 1 : 0, out symCnt, out handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in GetScriptVariableHandle()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn; // function PASSFAIL GetScriptVariableHandle()
	}

	/// <summary>
	/// name, type and canExpand are filled whatever the call returned, so the result must be
	/// checked before they are used.
	/// </summary>
	public static PASSFAIL GetScriptVariableByIndex(int targetIndex,
		uint handle, // This variable was returned from get_script_variable_handle(). 
		int index, // Which symbol requested, values from 0 to number of symbols in global source file/all files. 
		out string name, // Return the variable name at this index. 
		out GasketSymbolType type, // Return what type, e.g. structure, array, floating point, integer, char, etc. 
		out bool canExpand) // Return true for structure, array, and union symbol types; false otherwise. 
	{
		name = "";
		type = GasketSymbolType.GST_unknown;
		canExpand = false;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _name = SolreTec.ConvertStringToByteArray(name, 1024*2 + 1);
			int _canExpand = 0;
			int _res = get_script_variable_by_index(targetIndex, handle, index, _name, out type, out _canExpand);
			name = SolreTec.ConvertByteArrayToString(_name);
			canExpand = (_canExpand == 0) ? false : true;
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in GetScriptVariableByIndex()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn; // function PASSFAIL GetScriptVariableByIndex()
	}

	/// <summary>
	/// Closes a handle obtained from GetScriptVariableHandle, ending a manual walk.
	/// </summary>
	public static PASSFAIL ReleaseScriptVariableHandle(int targetIndex,
		uint handle) // This variable was returned from get_script_variable_handle(). 
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int _res = release_script_variable_handle(targetIndex, handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in ReleaseScriptVariableHandle()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // function PASSFAIL ReleaseScriptVariableHandle()

	/// <summary>
	/// Same pattern as GetGlobalSymbolNames for script variables. Names are unique in first-seen
	/// order, and the handle is released even when a read fails.
	/// </summary>
	public static PASSFAIL GetScriptVariableNames(int targetIndex,
		bool getAllDefs, // Bool: (non-zero/true) for all source and header script defined variables, if target known at this point, or (zero/false) only for top level source. 
		out List<string> symNames) // List of symbol names. 
	{
		symNames = null;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			int symCnt = 0;
			uint handle = 0;
			int _res = get_script_variable_handle(targetIndex, getAllDefs ? 1 : 0, out symCnt, out handle);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            if (rtn == PASSFAIL.PASS)
            {
                int index;
                int _canExpand;
                GasketSymbolType _type;
                byte[] _name;
                string name = "";
                symNames = new List<string>();
                for (index = 0; index < symCnt && rtn == PASSFAIL.PASS; index++)
                {
                    _canExpand = 0;
                    _type = GasketSymbolType.GST_unknown;
                    _name = SolreTec.ConvertStringToByteArray("", 1024 * 2 + 1);
                    _res = get_script_variable_by_index(targetIndex, handle, index, _name, out _type, out _canExpand);
                    rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
                    name = SolreTec.ConvertByteArrayToString(_name);
                    // let us have unique names
                    if (!symNames.Exists(delegate(string chk) { return chk == name; }))
                    {
                        symNames.Add(name);
                    }
                } // for (index = 0; index < symCnt && rtn == PASSFAIL.PASS; index++)
                if (rtn != PASSFAIL.PASS)
                {
                    release_script_variable_handle(targetIndex, handle);
                }
            } // end if (rtn == PASSFAIL.PASS)
            
            if (rtn == PASSFAIL.PASS)
            { // done walking the script symbols
                _res = release_script_variable_handle(targetIndex, handle);
                rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            }
        }
        catch
        {
            ScreenMessageHandler("failure in GetScriptVariableNames()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn; // function PASSFAIL GetScriptVariableNames()
	} // end function PASSFAIL GetScriptVariableNames()



	/// <summary>
	/// Asks native whether a command, identified by index and name, fits the given target list and
	/// parameter count. Only a GPF_PASS answer yields PASS.
	/// </summary>
	public static PASSFAIL IsScriptCommandValid(int cmdIndex, 
		string cmdName,
		string scriptTargetList,
		int paramCnt)
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			// Both strings are placed in 2049-byte buffers, and paramCnt is passed on as given.
			byte[] _cmdName = SolreTec.ConvertStringToByteArray(cmdName, 1024*2 + 1);
			byte[] _scriptTargetList = SolreTec.ConvertStringToByteArray(scriptTargetList, 1024*2 + 1);
			int _res = is_script_command_valid(cmdIndex, _cmdName, _scriptTargetList, paramCnt);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in IsScriptCommandValid()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL IsScriptCommandValid()

	/// <summary>
	/// Checks one parameter of a command against a type name; paramType is placed in a 2049-byte
	/// buffer and only GPF_PASS yields PASS.
	/// </summary>
	public static PASSFAIL IsScriptCommandParamValid(int cmdIndex,
		int paramIndex,
		string paramType)
	{
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
			byte[] _paramType = SolreTec.ConvertStringToByteArray(paramType, 1024 * 2 + 1);
			int _res = is_script_command_param_valid(cmdIndex, paramIndex, _paramType);
			rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
        catch
        {
            ScreenMessageHandler("failure in IsScriptCommandParamValid()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
		return rtn;
	} // end function PASSFAIL IsScriptCommandParamValid()

    /// <summary>
    /// mask defaults to 0xffff, which a caller receives on a lock timeout. Once the call runs,
    /// native writes mask directly.
    /// </summary>
    public static PASSFAIL GetMc33816AddressMask(int targetIndex,
        uint address,
        out uint mask)
    {
        mask = 0xffffu;
        if (Lock() != PASSFAIL.PASS)
        {
            return PASSFAIL.FAIL;
        }

        PASSFAIL rtn = PASSFAIL.FAIL;
        try
        {
            int _res = get_mc33816_address_mask(targetIndex, address, out mask);
            rtn = (_res == (int)GasketPassFail.GPF_PASS) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        catch
        {
            ScreenMessageHandler("failure in GetMc33816AddressMask()", GASKET_INTERNAL_BUG_STR, (int)GasketMsgMake.GMM_FATAL);
        }
        UnLock();
        return rtn;
    } // end function PASSFAIL GetMc33816AddressMask()

    #region lock code

    /// <summary>
    /// Every successful Lock must be matched by exactly one UnLock on the same thread, because
    /// ReleaseMutex throws when the calling thread does not own the mutex. Each wrapper returns
    /// early without calling UnLock only when Lock has failed.
    /// </summary>
    private static PASSFAIL Lock()
    {
        return LockUnlockDll(true);
    }

    /// <summary>
    /// Releases one hold on the mutex. The wrappers ignore its result.
    /// </summary>
    private static PASSFAIL UnLock()
    {
        return LockUnlockDll(false);
    }

    /// <summary>
    /// Waits up to 1000 * 10 = 10000 ms for the mutex. On timeout it shows a message box and
    /// returns FAIL, and the calling wrapper then returns its failure value without calling native
    /// code. The release path returns PASS whenever ReleaseMutex returns.
    /// </summary>
    private static PASSFAIL LockUnlockDll(bool isLock)
    {
        PASSFAIL rtn = PASSFAIL.PASS;

        if (isLock) // take the mutex
        {
            if (!mut.WaitOne(1000 * 10))
            {
                // MessageBox.Show is modal and blocks the thread that timed out, so the wrapper
                // returns only after the box is closed.
                MessageBox.Show("The gasket lock appears to be deadlocked");
                return PASSFAIL.FAIL;
            }
        } // end if (isLock)
        else // release the mutex
        {
            mut.ReleaseMutex();
        } // end if (isLock) ... else

        return rtn;
    } // end function PASSFAIL LockUnlockDll()

    #endregion

    #endregion

}
