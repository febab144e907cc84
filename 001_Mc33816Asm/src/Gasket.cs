/*
 * Connects the assembler to a native library that takes code images, line tables, struct and union
 * types, symbols and a compiler string, and writes an ELF/DWARF file. The same class also reports
 * errors, warnings and info in the message style set on the command line. Each wrapper turns
 * strings into zero-terminated ASCII buffers with GetBytes, maps a native return of 0 to PASS, and
 * turns any exception into an internal error with FAIL. All messages except Bug reports go through
 * Message, which updates the shared static counters. Callers can then check ErrorCnt and LastError
 * and clear them with EraseError.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;

class Gasket
{
	/// <summary>
	/// The counts are shared by all message calls. Errors, including warnings promoted by strict
	/// mode and Bug reports, raise _errorCnt. Only Message sets _lastError, and warnings that reach
	/// Message raise _warningCnt.
	/// </summary>
	static int _errorCnt   = 0;
	static int _lastError  = 0;
	static int _warningCnt = 0;
	
	/// <summary>
	/// Native entry points, each read as success when it returns 0; text arguments are
	/// zero-terminated ASCII byte arrays built by GetBytes.
	/// </summary>
	[DllImport("Mtdt_dll.dll")] private static extern int do_file(
        [MarshalAs(UnmanagedType.LPArray)]
				byte[] targetName, [MarshalAs(UnmanagedType.LPArray)]
				byte[] fileName,int type,int action,int channel);

	[DllImport("Mtdt_dll.dll")] private static extern int write_code_image(
		GasketTargetType tt,
		[MarshalAs(UnmanagedType.LPArray)]
		byte[] codeImage,int size);
        
	[DllImport("Mtdt_dll.dll")] private static extern int add_line_number_entry(
		int targetIndex,
    [MarshalAs(UnmanagedType.LPArray)]
		byte[] fileName,UInt32 line,UInt32 addr);

	[DllImport("Mtdt_dll.dll")] private static extern int add_struct_union_type(
		int targetIndex, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] file_name, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] type_name, 
		int is_struct, 
		UInt32 size, 
		ref UInt32 type_id);

	[DllImport("Mtdt_dll.dll")] private static extern int add_struct_union_member(
		int targetIndex, 
		UInt32 su_type_id, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] member_name, 
		int is_bitfield, 
		GasketSymbolType sym_type, 
		UInt32 type_id, 
		UInt32 offset,
		UInt32 size);

	[DllImport("Mtdt_dll.dll")] private static extern int add_global_symbol(
		int targetIndex, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] file_name, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] sym_name, 
		GasketSymbolStorageClass sym_storage_class, 
		GasketSymbolType sym_type, 
		GasketSymbolAddressMode sym_addr_mode, 
		UInt32 type_id, 
		UInt32 addr_or_val);

	[DllImport("Mtdt_dll.dll")] private static extern int output_elf_dwarf_file(int targetIndex, 
		GasketTargetType targetType, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] fileName);

	[DllImport("Mtdt_dll.dll")] private static extern int set_compiler_string(int targetIndex, 
        [MarshalAs(UnmanagedType.LPArray)]
		byte[] compilerStr);

	public static int LastError	{
		get {return _lastError;}
	}

	public static int ErrorCnt	{
		get {return _errorCnt;}
	}

	public static int WarningCnt	{
		get {return _warningCnt;}
	}

	/// <summary>
	/// The warning count is left as it is.
	/// </summary>
	public static void EraseError()	{
		_errorCnt  = 0;
		_lastError = 0;
	}

	// returns PASSFAIL
	public static PASSFAIL DoFile(string targetName, ref string fileName,GasketFileType type,GasketFileAction action,int channel)
	{
		PASSFAIL ret = PASSFAIL.FAIL;
		try
		{
			byte[] byteTargetName = Gasket.GetBytes(targetName,0);
            // The file name buffer is padded to 2049 bytes so the native side has room to write a
            // name back for GFA_GetName. The target name buffer holds only its text plus the
            // terminator.
            byte[] byteFileName = Gasket.GetBytes(fileName, 2049);
			
			int rv = do_file(byteTargetName, byteFileName, (int)type, (int)action, channel);
			// The assignment inside the test sets ret first, so a native failure returns FAIL and
			// leaves fileName as passed in. The name is read back only on a successful GetName.
			if ((ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL) == PASSFAIL.PASS && action == GasketFileAction.GFA_GetName)
			{
                // from native object
				fileName = Gasket.GetString(byteFileName);
			}
		}
		catch
		{
			// An exception from marshalling or from loading the native library ends up here; it is
			// counted as an internal error and FAIL is returned.
			Gasket.Error("failure in Gasket.DoFile()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}
	// returns PASSFAIL
	public static PASSFAIL WriteCodeImage(
		GasketTargetType tt,
		byte[] codeImage,int size)
	{
		PASSFAIL ret = PASSFAIL.FAIL;
		try
		{
			// size is passed as given and is not checked against codeImage.Length here.
			int rv = write_code_image(tt,codeImage,size);
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.WriteCodeImage()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}

	public static PASSFAIL AddLineNumberEntry(FileName fn,UInt32 line,UInt32 addr)
	{
		PASSFAIL ret = PASSFAIL.FAIL;
		try
		{
			// fn.Read() is called without a null check, so a null fn throws and is reported by the
			// catch below.
			byte[] byteFileName = Gasket.GetBytes(fn.Read(),2049);
			int rv = add_line_number_entry(0,byteFileName,line,addr);
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.AddLineNumberEntry()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}

	public static PASSFAIL AddGlobalStructUnionType (FileName fn,string typeName,bool isStruct,
													List<string> memberNames, List<GasketSymbolType> symTypes, List<uint> typeIds, List<uint> offsets,
													uint size,out uint retTypeId  )
	{
		PASSFAIL ret = PASSFAIL.FAIL;
		retTypeId = 0; 
 		try
		{
			byte[] byteFileName = Gasket.GetBytes(fn == null ? null : fn.Read(),2049);
			byte[] byteTypeName = Gasket.GetBytes(typeName, 2049);

			// The native call writes the new type's id into retTypeId, and each member added below
			// refers to that id.
			int rv = add_struct_union_type(0, byteFileName, byteTypeName, isStruct ? 1 : 0, size, ref retTypeId);
            if (rv == 0)
            {
                int i = 0;
                // The do-while runs its body before the first test, so an empty memberNames throws
                // on index 0 and is reported as an internal error. Adding stops at the first
                // member the native side rejects. Each member goes in as a non-bitfield of size 2.
                // The four lists are read at the same index, so each must be at least as long as
                // memberNames.
                do
                {
                    byte[] byteMemberName = Gasket.GetBytes(memberNames[i], 2049);
                    rv = add_struct_union_member(0, retTypeId, byteMemberName, 0, symTypes[i],typeIds[i],offsets[i], 2);
                    i++;
                } while (i < memberNames.Count && rv == 0);
            }
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.AddGlobalStructUnionType()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}

	public static PASSFAIL AddGlobalSymbol(FileName fn, string symName, 
		GasketSymbolStorageClass symStorageClass,
		GasketSymbolType symType,
		GasketSymbolAddressMode symAddrMode, 
		UInt32 typeId,
		UInt32 addrOrVal)
	{
		PASSFAIL ret = PASSFAIL.FAIL;
 		try
		{
			// A null fn becomes a zero-filled file name buffer instead of throwing.
			byte[] byteFileName = Gasket.GetBytes(fn == null ? null : fn.Read(),2049);
			byte[] byteSymName = Gasket.GetBytes(symName,2049);

			int rv = add_global_symbol(0, byteFileName, byteSymName, symStorageClass,symType, symAddrMode,typeId, addrOrVal);
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.AddSymbol()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}
	public static PASSFAIL OutputElfDwarfFile(FileName fn, GasketTargetType gtt )
	{
		PASSFAIL ret = PASSFAIL.FAIL;
 		try
		{
			byte[] byteFileName = Gasket.GetBytes(fn.Read(),2049);

			int rv = output_elf_dwarf_file(0,gtt,byteFileName);
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.OutputElfDwarfFile()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}
	public static PASSFAIL SetCompilerString(string compilerStr)
	{
		PASSFAIL ret = PASSFAIL.FAIL;
		try
		{
			byte[] byteCompilerStr = Gasket.GetBytes(compilerStr,2049);

			int rv = set_compiler_string(0,byteCompilerStr);
			ret = rv == 0 ? PASSFAIL.PASS : PASSFAIL.FAIL;
		}
		catch
		{
			Gasket.Error("failure in Gasket.SetCompilerString()",Mc33816Asm.ErrorCode.InternalError);
		}
		return ret;
	}

    public static void Bug(string str)
    {
            Gasket.BugB(str);
    }

    public static void FatalError(string str, Mc33816Asm.ErrorCode errorCode, bool isOutputHelp)
    {
			Gasket.FatalErrorB(str,errorCode,isOutputHelp);
    }

    public static void Error(string errorMsg, Mc33816Asm.ErrorCode errorCode)
    {
            // A null name with line -1 means Message prints no file location.
            Gasket.ErrorB(errorMsg, null, -1, errorCode);
    }
    public static void Error(string errorMsg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode)
    {
            Gasket.ErrorB(errorMsg, fileName, line, errorCode);
    }

    private static void ErrorB(string errorMsg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode)
    {
            Gasket.Message(errorMsg,fileName,line,errorCode,MessageType.Error);
    }

    public static void Warning(string errorMsg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode)
    {
            Gasket.WarningB(errorMsg,fileName,line,errorCode);
    }
    public static void Warning(string errorMsg, Mc33816Asm.ErrorCode errorCode)
    {
            Gasket.WarningB(errorMsg, null, -1, errorCode);
    }


    private static void WarningB(string errorMsg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode)
    {
        int iec = (int)errorCode;
        // Warnings disabled by code stop here, before Message, so they are neither printed nor
        // counted, and strict mode cannot promote them.
        if (Mc33816Asm.CmdLine.IsWarnDisabled(iec) == false)
        {
            Gasket.Message(errorMsg, fileName, line, errorCode, MessageType.Warning);
        }
    }
	public static void Info(string msg,FileName fileName,int line, Mc33816Asm.ErrorCode errorCode)
	{
		Gasket.InfoB(msg,fileName,line,errorCode);
	}

    /// <summary>
    /// Never returns. The message is counted and printed as an ordinary error, help is printed if
    /// asked for, and the process exits with code -1.
    /// </summary>
    public static void FatalErrorB(string errorMsg, Mc33816Asm.ErrorCode errorCode, bool isOutputHelp)
    {
            Gasket.Error(errorMsg, errorCode); // There was no error path to follow, so we'll force it...
            if (isOutputHelp)
            {
                Mc33816Asm.Program.OutputHelp();
            }
            System.Environment.Exit(-1);
    }

    public static void InfoB(string msg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode)
    {
            Gasket.Message(msg, fileName, line, errorCode, MessageType.Info);
    }

    private enum MessageType {Error,Warning,Info,Bug};

    private static void Message(string errorMsg, FileName fileName, int line, Mc33816Asm.ErrorCode errorCode, MessageType messageType)
    {
        Mc33816Asm.CmdLine.MessageStyle msgStyle = Mc33816Asm.CmdLine.GetMessageStyle;

        // Strict mode promotes a warning before the counters run, so the promoted warning counts
        // as an error and sets LastError.
        if (messageType == MessageType.Warning && Mc33816Asm.CmdLine.Strict == true)
        {
            messageType = MessageType.Error;
        }
        // Counting comes before the suppression check, so suppressed messages still show in
        // ErrorCnt and WarningCnt.
        if (messageType == MessageType.Error)
        {
            _lastError = (int)errorCode;
            _errorCnt++;
        }
        else if (messageType == MessageType.Warning)
        {
            _warningCnt++;
        }
        
        string sType;
        {
            // Gives "ERROR", "WARNING" or "INFO".
            sType = messageType.ToString();
            sType = sType.ToUpper();
        }
        string sSubMessage = "";
        // Codes of zero or below get no number; code 12 in the default, GNU or MS style gives
        // "[12] ".
        if ((int)errorCode > 0)
        {
            int iec = (int)errorCode;
            if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DALRALIO_DEFAULT ||
                msgStyle == Mc33816Asm.CmdLine.MessageStyle.GNU_C_COMPILER ||
                msgStyle == Mc33816Asm.CmdLine.MessageStyle.MS_DEV_STUDIO)
            {
                sSubMessage = string.Format("[{0}] ", iec.ToString());
            }
            else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DIAB_COMPILER)
            {
                sSubMessage = string.Format("(dcc:{0})", iec.ToString());
            }
        }


        string qual = "";	// line number

        // A location prefix appears only with a valid name and a line of 0 or more; otherwise qual
        // stays empty.
        if (fileName != null && fileName.IsValidName())
        {
            if (line >= 0)
            {
                string sFileName;
                if (Mc33816Asm.CmdLine.ListAbsoluteFilePath == true)
                {
                    // A fresh copy is made absolute, so the caller's name is left as it is.
                    FileName absolute = new FileName();
                    absolute.Open(fileName.Read());
                    absolute.MakeAbsolutePath();
                    sFileName = absolute.Read();
                }
                else
                {
                    sFileName = fileName.Name;
                }

                if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DALRALIO_DEFAULT)
                {
                    qual = string.Format("file \"{0}\" line {1}: ", sFileName, line.ToString());
                }
                else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.GNU_C_COMPILER)
                {
                    qual = string.Format("{0}:{1}: ", sFileName, line.ToString());
                }
                else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.MS_DEV_STUDIO)
                {
                    qual = string.Format("{0}({1}) : ", sFileName, line.ToString());
                }
                else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DIAB_COMPILER)
                {
                    qual = string.Format("\"{0}\", line {1}: ", sFileName, line.ToString());
                }
            }
        }
        // && binds tighter than ||, so each message type is checked only against its own suppress
        // flag.
        bool isSuppress = Mc33816Asm.CmdLine.SuppressError &&
                    messageType == MessageType.Error ||
                    messageType == MessageType.Warning &&
                    Mc33816Asm.CmdLine.SuppressWarning ||
                    messageType == MessageType.Info &&
                    Mc33816Asm.CmdLine.SuppressInfo;
        //
        // Ugly message nonsense here, but necessary to support all these message types...
        //
        if (isSuppress == false)
        {
            string fmtStr = "";

            // A style outside these four leaves fmtStr empty, and an empty line is printed.
            if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DALRALIO_DEFAULT)
            {
                fmtStr = string.Format("   Asm816 {1} {2}{0}{3}", qual, sType, sSubMessage, errorMsg);
            }
            else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.GNU_C_COMPILER)
            {
                fmtStr = string.Format("{0}{1}: {2}: {3}", qual, sType, sSubMessage, errorMsg);
            }
            else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.MS_DEV_STUDIO)
            {
                fmtStr = string.Format("   {0}Asm816 {1} {2}: {3}", qual, sType, sSubMessage, errorMsg);
            }
            else if (msgStyle == Mc33816Asm.CmdLine.MessageStyle.DIAB_COMPILER)
            {
                fmtStr = string.Format("{0}{1} {2}: {3} ", qual, sType, sSubMessage, errorMsg);
            }
            System.Console.Out.WriteLine(fmtStr);
        }
    }
    /// <summary>
    /// Counts as an error but leaves LastError unchanged, and it ignores the message style and
    /// every suppress flag.
    /// </summary>
    public static void BugB(string errorMsg)
    {
            _errorCnt++;
            System.Console.Out.WriteLine("BUG DETECTED: " + errorMsg);
    }

    //
    // conversion functions from formats used in Gasket.
    //
    public static String GetString(byte[] bytes)
    {
            string ret;
            // An empty array, or one whose first byte is zero, gives an empty string.
            if (bytes.Length < 1 || bytes[0] == 0)
            {
                ret = "";
            }
            else
            {
                // The name ends at the first zero byte; what follows it in the fixed-size native
                // buffer, padding or the rest of a longer name passed in, is not part of it.
                int len = Array.IndexOf(bytes, (byte)0);
                // Without any zero byte the whole array is decoded.
                ret = System.Text.Encoding.ASCII.GetString(bytes, 0, len < 0 ? bytes.Length : len);
    }
            return ret;
    }
    //
    // conversion functions from System to Gasket.
    //
    public static byte[] GetBytes(String str, int minLen)
    {
            // null becomes a zero-filled buffer of at least one byte, so the buffer always starts
            // with a terminator.
            if (str == null)
            {
                byte[] tmp = new byte[Math.Max(1, minLen)];
                tmp[0] = 0;
                return tmp;
            }
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] b = System.Text.Encoding.ASCII.GetBytes(str);
            // The length is the text plus its zero terminator, raised to minLen. "abc" with minLen
            // 0 gives 4 bytes; with 2049 it gives 2049 bytes, and everything after the terminator
            // stays zero. Longer text grows the buffer past minLen, and Encoding.ASCII writes
            // non-ASCII characters as '?'.
            byte[] ret = new byte[Math.Max(b.Length + 1, minLen)];
            int i = 0;
            foreach (byte bb in b)
            {
                ret[i++] = bb;
            }
            ret[i] = 0;
            return ret;
    }

}
