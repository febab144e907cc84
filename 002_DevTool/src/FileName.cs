using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;

public class FileName
{
	private string _nameBuf = ""; // terrible name comming from legacy code...

	/// <summary>
	/// Empty object. Initialization must occur with Open() call
	/// </summary>
	public FileName()
	{
	}
	/// <summary>
	/// Opens with specified path
	/// </summary>
	/// <param name="fn">The ' \ ' character is allowed. Either a absolute or relative path.</param>
	public FileName(string fn)
	{
		if ( fn != null && fn.Length > 0 )
		{
			Open(fn);
		}
	}
	/// <summary>
	/// Provide executable file path of the executing task.
	/// </summary>
	/// <returns>Object pointing to the .exe path+file name</returns>
	static public FileName ExeName
	{
		get
		{
			FileName fn = new FileName(Assembly.GetExecutingAssembly().Location);
			return( fn );
		}
	}
	/// <summary>
	/// Executable's path
	/// </summary>
	/// <returns>Object pointing to the path where the .exe resides; no filename component parsed out.</returns>
	static public FileName ExeDir
	{
		get
		{
			// ExeName gives a new object on every access, so stripping it here does not affect
			// other callers.
			FileName fn = ExeName;
			fn.StripToDir();
			return( fn );
		}
	}
	/// <summary>
	/// Provide the path to the officially supported BuildScripts directory
	/// </summary>
	/// <returns>BuildScript directory as an object</returns>
	public static FileName BuildScriptsDir
	{
		// This is built from Application.ExecutablePath with a trailing slash. Callers append the
		// file name directly.
		get
		{
			FileName fn = new FileName(Application.ExecutablePath);
			fn.StripToDir();
			return( new FileName( fn.Read() +  "BuildScripts\\" ));
		}
	}
	/// <summary>
	/// The file name. Omitts the path component.
	/// </summary>
	public string Name
	{
		get
		{
			FileName fn = new FileName(_nameBuf);
			fn.StripToFile();
			return( fn.Read() );
		}
	}
	/// <summary>
	/// The string version of the filename
	/// </summary>
	public override string ToString()
	{
		return Read();
	}
	/// <summary>
	/// The raw file name, does not include the extension nor the path
	/// </summary>
	public string RawName
	{
		get
		{
			FileName fn = new FileName(_nameBuf);
			fn.StripToFile();
			fn.RemoveExtension( fn );

			return( fn.Read() );
		}
	}
	/// <summary>
	/// The extension of the filename. Returned WITHOUT the '.' character
	/// </summary>
	public string Extension
	{
		get
		{
			string extBuf = "";

			// special case is before open
			if (IsEmpty())
			{   // happens at end of recent executed list with no files
				return( extBuf );
			}

			try
			{
				extBuf = Path.GetExtension(_nameBuf);
			}
			catch (Exception ex)
			{
				// If GetExtension throws, the error is reported and "" is returned.
				Gasket.Bug(ex.Message + " ID-0xF8C0CC2B");
			}

			// make certain that we strip-out the '.'
			if (extBuf.Length > 0 && extBuf[0] == '.')
			{
				extBuf = extBuf.Remove(0,1);
			}

			return (extBuf);
		}
	}

    /// <summary>
    /// Shortens names longer than 80 characters for display. The part before the first slash found
    /// at or after position len-80 is replaced with "~". For a drive-letter name, everything up to
    /// the second slash after "X:" is kept, as long as that slash falls within the first 40
    /// characters. If the second slash is not found there, only "X:" is kept. Example:
    /// "C:\WayToo...Long\SubDir\fn.txt" becomes "C:~\SubDir\fn.txt". Names of 80 characters or
    /// fewer make the start index zero or less, so the loop never runs and the name is unchanged.
    /// </summary>
    public string PrettySmallName
    {
        get
        {
            FileName tmp = new FileName(this._nameBuf);
            string s = tmp.Read();
            int len = s.Length;
            int cutHere = 80;
            int tmpIdx = len - cutHere;
            int earlyIdx = 0;

            if (len > 1 && s[1] == ':') // deal with network drive designation ( commonly seen as 'S:' )
            {
                earlyIdx = 2;

                int slashAcnt = 0;
                for (int i = 2; i < 40 && i < s.Length; i++ )
                {
                    char c = s[i];
                    if (c == '\\' || c == '/')
                    {
                        slashAcnt += 1;
                    }
                    if (slashAcnt == 2)
                    {
                        earlyIdx = i+1; // inc past the 2nd'slash
                        break;
                    }
                }
            }

            // The upper bound stops before the kept drive prefix would overlap the cut, and the
            // first slash found ends the search.
            for ( int i=tmpIdx; i>0 && i<(s.Length-earlyIdx); i++ )
            {
                char c = s[i];
                if (c=='\\' || c=='/')
                {
                    // build new string
                    try
                    {
                        string first = "";
                        if (earlyIdx!=0)
                        {
                            first = s.Substring(0, earlyIdx);
                        }

                        s = first + "~" + s.Substring(i);
                    }
                    catch ( Exception ex )
                    {
                        Gasket.Bug(ex.Message + " ID-B3252AC7");
                    }
                    break;
                }
            }

            return (s);
        }
    }
    /// <summary>
    /// Reads internal storage object
    /// </summary>
    /// <returns>Return the complete file name, path and extension included.</returns>
    public string Read()
	{
		return(_nameBuf);
	}
	/// <summary>
	/// Determines if the file exists on disk
	/// </summary>
	/// <returns>true if file exists on disk</returns>
	public bool IsExist()
	{
		if (_nameBuf==null || _nameBuf.Length<=0)
		{
			return(false);
		}

		FileName lclFn = new FileName(Read());

		// We need to overlay CWD if we do not have a full path name.
		if (!lclFn.IsFullPathIncluded())
		{
			// Environment.CurrentDirectory usually has no trailing slash, so one is added before
			// joining.
			FileName cwdDir = new FileName(Environment.CurrentDirectory);
			cwdDir.AddTrailingSlash();
			lclFn.Open(cwdDir.Read()+lclFn.Read());
		}

		bool found = false;
		try
		{
			FileInfo fi = new FileInfo(lclFn._nameBuf);
			found = fi.Exists;
		}
		catch
		{
		}

		return (found);
	}
	/// <summary>
	/// Determines if directory exists on disk. The filename included in the FileName object is ingored.
	/// </summary>
	/// <returns>true if directory exists.</returns>
	public bool IsDirExist()
	{
		if ( _nameBuf==null || _nameBuf.Length<=0 )
		{
			return (false);
		}

		DirectoryInfo dir = new DirectoryInfo(_nameBuf);
		bool found = dir.Exists;

		return (found);
	}
	/// <summary>
	/// Determines if a path (full or relative) is included in the file name
	/// </summary>
	/// <returns>true if a path exists in the file name object</returns>
	public bool IsPathIncluded()
	{
		FileName tmp = new FileName();
		tmp.Open(Read());
		tmp.StripToFile();

		bool bPath = !SolreTec.StrEqualsUns(tmp.Read(), Read());

		return (bPath);
	}
	/// <summary>
	/// Determines if a fully qualified path is included in the file name. We detect a fully qualified path if the object holds a path that includes the root drive identification.
	/// </summary>
	/// <returns>true if a path includes the root drive indication.</returns>
	public bool IsFullPathIncluded()
	{
    // An empty name returns false before GetFullPath is called, because GetFullPath throws on an
    // empty string.
    if (_nameBuf.Length < 1)
    {
      return false;
    }

		string newBuf = "";
		try
		{
			newBuf = System.IO.Path.GetFullPath(_nameBuf);
			if (newBuf.Length < 1)
			{
				return (false);
			}
		}
		catch
		{
			// A name that GetFullPath cannot parse, for example one with illegal characters, is
			// treated as not fully qualified.
			return (false);
		}

		// Problem: If there is no path included in file name 
		// we stick in the cwd on behalf of the user.
		// Fix: If file name is of the same size then it probably is not fully qualified

		// strip the unnecessary '\\' and replace '\\' with '\'
		string newBuf2 = newBuf.Replace("/", "\\");
		string newBuf3 = newBuf2.Replace("\\\\", "\\");

		// Get rid of unnecessary '\\' character from this file name in order to compare.
		string thisBuf1 = _nameBuf.Replace("/", "\\");
		string thisBuf2 = thisBuf1.Replace("\\\\", "\\");
		string thisBuf3 = thisBuf2.Replace("\\\\", "\\");

		bool yn = SolreTec.StrEqualsUns(newBuf3, thisBuf3);

		return (yn);
	}
	/// <summary>
	/// Determines of there are any directories with embedded parenthesis characters in the path. Do not use for general purpose path name validation.
	/// </summary>
	/// <returns>true if any '(' or ')' characters in name</returns>
	public bool IsAusyBadDirName_DO_NOT_USE()
	{
		bool bPar = false;
		foreach ( char c in _nameBuf )
		{
			if ( c == '(' || c == ')' )
			{
				bPar = true;
				break;
			}
		}

		return( bPar );
	}
	/// <summary>
	/// Produce a relative path from named path objects. Both path objects are required to hold fully qualified path information. ( For example: 'C:\\dir\\filename.ext' )
	/// </summary>
	/// <param name="from">BASE file or directory</param>
	/// <param name="t">TO file.</param>
	/// <returns>PASSFAIL.FAIL if both 'from' and 't' are not fully qualified path names.</returns>
	public PASSFAIL MakeRelativePath(FileName from, FileName t)
	{
		if (!from.IsFullPathIncluded() || !t.IsFullPathIncluded())
		{
			return (PASSFAIL.FAIL);
		}

		// This copies 't', so a call such as to1.MakeRelativePath(from1, to1) can overwrite this
		// object while 'to' is still read.
		FileName to = new FileName();
		to.Open(t.Read());

		int fromCnt = GetCommonSubsCnt(from, from);
		int toCnt = GetCommonSubsCnt(to, to);

		int commonCnt = GetCommonSubsCnt(from, to);

		// any ups?
		int upCnt = fromCnt - commonCnt;

		// any subs?
		int subCnt = toCnt - commonCnt;

		// When only the drive root or nothing is shared, the full name of 'to' is kept. A file in
		// the root folder or on another drive therefore stays absolute, for example "c:\test.bat"
		// or "d:\...".
		if (commonCnt == 0 || commonCnt == 1)
		{
			_nameBuf = to._nameBuf;
			return( PASSFAIL.PASS );
		}

		// reset 'this'.
		_nameBuf = "";

		// insert the ups
		while ( upCnt-- > 0 )
		{
			_nameBuf = _nameBuf + ".." + Path.DirectorySeparatorChar;
		}

		// toCnt - subCnt equals commonCnt, so the shared leading folders are dropped from 'to'.
		string subStr = to.GotoSubIndex(toCnt - subCnt);

		_nameBuf = _nameBuf + subStr;

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Turns the held name into a fully qualified path name.
	/// </summary>
	/// <returns>PASSFAIL.FAIL if the name is empty or cannot be expanded to a full path.</returns>
	public PASSFAIL MakeAbsolutePath()
	{
    if (_nameBuf.Length < 1)
    {
      return (PASSFAIL.FAIL);
    }

    string newBuf = "";
		try
		{
			newBuf = System.IO.Path.GetFullPath(_nameBuf);
			if (newBuf.Length < 1)
			{
				return (PASSFAIL.FAIL);
			}
		}
		catch
		{
			return (PASSFAIL.FAIL);
		}

		// change our self to meet this new full pathed file name
		Open(newBuf);

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Given two fully qualified path names, create a costructed path name that relative to one path, produces the othe path name given in the 'to' parameter.
	/// </summary>
	/// <param name="from">Either a directory or file name.</param>
	/// <param name="to">Either a directory or file name.</param>
	/// <returns>PASSFAIL.FAIL for invalid input</returns>
	public PASSFAIL RemoveRelativePath(FileName from, FileName to)
	{
		// Remove relative path created by MakeRelativePath
		//  - There is a bug - if from n:\path1 it is relative to n:\path2\path3\filename.dat
		//     this will create ..\..\path3\path1\  because 'n' does not match

		FileName fromtmp = new FileName(from.Read());
		FileName tmp = new FileName(to.Read());

		// count common directories in both 'to' and 'from'
		int fromCnt = GetCommonSubsCnt(fromtmp, fromtmp); // getting a unique number
		int upCnt = GetUpsCnt(tmp);

		// This fails when there are as many ups as slashes in 'from', which would climb above the
		// root. Example: "c:\happy\This.x" has 2 slashes, so "..\..\bad.bat" fails. On failure the
		// object holds the unchanged 'to' name.
		if ( !fromtmp.IsFullPathIncluded() || fromCnt <= upCnt )
		{
			_nameBuf = tmp.Read();
			return (PASSFAIL.FAIL);
		}

		// If 'to' file is fully qualified.
		if (tmp.IsFullPathIncluded())
		{
			_nameBuf = tmp.Read();
			return (PASSFAIL.PASS);
		}

		// cut from at the first common period
		string subStr = fromtmp.GotoSubIndex(fromCnt - upCnt);

		// The cut is positional: the tail's length is removed from the end of 'from', which keeps
		// the drive and the leading folders as written.
		int indexStr = fromtmp._nameBuf.Length - subStr.Length;
		int numchars = subStr.Length;
		_nameBuf = fromtmp._nameBuf.Remove(indexStr, numchars);

		// GotoSubIndex skips exactly one token per "..", so a relative part that mixes in plain
		// folders before its ups would be cut at the wrong place.
		subStr = tmp.GotoSubIndex(upCnt);
		_nameBuf = _nameBuf + subStr;

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Determines if there are any common sub directories within both path names. Excluding directories from the root to the file name.
	/// </summary>
	/// <returns>true if any embedded directories are common, false if no subdirectories or no common subdirs</returns>
	/// <param name="fn2">File name object #2</param>
	public bool IsAnyCommonSubdirs(FileName fn2)
	{
		int cntCmn = GetCommonSubsCnt(this, fn2);

		return (cntCmn > 1);
	}
	/// <summary>
	/// Removes the path and extension parts from a path. Just leave us with the name.
	/// </summary>
	/// <returns>The name. Removes the path and extension parts.</returns>
	public string GetRawPrefix()
	{
		FileName raw = new FileName(_nameBuf);
		raw.StripToFile();
		raw.MakeNewExtension(raw, "");

		int len = raw._nameBuf.Length;

		// proper filenames will have an empty extension here, leaving the '.'
		if (len > 0 && raw._nameBuf[len - 1] == '.')
		{
			raw._nameBuf = raw._nameBuf.Remove(len - 1);
		}

		return (raw._nameBuf);
	}
	/// <summary>
	/// If the object is uninitialized - such as an empty constructor followed by no Open method call. This method answers true in such cases.
	/// </summary>
	public bool IsEmpty()
	{
		if (_nameBuf.Length <= 0)
		{
			return (true);
		}
		return (false);
	}
	/// <summary>
	/// Determines if the object holds a reasonable file name that is legal.
	/// </summary>
	/// <returns>true if the file name format is legal</returns>
	public bool IsValidName()
	{
		// An empty name is never valid. Otherwise the name is valid when the FileInfo constructor
		// and Path.GetFileName both accept it without throwing. The self-tests expect "*", "?" and
		// "|" to be rejected.
		bool good = !IsEmpty();

		try
		{
			if (_nameBuf.Length > 0)
			{
				// FileInfo with the Fullname parameter verifies proper format
				FileInfo fi = new FileInfo(_nameBuf);

				// use file name to verify proper format
				string fileBuf = Path.GetFileName(_nameBuf);
			}
		}
		catch
		{
			good = false;
		}

		return (good);
	}
	/// <summary>
	/// Opens with specified path and file. Both path and Filename can be relative or full path. The path can include relative path information.
	/// </summary>
	/// <param name="name">The ' \ ' character is allowed. Either a absolute or relative path.</param>
	public void Open(string name)
	{
		string str = name;
		Cleanup(ref str);
		if (str == null)
		{
			_nameBuf = "";
			return;
		}

		_nameBuf = str;

        // change relative paths that start with '.' characters.
        _nameBuf = RemoveLeadingDotSlash(_nameBuf);
        
		return;
	}
	/// <summary>
	/// Empties the object. Same as default constructor.
	/// </summary>
	public void Close()
	{
		_nameBuf = "";
	}
	/// <summary>
	/// Cleanup all the '..' directories. Note we aggregate directories up to the current cwd
	/// </summary>
	/// <param name="name">filename passed in a ref</param>
	private void Cleanup(ref string name)
	{
		if (name == null || name== "")
		{
			return;
		}
		bool cleanNorest;
		do
		{   // nested because we think we may possibly have more work after each itteration that finds a match
			cleanNorest = true;
			int first = -1;
			int cnt = name.Length;

			// A segment start is only a letter, digit or '_'. Because of this, leading "..\"
			// segments never count as a start and stay as written, for example
			// "..\..\temp\relative\..\cleanup.c" becomes "..\..\temp\cleanup.c".
			if (Char.IsLetter(name[0]) || Char.IsDigit(name[0]) || name[0]=='_')
			{
				first = 0; // this is to deal with 'C:\'
			}

			// search for dir_name\..\  pattern
			for (int i = 0; i < cnt - 2; i++)
			{
				// look for '\', '/', or <Letter or Digit or '_'>
				if (IsSlash(name[i]))
				{
					if (Char.IsLetter(name[i + 1]) || Char.IsDigit(name[i + 1]) || name[i + 1]=='_')
					{
						first = i + 1;
						continue;
					}
				}

				// look for up directory '\..\' pattern.
				if (IsSlash(name[i]) && name[i + 1] == '.' && name[i + 2] == '.' && first>=0)
				{
					cleanNorest = false;

					// look forward till a '\' or other is found.
					// We might have found '\..' pattern where pattern does not end in a forward slash
					int last = i + 3;
					for (; last < cnt && IsSlash(name[last]); last++ )
					{
					}

					string first_str = name.Remove(first);
					string last_str = name.Substring(last);

					name = first_str + last_str;

					// Indices are stale after the string shrinks, so the scan restarts from the
					// beginning.
					break; // start rescan because it is now critical in order 
					// to properly scan embedded structures
				}
			}
		}
		while (!cleanNorest && name.Length > 0);

		return;
	}
	/// <summary>
	/// Remove relative path information. Also remove drive and root info.
	/// </summary>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL StripToFile()
	{
		try
		{
			if ( _nameBuf.Length>0 )
			{
				FileInfo fi = new FileInfo(_nameBuf);
				_nameBuf = fi.Name;
			}
		}
		catch
		{
			_nameBuf = "";
		}

		return( PASSFAIL.PASS );
	}
	/// <summary>
	/// Create a path and file name. Get the path from one FileName and combine it with a user supplied file name.
	/// </summary>
	/// <param name="src">Source file name pointing to a valid path</param>
	/// <param name="newFilename">New filename without any path information</param>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL MakeNewFilename(FileName src, string newFilename)
	{
		// Get path info from our private member
		FileInfo fiSrc = new FileInfo(src._nameBuf);
		FileInfo fiDst = new FileInfo(newFilename);

		string path = fiSrc.DirectoryName;
		if (path == null && SolreTec.IsValidStr(src._nameBuf) == true)
		{
			_nameBuf = src._nameBuf + fiDst.Name;
		}
		else
		{
			_nameBuf = path + '\\' + fiDst.Name;
		}

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Removes the extension part of a file name.
	/// </summary>
	/// <param name="src">FileName object with the existing extension that we will remove</param>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL RemoveExtension(FileName src)
	{
		return (MakeNewExtension(src, ""));
	}
	/// <summary>
	/// Adds or replaces the extension part of the existing path/file name. If a '.' is passed as the suffix to this method, a duoble '.' will appear, ie; 'windows.dat.'
	/// </summary>
	/// <param name="src">Source object with special file name</param>
	/// <param name="newExtension">New extension</param>
	/// <returns>PASSFAIL.PASS, time to read the pass/fail key* :-)</returns>
	public PASSFAIL MakeNewExtension(FileName src, string newExtension)
	{
        if (!SolreTec.IsValidStr(src._nameBuf) == true)
        {
            _nameBuf = "." + newExtension;
            return PASSFAIL.FAIL;
        }

		FileInfo fi = null;
		try
		{
			fi = new FileInfo(src._nameBuf);
		}
		catch ( Exception ex )
		{
			Gasket.Bug(ex.Message + " ID-445243FF");
			return( PASSFAIL.FAIL );
		}

		string ext = fi.Extension;
		int size = src._nameBuf.Length - ext.Length;
		_nameBuf = src._nameBuf.Remove(size, ext.Length);

		// A ' ' stands in for an empty name, so a '.' is added whenever the extension is not
		// empty.
		char c = (_nameBuf.Length>0) ? _nameBuf[_nameBuf.Length-1] : ' ';

		if (c != '.' && newExtension.Length>0)
		{
			_nameBuf = _nameBuf + ".";
		}

		_nameBuf = _nameBuf + newExtension;

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Add characters to the end of the named path, but before the extension part of the string.
	/// </summary>
	/// <param name="src">The name of the FileObject we want to change</param>
	/// <param name="addition">The additional characters</param>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL AddToName(FileName src, string addition)
	{
		// Strip to filename only so we can use this method on a file name that includes a path name     
		FileName lclFn = new FileName();
		lclFn.Open(src.Read());
		lclFn.StripToFile();

		string ext = "";
		try
		{
			// The extension is only looked up when the source name is not empty.
			if (src._nameBuf.Length > 0)
			{
				FileInfo fi = new FileInfo(src.Read());
				ext = fi.Extension;
			}
		}
		catch
		{
		}

		int extSize = ext.Length;
		int pos = src._nameBuf.Length - extSize;

		// point to first character of extension...
		string tmp = src._nameBuf.Remove(pos, extSize);

		tmp = tmp + addition;
		_nameBuf = tmp + ext;

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Removes the trailing slash if found.
	/// </summary>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL RemoveTrailingSlash()
	{
		int len = _nameBuf.Length;
		char c = (len > 0) ? _nameBuf[len - 1] : ' ';

		if (IsSlash(c))
		{
			_nameBuf = _nameBuf.Remove(len - 1, 1);
		}

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Add the trailing slash if not found.
	/// </summary>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL AddTrailingSlash()
	{
		int len = _nameBuf.Length;
		if (len <= 0)
		{
			_nameBuf = _nameBuf + "\\";
			return(PASSFAIL.PASS);
		}


		// only add once
		if ( _nameBuf[len-1]!='\\' )
		{
			_nameBuf = _nameBuf + "\\";
		}

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Removes the filename part from the path and filename.
	/// </summary>
	/// <returns>PASSFAIL.PASS</returns>
	public PASSFAIL StripToDir()
	{
		if (_nameBuf.Length <= 0)
		{
			return( PASSFAIL.FAIL );
		}

		try
		{
			FileInfo fi = new FileInfo(_nameBuf);
			string file = fi.Name;
			int indexStr = _nameBuf.Length - file.Length;
			int numchars = file.Length;
			_nameBuf = _nameBuf.Remove(indexStr, numchars);
		}
		catch
		{
		}

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Makes a path and file name from the current working directory concatenated with the user specified file name and extension.
	/// </summary>
	/// <param name="filename">File name without the path information</param>
	/// <param name="extension">Extension, without the '.'</param>
	/// <returns>PASSFAIL.PASS. How about that?</returns>
	public PASSFAIL MakeCwd(string filename, string extension)
	{
		_nameBuf = Directory.GetCurrentDirectory();
		AddTrailingSlash();

		_nameBuf = _nameBuf + filename + "." + extension;

		return (PASSFAIL.PASS);
	}
	/// <summary>
	/// Decides if the two FileName objects represent the same name. It is an *exact* match, so full path info is required for success.
	/// </summary>
	/// <param name="f2">The file name object that we are conparing against</param>
	public bool IsSameName(FileName f2)
	{
		// Both file names must be standardized prior to this test...

		// consolidate repeating slashes, for example:  "c:\\\\foo\\dat.dat" to: "c:\\foo\\dat.dat"
		string str1 = CombineDoubleSlash(_nameBuf);
		string str2 = CombineDoubleSlash(f2.Read());

		// The lengths can be compared before the per-character loop because slash runs have
		// already been collapsed to one character.
		if (str1.Length != str2.Length)
			return (false);

		// Compare each character of the named files
		for (int i = 0; i < str1.Length; i++)
		{
			char c1 = str1[i];
			char c2 = str2[i];

			// make upper case
			c1 = (char)Char.ToUpper(c1);
			c2 = (char)Char.ToUpper(c2);

			if (c1 != c2)
			{
				// make both slashes
				if (IsSlash(c1) && IsSlash(c2))
				{
					continue;
				}
				// Mismatch
				else
				{
					return (false);
				}
			}
		}

		return (true);
	}
	/// <summary>
	/// Change "\\\\nLevel10" to "\\n" Over time we have aggregated repeating slashes. This is a maintenance routine related to IsSameName().
	/// </summary>
	/// <param name="str1">Possibly multiple slashes in a row that we want to fix</param>
	/// <returns>fixed filename string</returns>
	private string CombineDoubleSlash(string str1)
	{
		// Scan string for '\\' repeating
		string returnStr = "";
		bool isPreviousSlash = false;
		for (int i = 0; i < str1.Length; i++)
		{
			char c1 = str1[i];

			bool isSlash = IsSlash(c1);

			bool addIt = ((isSlash == false) || ((isSlash == true) && (isPreviousSlash == false)));
			if (addIt == true)
			{
				returnStr = returnStr + c1;
			}

			isPreviousSlash = isSlash;
		}

		return (returnStr);
	}
	/// <summary>
	/// Remove leading dot-slash pair. For some reason .NET does not like this format when using it to create paths and FileName's
	/// </summary>
	/// <param name="dir">string with leading ".\" character pair</param>
	/// <returns>fixed filename string</returns>
	public string RemoveLeadingDotSlash(string dir)
	{
		if (dir.Length >= (1 + 1) && dir[0] == '.')
		{
			char c1 = dir[1];
			if (c1 == '\\' || c1 == '/')
			{
				dir = dir.Remove(0, 1 + 1);
			}
		}
		return (dir);
	}
	/// <summary>
	/// Creates a directory and any other directories that clearly need to exist up the directory tree
	/// </summary>
	/// <param name="dirName">Embedded directory name to create. This string should not include a file name component.</param>
	/// <returns>PASSFAIL.PASS for success</returns>
	private PASSFAIL CreateDirTree(string dirName)
	{
		PASSFAIL pf = PASSFAIL.PASS;
		try
		{
			DirectoryInfo dirInfo = Directory.CreateDirectory(dirName);
			if (dirInfo.Exists == false)
			{
				pf = PASSFAIL.FAIL;
			}
		}
		catch
		{
			pf = PASSFAIL.FAIL;
		}
		return (pf);
	}
	/// <summary>
	/// Creates a directory on disk and all other directories that need to be creates on the way down the embedded directory tree.
	/// </summary>
	/// <remarks>The root directory must exist.</remarks>
	/// <returns>PASSFAIL.PASS for success</returns>
	public PASSFAIL CreateDirectory()
	{
		PASSFAIL pf = PASSFAIL.PASS;

		FileName tmp1 = new FileName( Read() );
		tmp1.RemoveTrailingSlash();
		tmp1.StripToDir();
		if (!tmp1.IsDirExist())
		{
			return (PASSFAIL.FAIL);
		}

		// verify embedded directory level.
		try
		{
			DirectoryInfo dirInfo = Directory.CreateDirectory(Read());
			if (dirInfo.Exists == false)
			{
				pf = PASSFAIL.FAIL;
			}
		}
		catch
		{
			pf = PASSFAIL.FAIL;
		}
		return (pf);
	}
	/// <summary>
	/// Determines if a file name, minus the extension ends in the pattern of "zzz_*.MtDtBuild".
	/// </summary>
	public bool IsSpecial_ZZZ_BuildScript()
	{
		FileName lclFn = new FileName(_nameBuf);
		lclFn.StripToFile();
		if ((lclFn._nameBuf).Length < 5)
		{
			return false;
		}

		string prefix = lclFn._nameBuf.Remove(4);

		bool prefix_yn = SolreTec.StrEqualsUns(prefix, "zzz_");
		String suffix = lclFn.Extension;

		bool yn = SolreTec.StrEqualsUns(suffix, "MtDtBuild");

		if (prefix_yn)
		{
			return (yn);
		}

		return (false);
	}
	/// <summary>
	/// Determines if the current opened file is locked open by another process
	/// </summary>
	/// <returns>Returns true if read-write is locked out.</returns>
	public bool IsFileLocked()
	{
		FileInfo file = new FileInfo(_nameBuf);
		FileStream stream = null;

		try
		{
			stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
		}
		catch (IOException)
		{
			//the file is unavailable because it is:
			//still being written to
			//or being processed by another thread
			//or does not exist (has already been processed)
			return (true);
		}
		catch
		{
			return (true);
		}
		finally
		{
			if (stream != null)
			{
				stream.Close();
			}
		}

		//file is not locked
		return (false);
	}
	/// <summary>
	/// Get a list of named FileName objects that fit the destination requirements. The first list is tested for member exclusion. If any named file exists in the destination list, it is excluded from the destination list and also the original src list.
	/// </summary>
	/// <param name="srcList">Source of all possible file names</param>
	/// <param name="dstList">Destination list of narrowed down source files</param>
	public static void Combine(List<FileName> srcList, List<FileName> dstList)
	{
		FileName found;
		foreach (FileName src in srcList)
		{
            found = dstList.Find(delegate(FileName chk) { return (chk.IsSameName(src)); });

			// put 'src' in 'dst'
			if (found == null)
			{
				dstList.Add(src);
			}
		}
	}
	private void Reset()
	{
		_nameBuf = "";
	}
	/// <summary>
	/// Used by many modules to parse the directory structure.
	/// </summary>
	/// <param name="index">zero based index for directory tokens. Zero or less returns the whole string.</param>
	/// <returns>string representation of token.</returns>
	private string GotoSubIndex(int index)
	{
		int charBuf = 0;

		int charBufMax = _nameBuf.Length;

		while (index-- > 0)
		{
			while (charBuf < charBufMax)
			{
				char c1 = _nameBuf[charBuf++];
				if (IsSlash(c1))
				{
					// A doubled slash such as "..\\" is consumed as one separator, so relative
					// names built with "\\" still index the same way.
					bool afterBackSlash = (charBuf < charBufMax && IsSlash(_nameBuf[charBuf]));
					if (afterBackSlash)
					{
						charBuf++;
					}
					break;
				}
			}
		}

		string subStr = _nameBuf.Remove(0, charBuf);

		return (subStr);
	}
	/// <summary>
	/// Fixes double '\\' to single '\'
	/// </summary>
	/// <param name="str">string to fix</param>
	/// <returns>new string</returns>
	private string FixSlashes(string str)
	{
		string str2 = str.Replace( @"/", @"\" );
		str2 = str2.Replace( @"\\", @"\"    );

		return str2;
	}
	/// <summary>
	/// Get the number of directories in commmon between two directory paths.
	/// </summary>
	/// <param name="name1">Either a directory or file name.</param>
	/// <param name="name2">Either a directory or file name.</param>
	/// <returns>count of directories in common between the two paths, including the root partition</returns>
	private int GetCommonSubsCnt(FileName name1, FileName name2)
	{
		int cntCmn = 0;
		string lcl1 = name1._nameBuf.ToUpper();

		// get rid of unnecessary '\\' character from this file name in order to compare.
		lcl1 = FixSlashes(lcl1);

		string lcl2 = name2._nameBuf.ToUpper();
		// get rid of unnecessary '\\' character from this file name in order to compare.
		lcl2 = FixSlashes(lcl2);

		// 'safer' compare across the base FileName strings
		int cntMax = Math.Min(lcl1.Length,lcl2.Length);

		// A slash matched at the same index in both strings is counted before the character test.
		// Both strings are upper-cased, have '/' turned into '\' and have doubled slashes
		// collapsed, so case and slash style never stop the match.
		for (int i = 0; i < cntMax; i++)
		{
			char c1 = lcl1[i];
			char c2 = lcl2[i];
			if (IsSlash(c1) && IsSlash(c2))
			{
				cntCmn += 1;
				continue;
			}
			if (c1 != c2)
			{
				break;
			}
		}


		return (cntCmn);
	}
	/// <summary>
	/// Get number of upward relative directory components.
	/// </summary>
	/// <param name="name">The FileName object</param>
	/// <returns>the count of upward relative directory components including file name component</returns>
	private int GetUpsCnt(FileName name)
	{
		int cntUps = 0;
		char last = ' ';
		char nowC = ' ';
		foreach (char newC in name._nameBuf)
		{
			if (last == '.' && nowC == '.' && IsSlash(newC))
			{
				cntUps += 1;
			}
			last = nowC;
			nowC = newC;
		}
		return (cntUps);
	}
	/// <summary>
	/// Determines if a '\' or '/' character by returning a boolean answer.
	/// </summary>
	/// <param name="c">The character to deterime the answer</param>
	/// <returns>true for a '/' or '\' character</returns>
	private bool IsSlash(char c)
	{
		return (c == '\\' || c == '/');
	}
	/// <summary>
	/// BASIC diagnostic test. Scans diagnostic console output for failure. We require the top-level call to report diagnostic errors (because the below code does not issue errors on failure).
	/// </summary>
	/// <returns>PASSFAIL.PASS if no errors are detected</returns>
	static public PASSFAIL DiagnosticTest( ref string reasonStr )
	{
		PASSFAIL pf = PASSFAIL.PASS;

		if (TestFileLists(ref reasonStr) != PASSFAIL.PASS)
		{
			reasonStr += " TestFileLists " ;
			pf = PASSFAIL.FAIL;
		}

		if (TestRelativeAddressing() != PASSFAIL.PASS)
		{
			reasonStr += " TestRelativeAddressing " ;
			pf = PASSFAIL.FAIL;
		}

		if (TestFileNameMain(ref reasonStr) != PASSFAIL.PASS)
		{
			reasonStr += " TestFileNameMain " ;
			pf = PASSFAIL.FAIL;
		}

		if (TestForwardSlash() != PASSFAIL.PASS)
		{
			reasonStr += " TestForwardSlash " ;
			pf = PASSFAIL.FAIL;
		}

		FileName fn = new FileName(@"C:\Program Files\Example Vendor\");
		if (fn.IsAusyBadDirName_DO_NOT_USE())
		{
			pf = PASSFAIL.FAIL;
		}

		fn = new FileName(@"C:\Program Files(x86)\Example Vendor\");
		if (!fn.IsAusyBadDirName_DO_NOT_USE())
		{
			pf = PASSFAIL.FAIL;
		}

		fn = new FileName();
		fn.Open(@"C:\Documents and Settings\WayToooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooLong\DirectInjection\DirectInjectionDemo.Spd816IdeProj");
		string temp = fn.PrettySmallName;
		if ( !SolreTec.StrEqualsSigned(temp, @"C:\Documents and Settings\~\DirectInjection\DirectInjectionDemo.Spd816IdeProj") )
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"C:\WayToooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooLong\SubDir\fn.txt");
		temp = fn.PrettySmallName;
		if ( !SolreTec.StrEqualsSigned(temp, @"C:~\SubDir\fn.txt") )
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"C:\SubDir2\SubDir2\fn.txt");
		temp = fn.PrettySmallName;
		if ( !SolreTec.StrEqualsSigned(temp, @"C:\SubDir2\SubDir2\fn.txt") )
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"SomeNetworkDrive3//WayToooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooLong\SubDir\fn.txt");
		temp = fn.PrettySmallName;
		if ( !SolreTec.StrEqualsSigned(temp, @"~\SubDir\fn.txt") )
		{
			pf = PASSFAIL.FAIL;
		}

		// subdirectories
		fn = new FileName();
		fn.Open(@"C:\dir1\dir2\dir3\FileName.txt");

		temp = fn.GotoSubIndex(0);
		if (!SolreTec.StrEqualsSigned(temp, @"C:\dir1\dir2\dir3\FileName.txt"))
		{
			pf = PASSFAIL.FAIL;
		}
		string temp1 = fn.GotoSubIndex(1);
		if (!SolreTec.StrEqualsSigned(temp1, @"dir1\dir2\dir3\FileName.txt"))
		{
			pf = PASSFAIL.FAIL;
		}
		string temp2 = fn.GotoSubIndex(2);
		if (!SolreTec.StrEqualsSigned(temp2, @"dir2\dir3\FileName.txt"))
		{
			pf = PASSFAIL.FAIL;
		}
		string temp3 = fn.GotoSubIndex(3);
		if (!SolreTec.StrEqualsSigned(temp3, @"dir3\FileName.txt"))
		{
			pf = PASSFAIL.FAIL;
		}
		string temp4 = fn.GotoSubIndex(4);
		if (!SolreTec.StrEqualsSigned(temp4, @"FileName.txt"))
		{
			pf = PASSFAIL.FAIL;
		}
		string temp5 = fn.GotoSubIndex(5);
		if (temp5.Length!= 0 )
		{
			pf = PASSFAIL.FAIL;
		}
		string temp6 = fn.GotoSubIndex(6);
		if (temp6.Length!= 0 )
		{
			pf = PASSFAIL.FAIL;
		}

		// IsFullPathIncluded testing
		fn = new FileName();
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:..\funny\Happy.bat");
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"Happy.bat");
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"..\Happy.bat");
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"Ugly\Happy.bat");
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"..\Sad\Happy.bat");
		if (fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:\Happy.bat");
		if (!fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"j:\funny\Happy.bat");
		if (!fn.IsFullPathIncluded())
		{
			pf = PASSFAIL.FAIL;
		}
		fn = new FileName();
		if (!fn.IsEmpty())
		{
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"NoExistFile.Dat");
		if  (fn.IsEmpty())
		{
			pf = PASSFAIL.FAIL;
		}

		return( pf );
	}
	/// <summary>
	/// Test that the '\' and '/' forward slash characters are treated as equals.
	/// </summary>
	/// <returns>PASS/FAIL</returns>
	static private PASSFAIL TestForwardSlash()
	{
		PASSFAIL pf = PASSFAIL.PASS;

		FileName fn1 = new FileName();
		FileName fn2 = new FileName();
		FileName fn3 = new FileName();
		FileName toDel1 = new FileName();
		string str1;
		string str2;
		string str3;
		string str4;
		string str5;

		// raw prefix testing
		fn1.Open(@"c:\happy\sad\mad\fun\This1.MtDtProject");
		str1 = fn1.GetRawPrefix();
		if (!SolreTec.StrEqualsSigned(str1, "This1"))
		{
			pf = PASSFAIL.FAIL;
		} 
		fn1.Open(@"This2.MtDtProject");
		str1 = fn1.GetRawPrefix();
		if (!SolreTec.StrEqualsSigned(str1, "This2"))
		{
			pf = PASSFAIL.FAIL;
		} 
		fn1.Open(@"c:\happy\sad\mad\fun\This3");
		str1 = fn1.GetRawPrefix();
		if (!SolreTec.StrEqualsSigned(str1, "This3"))
		{
			pf = PASSFAIL.FAIL;
		} 

		// close
		fn1.Reset();
		fn1.Open("Happy");
		fn1.Close();
		if (fn1.Read().Length != 0)
		{
			pf = PASSFAIL.FAIL;
		}

		// RemoveLeadingDotSlash
		str1 = @"c:\happy\sad\mad\fun\This.MtDtProject";
		str3 = fn1.RemoveLeadingDotSlash(str1);
		if (!SolreTec.StrEqualsSigned(str1, str3))
		{
			pf = PASSFAIL.FAIL;
		}
		// slash variety
		str1 = @".\mad\fun\his.MtDtProject";
		str3 = str1.Remove(0, 2);
		str2 = fn1.RemoveLeadingDotSlash(str1);
		if (!SolreTec.StrEqualsSigned(str2, str3))
		{
			pf = PASSFAIL.FAIL;
		}
		str1 = @"./mad/fun\his.MtDtProject";
		str3 = str1.Remove(0, 2);
		str2 = fn1.RemoveLeadingDotSlash(str1);
		if (!SolreTec.StrEqualsSigned(str2, str3))
		{
			pf = PASSFAIL.FAIL;
		}

		// '/' and '\' idetical argument test
		fn1.Open(@"c:/happy/sad/mad/fun/This.MtDtProject");
		if ( !fn1.IsFullPathIncluded() )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"c:happy/sad/mad/fun/This.MtDtProject");
		if ( fn1.IsFullPathIncluded() )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"c:/happy/sad/mad/fun/This.MtDtProject");
		if ( !fn1.IsFullPathIncluded() )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"c:happy/sad/mad/fun/This.MtDtProject");
		if ( fn1.IsFullPathIncluded() )
		{
			pf = PASSFAIL.FAIL;
		}

		// 'truncated' addressing with respect to the https issue
		fn1.Open(@"..\HostSim\");
		fn2.Open(@"..\\HostSim\");
		if ( !fn1.IsSameName(fn2) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"c:\MyDir\MyFile.dat");
		fn2.Open(@"c:\MyDir\MyFile.dat");
		if ( !fn1.IsSameName(fn2) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"C:\mYdIr\MyFiLe.DaT");
		fn2.Open(@"c:\MyDir\MyFile.dat");
		if ( !fn1.IsSameName(fn2) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"c:/MyDir/MyFile.dat");
		fn2.Open(@"c:\MyDir\MyFile.dat");
		if ( !fn1.IsSameName(fn2) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.Open(@"MyFile.dat");
		fn2.Open(@"c:\MyDir\MyFile.dat");
		if ( fn1.IsSameName(fn2) )
		{
			pf = PASSFAIL.FAIL;
		}

		// First convert a provisional relative path to en existing name
		str1 = @".\sad/mad\fun\This.MtDtProject";
		str2 = str1.Remove(0, 2);
		fn1.Open(str1);
		if ( !SolreTec.StrEqualsSigned(fn1.Read(), str2) )
		{
			pf = PASSFAIL.FAIL;
		}

		fn1.Open(@"c:/happy\sad/mad\fun\This.MtDtProject");
		str4 = @"c:\happy\sad\mad/fun\test.bat";
		str5 = "test.bat";
		fn2.Open(str4);
		if ( toDel1.MakeRelativePath( fn1, fn2) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str5 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( toDel1.RemoveRelativePath( fn1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		// check 'from' and 'to' match
		if ( !fn2.IsSameName(toDel1)  )
		{
			pf = PASSFAIL.FAIL;
		}

		fn1.Open(@"c:/windows/happy.dat");
		fn1.RemoveTrailingSlash();
		if ( !SolreTec.StrEqualsSigned(@"c:/windows/happy.dat", fn1.Read() ) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.StripToDir();
		if ( !SolreTec.StrEqualsSigned(@"c:/windows/", fn1.Read() ) )
		{
			pf = PASSFAIL.FAIL;
		}
		fn1.RemoveTrailingSlash();
		if ( !SolreTec.StrEqualsSigned(@"c:/windows", fn1.Read() ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// Remove relative path
		fn1.Open(@"c:\happy\sad\mad\fun\This.MtDtProject");
		str4 = @"c:\happy\test.bat";
		str5 = @"..\../..\test.bat";

		toDel1.Open(str5);
		if ( toDel1.RemoveRelativePath( fn1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str4 ) )
		{
			pf = PASSFAIL.FAIL;
		}


		return (pf);
	}
	/// <summary>
	/// Verify some assumptions about writing relative paths in MtDt.
	/// </summary>
	/// <returns>Pass/FAIL</returns>
	static private PASSFAIL TestRelativeAddressing()
	{
		PASSFAIL pf = PASSFAIL.PASS;
		FileName from1 = new FileName();
		FileName to1 = new FileName();
		FileName toDel1 = new FileName();
		FileName cpRel = new FileName();

		// Supply 'to' as a fully qualified name
		from1.Open(@"C:\CdMtdt\DemoETpuSimplePPAStateMachine\SimplePPAStateMachineDemo.ETpuIdeProj");
		to1.Open(@"C:\Temp\Happy.c");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"C:\Temp\Happy.c") )
		{
			pf = PASSFAIL.FAIL;
		}

		// Equal Partition and Path
		from1.Open(@"c:\BaseDir\DownDir\This.MtDtProject");
		to1.Open(@"c:\BaseDir\DownDir\That.MtDtProject");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}
		// already pointing to correct name
		from1.Open(@"c:\BaseDir\DownDir\This.MtDtProject");
		to1.Open(@"c:\BaseDir\DownDir\OneDirDown\That.MtDtProject");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"OneDirDown\That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}
		// An Up Directory Component
		from1.Open(@"c:\BaseDir\DownDir\This.MtDtProject");
		to1.Open(@"c:\BaseDir\That.MtDtProject");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"..\That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}
		// Lots of Up Directory Components
		from1.Open(@"c:\CommonDir\BaseDir\DownDir\This.MtDtProject");
		to1.Open(@"c:\CommonDir\That.MtDtProject");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"..\..\That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}
		// Down two
		from1.Open(@"c:\BaseDir\Down2Dir\Down1Dir\This.MtDtProject");
		to1.Open(@"c:\BaseDir\OtherDir\That.MtDtProject");
		toDel1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"..\..\OtherDir\That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}
		// do it to both file names and check that they both appropriatelt changed.
		from1.Open(@"c:\CommonDir\BaseDir\DownDir\This.MtDtProject");
		to1.Open(@"c:\CommonDir\OtherDir\That.MtDtProject");
		to1.MakeRelativePath(from1, to1);
		if ( !SolreTec.StrEqualsSigned(to1.Read(), @"..\..\OtherDir\That.MtDtProject") )
		{
			pf = PASSFAIL.FAIL;
		}


		from1.Open(@"C:\Mtdt\Happy\\etpuimage.elf");

		// A doubled slash in the relative part is kept in the result, and the self-test expects it
		// there.
		to1.Open(@"Lib\\");

		toDel1.RemoveRelativePath(from1, to1);
		string same = @"C:\Mtdt\Happy\\Lib\\";

		if ( !SolreTec.StrEqualsSigned(toDel1.Read(),  same ) )
		{
			pf = PASSFAIL.FAIL;
		}



		// PPA executable can override this if there is no access to current working directory during loading.        
		from1.Open(@"c:\TpuCpuGui\Mtdt_main.exe");
		to1.Open(@"ScriptFiles\1Sim32.MtDtBuild");

		toDel1.RemoveRelativePath(from1, to1);

		same = @"c:\TpuCpuGui\ScriptFiles\1Sim32.MtDtBuild";
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(),  same ) )
		{
			pf = PASSFAIL.FAIL;
		}

		string str1 = @"c:\happy\sad\mad\fun\This.MtDtProject";
		string str2 = @"c:\happy\sad\mad\fun\test.bat";
		string str3 = "test.bat";

		from1.Open(str1);
		to1.Open(str2);

		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// sub-directory implied constructed addressing
		str2 = @"c:\happy\sad\mad\fun\mean\test.bat";
		str3 = @"mean\test.bat";
		to1.Open(str2);

		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// up-one directory implied constructed addressing
		str2 = @"c:\happy\test.bat";
		str3 = @"..\..\..\test.bat";
		to1.Open(str2);

		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// file in the root directory stays fully qualified
		str2 = @"c:\test.bat";
		str3 = @"c:\test.bat";
		to1.Open(str2);

		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// an 'up' component and then cd into a nested sub-dir
		// ..\weird\cold\test.bat
		//c:\happy\sad\mad\weird\cold\test.bat - the to
		str2 = @"c:\happy\sad\mad\weird\cold\test.bat";
		str3 = @"..\weird\cold\test.bat";
		to1.Open(str2);

		// make relative
		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		// make absolute
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// same letter argument d:\, d:\
		str2 = @"d:\happy\sad\mad\weird\cold\test.bat";
		str3 = @"d:\happy\sad\mad\weird\cold\test.bat";
		to1.Open(str2);

		// make relative
		if ( toDel1.MakeRelativePath( from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), str3 ) )
		{
			pf = PASSFAIL.FAIL;
		}
		// make absolute
		if ( cpRel.RemoveRelativePath( from1, toDel1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(cpRel.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}




		// up the sister tree
		str1 = @"d:\Suger1\Salt2\Pepper3\Butter4\test.bat";
		str2 = @"..\..\\..\Down2\Beer.bat";
		from1.Open(str1);
		to1.Open(str2);
		if ( toDel1.RemoveRelativePath(from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"d:\Suger1\Down2\Beer.bat" ) )
		{
			pf = PASSFAIL.FAIL;
		}

		//Success = PASSFAIL.FAIL
		//  - "from1" or "to1" must be empty
		//  - "from1" or "to1" path must not non-existent (something like "C:happy\sad\mad\weird\cold\test.bat")
		//    - full-qualified path test rely 
		//    - must contain a '\' delineation after a partition designation ( something more than "/C:happy\sad...." )
		str1 = @"";
		str2 = @"c:\happy\sad\mad\weird\cold\test.bat";
		from1.Open(str1);
		to1.Open(str2);
		if ( from1.MakeRelativePath( from1, to1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( to1.MakeRelativePath( to1, from1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( SolreTec.IsValidStr(from1.Read()) || !SolreTec.StrEqualsSigned(to1.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		str1 = @"C\temp";
		str2 = @"c:\happy\sad\mad\weird\cold\test.bat";
		from1.Open(str1);
		to1.Open(str2);
		if ( from1.MakeRelativePath( from1, to1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( to1.MakeRelativePath( to1, from1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(from1.Read(), str1 ) || 
			!SolreTec.StrEqualsSigned(to1.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		str1 = @"C:\temp";
		str2 = @"\happy\sad\mad\weird\cold\test.bat";
		from1.Open(str1);
		to1.Open(str2);
		if ( from1.MakeRelativePath( from1, to1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( to1.MakeRelativePath( to1, from1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(from1.Read(), str1 ) || 
			!SolreTec.StrEqualsSigned(to1.Read(), str2 ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// fine but a dumb 'up' cowardly up-thru-root special case
		str1 = @"c:\happy\This.MtDtProject";
		str2 = @"..\test.bat";
		from1.Open(str1);
		to1.Open(str2);
		if ( toDel1.RemoveRelativePath(from1, to1) != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(toDel1.Read(), @"c:\test.bat" ) )
		{
			pf = PASSFAIL.FAIL;
		}

		// Intentional FAIL because we are in control.
		to1.Open(@"..\..\bad.bat");
		if ( toDel1.RemoveRelativePath(from1, to1) != PASSFAIL.FAIL )
		{
			pf = PASSFAIL.FAIL;
		}

		return( pf );
	}
	/// <summary>
	/// Verifies basic outward interface FileName behavior
	/// </summary>
	/// <param name="diagStr"></param>
	/// <returns>PASSFAIL (also, and more importantly, see 'out' parameter diagStr)</returns>
	static private PASSFAIL TestFileNameMain( ref string diagStr )
	{
		PASSFAIL pf = PASSFAIL.PASS;
		FileName fn = new FileName();
		FileName tmpFnA = new FileName();
		FileName tmpFnB = new FileName();

		string testDirA = TEST_DIR + @"happysad";
		string testDirB = TEST_DIR + @"TallShort";

		// IsAnyCommonSubdirs test
		tmpFnA.Open(@"c:\SomeDir\SubDirA\File1.txt");
		tmpFnB.Open(@"c:\SomeDir\SubDirB\File2.txt");
		if ( !tmpFnA.IsAnyCommonSubdirs( tmpFnB ) )
		{
			diagStr += "Test of IsAnyCommonSubdirs() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		tmpFnA.Open(@"c:\SomeDir\SubDir\File1.txt");
		tmpFnB.Open(@"c:\SomeDir\SubDir\File2.txt");
		if (!tmpFnA.IsAnyCommonSubdirs(tmpFnB))
		{
			diagStr += "Test of IsAnyCommonSubdirs() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		tmpFnA.Open(@"c:\DirA\File1.txt");
		tmpFnB.Open(@"c:\DirB\File2.txt");
		if ( tmpFnA.IsAnyCommonSubdirs( tmpFnB ) )
		{
			diagStr += "Test of IsAnyCommonSubdirs() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		tmpFnA.Open(@"c:\SomeDir\File1.txt");
		tmpFnB.Open(@"n:\SomeDir\File2.txt");
		if ( tmpFnA.IsAnyCommonSubdirs( tmpFnB ) )
		{
			diagStr += "Test of IsAnyCommonSubdirs() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}



		// 'open' uppercase sensitive internal buffer storage behavior
		fn = BuildScriptsDir;
		if ( fn.MakeNewFilename(fn, "zzz_1ETpuSim.MtDtBuild") != PASSFAIL.PASS )
		{
			pf = PASSFAIL.FAIL;
		}
		// Is it possible that the BuildScripts directory doesn't exist?
		if ( !fn.IsExist() )
		{
			diagStr += " Diagnostic test 'TestFileNameMain()' fails because the following file does not exist:" + 
				Environment.NewLine;
			diagStr += fn.Read() + Environment.NewLine;
			diagStr += "This usually occurs when CopyTestsLocal.bat fails!!!" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}


		// do not allow whacked-out sign mismatch loss of uppercase/lowercase case.
		fn.Open(@"C:\FlyingDogs\Windows.Bat");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), @"C:\FlyingDogs\Windows.Bat") )
		{
			diagStr += "Test of Read() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"Zetta.fuel");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), @"Zetta.fuel") )
		{
			diagStr += "Test of Read() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// Name
		fn.Open(@"C:\Windows.Bat");
		if ( !SolreTec.StrEqualsSigned(fn.Name, "Windows.Bat") )
		{
			diagStr += "Test of Name A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"Upsillon.txt");
		if ( !SolreTec.StrEqualsSigned(fn.Name, "Upsillon.txt") )
		{
			diagStr += "Test of Name B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}


		// Extension
		fn.Open(@"C:\Windows.Bat");
		if ( !SolreTec.StrEqualsSigned(fn.Extension, "Bat") )
		{
			diagStr += "Test of Extension" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// IsExist()
		fn = BuildScriptsDir;
		fn.MakeNewFilename(fn, @"zzz_1ETpuSim.MtDtBuild");
		if ( !fn.IsExist() )
		{
			diagStr += "Test of IsExist() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.AddToName(fn, "NO_EXIST_NAME");
		if ( fn.IsExist() )
		{
			diagStr += "Test of IsExist() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		// cannot have a path by itself
		fn = BuildScriptsDir;
		if ( fn.IsExist() )
		{
			diagStr += "Test of IsExist() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.RemoveTrailingSlash();
		if ( fn.IsExist() )
		{
			diagStr += "Test of IsExist() D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// pointing to empty file name
		fn.Close();
		if ( fn.IsExist() )
		{
			diagStr += "Test of IsExist() E" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		// IsExist() uses the current working directory as the default path when there is no path in the file name given.
		fn = BuildScriptsDir;
		fn.MakeNewFilename(fn, @"zzz_1ETpuSim.MtDtBuild");
		FileName cwd = new FileName();
		cwd.Open(Environment.CurrentDirectory);
		cwd.AddTrailingSlash();
		// This makes the name relative to the current folder, so IsExist has to prepend the
		// working directory to find the file.
		fn.MakeRelativePath(cwd, fn);
		if ( !fn.IsExist() )
		{
			diagStr += "Test of IsExist() F" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}



		// IsDirExist()
		fn = BuildScriptsDir;
		if ( !fn.IsDirExist() )
		{
			diagStr += "Test of IsDirExist() A" + Environment.NewLine + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.AddToName(fn, "NO_EXIST");
		if ( fn.IsDirExist() )
		{
			diagStr += "Test of IsDirExist() A" + Environment.NewLine + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}


		// AddTrailingSlash()
		fn.Open(@"c:\Temp" );
		char c = fn._nameBuf[ fn._nameBuf.Length-1 ];
		int i1 = fn._nameBuf.Length;
		if ( c=='\\' )
		{
			diagStr += "Test of AddTrailingSlash() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.AddTrailingSlash();
		c = fn._nameBuf[ fn._nameBuf.Length-1 ];
		if ( i1+1!=fn._nameBuf.Length || fn._nameBuf[ fn._nameBuf.Length-1 ]!='\\' )
		{
			diagStr += "Test of AddTrailingSlash() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.AddTrailingSlash();
		fn.AddTrailingSlash();
		fn.AddTrailingSlash();
		c = fn._nameBuf[ fn._nameBuf.Length-1 ];
		if ( i1+1!=fn._nameBuf.Length || fn._nameBuf[ fn._nameBuf.Length-1 ]!='\\' )
		{
			diagStr += "Test of AddTrailingSlash() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}


		// IsSpecial_ZZZ_BuildScript()
		fn.Open(@"zzz_lowercase.MtDtBuild");
		if ( !fn.IsSpecial_ZZZ_BuildScript() )
		{
			diagStr += "Test of IsSpecial_ZZZ_BuildScript() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"ZZZ_UPPERCASE.MTDTBUILD");
		if ( !fn.IsSpecial_ZZZ_BuildScript() )
		{
			diagStr += "Test of IsSpecial_ZZZ_BuildScript() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"zzz_1Bdm68331.WrongSuffix");
		if ( fn.IsSpecial_ZZZ_BuildScript() )
		{
			diagStr += "Test of IsSpecial_ZZZ_BuildScript() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"zz_WrongPrefix.MtDtBuild");
		if ( fn.IsSpecial_ZZZ_BuildScript() )
		{
			diagStr += "Test of IsSpecial_ZZZ_BuildScript() D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// IsFullPathIncluded()
		fn.Open(@"C:temp");
		if ( fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C:\temp" );
		if ( !fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C:temp.MtDtProject" );
		if ( fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C:\temp.MtDtProject" );
		if ( !fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C:happy\funny\temp" );
		if ( fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C:\happy\funny\temp" );
		if ( !fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() E" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"Chappy\funny\temp" );
		if ( fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() F" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        
		fn.Open(@"C\happy\funny\temp" );
		if ( fn.IsFullPathIncluded() )
		{
			diagStr += "Test of IsFullPathIncluded() G" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
        

		fn.Open(null);
		if ( fn.Read()==null )
		{
			diagStr += "Test of Open() and Read() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open("Happy.dat");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "Happy.dat") )
		{
			diagStr += "Test of Open() and Read() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open("Happy.dat");
		fn.Open("Sad.xxx");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "Sad.xxx") )
		{
			diagStr += "Test of Open() and Read() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		fn.Open(@"c:\windows\happy.dat");
		fn.StripToFile();
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "happy.dat") )
		{
			diagStr += "Test of StripToFile() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"..\Gloomy\weird.txt");
		fn.StripToFile();
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "weird.txt") )
		{
			diagStr += "Test of StripToFile() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		fn.MakeCwd("Sad", "Dat");
		tmpFnA.Open(fn.Read());
		fn.StripToFile();
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "Sad.Dat") )
		{
			diagStr += "Test of StripToDir() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		tmpFnA.StripToDir();
		tmpFnA.MakeNewFilename(tmpFnA, "Weird.xxx");
		tmpFnB.MakeCwd("Weird", "xxx");
		if ( !SolreTec.StrEqualsSigned(tmpFnA.Read(), tmpFnB.Read()) )
		{
			diagStr += "Test of StripToDir() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn = new FileName();
		if ( fn.StripToDir() != PASSFAIL.FAIL )
		{
			diagStr += "Test of StripToDir() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		fn.MakeCwd("Happy", "dat");
		tmpFnA.MakeCwd("sad", "cpp");
		if ( SolreTec.StrEqualsSigned(fn.Read(), tmpFnA.Read()) )
		{
			diagStr += "Test of MakeCwd() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.StripToDir();
		tmpFnA.StripToDir();
		if ( !SolreTec.StrEqualsSigned(fn.Read(), tmpFnA.Read()) )
		{
			diagStr += "Test of MakeCwd() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// '..' cleanup
		fn.Open(@"relative\..\cleanup.c");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), "cleanup.c") )
		{
			diagStr += "Test of .. cleanup A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"top\relative1\relative2\..\..\cleanup.c");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), @"top\cleanup.c") )
		{
			diagStr += "Test of .. cleanup B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:\temp\relative\..\src\cleanup.c");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), @"c:\temp\src\cleanup.c") )
		{
			diagStr += "Test of .. cleanup C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		// scan is from end of the string
		fn.Open(@"..\..\temp\relative\..\cleanup.c");
		if ( !SolreTec.StrEqualsSigned(fn.Read(), @"..\..\temp\cleanup.c") )
		{
			diagStr += "Test of .. cleanup D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// MakeNewFilename
		fn.Open(@"c:\windows\happy.dat");
		fn.MakeNewFilename(fn, @"funny.xxx");
		if ( !SolreTec.StrEqualsSigned(@"c:\windows\funny.xxx", fn.Read()) )
		{
			diagStr += "Test of MakeNewFilename() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:\windows\happy.dat");
		tmpFnA.Open(@"d:\ugly\sad.zz");
		fn.MakeNewFilename(tmpFnA, @"funny.xxx");
		if ( !SolreTec.StrEqualsSigned(@"d:\ugly\funny.xxx", fn.Read()) )
		{
			diagStr += "Test of MakeNewFilename() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(@"d:\ugly\sad.zz", tmpFnA.Read()) )
		{
			diagStr += "Test of MakeNewFilename() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// RemoveExtension
		fn.Open(@"c:\windows\happy.dat");
		if ( fn.RemoveExtension(fn) != PASSFAIL.PASS )
		{
			diagStr += "Test of RemoveExtension() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(@"c:\windows\happy", fn.Read()) )
		{
			diagStr += "Test of RemoveExtension() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"Ugly.dat");
		if ( fn.RemoveExtension(fn) != PASSFAIL.PASS )
		{
			diagStr += "Test of RemoveExtension() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned( "Ugly", fn.Read()) )
		{
			diagStr += "Test of RemoveExtension() D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// MakeNewExtension
		fn.Open(@"c:\windows\happy.dat");
		fn.MakeNewExtension(fn, @"xxx");
		if ( !SolreTec.StrEqualsSigned(@"c:\windows\happy.xxx", fn.Read()) )
		{
			diagStr += "Test of MakeNewExtension() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:\windows\happy.dat");
		tmpFnA.Open(@"d:\ugly\sad.zz");
		fn.MakeNewExtension(tmpFnA, @"abc");
		if ( !SolreTec.StrEqualsSigned(@"d:\ugly\sad.abc", fn.Read()) )
		{
			diagStr += "Test of MakeNewExtension() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		if ( !SolreTec.StrEqualsSigned(@"d:\ugly\sad.zz", tmpFnA.Read()) )
		{
			diagStr += "Test of MakeNewExtension() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}



		// AddToName()
		fn.Open(@"c:\SomeDir\MyProject.ETpuIdeProj");
		tmpFnA.AddToName(fn, "_one");
		if ( !SolreTec.StrEqualsSigned(@"c:\SomeDir\MyProject_one.ETpuIdeProj", tmpFnA.Read()) )
		{
			diagStr += "Test of AddToName() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:\FunnyMean\MyProject.ETpuIdeProj");
		fn.AddToName(fn, "_two");
		if ( !SolreTec.StrEqualsSigned(@"c:\FunnyMean\MyProject_two.ETpuIdeProj", fn.Read()) )
		{
			diagStr += "Test of AddToName() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		// special case with an empty file name as input
		fn.Open(@"");
		fn.AddToName(fn, "_three");
		if ( !SolreTec.StrEqualsSigned(@"_three", fn.Read()) )
		{
			diagStr += "Test of AddToName() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}


		// RemoveTrailingSlash()
		fn.Open( @"c:\windows\happy.dat"  );
		fn.RemoveTrailingSlash();
		if ( !SolreTec.StrEqualsSigned(@"c:\windows\happy.dat", fn.Read()) )
		{
			diagStr += "Test of RemoveTrailingSlash() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.StripToDir();
		if ( !SolreTec.StrEqualsSigned(@"c:\windows\", fn.Read()) )
		{
			diagStr += "Test of RemoveTrailingSlash() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.RemoveTrailingSlash();
		if ( !SolreTec.StrEqualsSigned(@"c:\windows", fn.Read()) )
		{
			diagStr += "Test of RemoveTrailingSlash() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}



		// IsPathIncluded
		fn.Open(@"c:\windows\happy.dat");
		if ( !fn.IsPathIncluded() )
		{
			diagStr += "Test of IsPathIncluded() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"happy.dat");
		if ( fn.IsPathIncluded() )
		{
			diagStr += "Test of IsPathIncluded() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fn.Open(@"c:happy.dat");
		if ( !fn.IsPathIncluded() )
		{
			diagStr += "Test of IsPathIncluded() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		// IsValidName()
		FileName fnBad = new FileName();
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() A" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open( @"c:\windows\happy.dat"  );
		if ( !fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() B" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open( @"..\happy.dat"  );
		if ( !fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() C" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Reset();
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() D" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open(@"t");
		if ( !fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() E" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open(@"*");
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() F" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open(@"?");
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() G" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}
		fnBad.Open(@"|");
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() H" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		fnBad.Open(@"?");
		if ( fnBad.IsValidName() )
		{
			diagStr += "Test of IsValidName() E" + Environment.NewLine;
			pf = PASSFAIL.FAIL;
		}

		return (pf);
	}
	/// <summary>
	/// Unit tests - file list manipulation tested in isolation.
	/// </summary>
	/// <returns>Did the tests pass?</returns>
	private static PASSFAIL TestFileLists(ref string diagStr)
	{
		PASSFAIL lclPF = PASSFAIL.PASS;
		List<FileName> tmpFileList1 = new List<FileName>();
		List<FileName> tmpFileList2 = new List<FileName>();
		string tmpFn1 = @"c:\\Temp\\A.txt";
		string tmpFn2 = @"c:\\Temp\\B.txt";
		string tmpFn3 = @"c:\\Temp\\C.txt";

		FileName.Combine(tmpFileList1 , tmpFileList2);
		if ( (tmpFileList1.Count!=0) || (tmpFileList2.Count!=0) )
		{
			lclPF = PASSFAIL.FAIL;
		}

		tmpFileList1.Clear();
		tmpFileList2.Clear();
		tmpFileList1.Add(new FileName(tmpFn1));
		tmpFileList1.Add(new FileName(tmpFn2));
		FileName.Combine(tmpFileList1 , tmpFileList2);
		if ( 
			(tmpFileList1.Count!=2)  ||
			(tmpFileList2.Count!=2)  ||

			(tmpFileList1[0].Read()!=tmpFn1)|| 
			(tmpFileList2[0].Read()!=tmpFn1) ||
			(tmpFileList1[1].Read()!=tmpFn2)|| 
			(tmpFileList2[1].Read()!=tmpFn2) 
			)
		{
			lclPF = PASSFAIL.FAIL;
		}


		tmpFileList1.Clear();
		tmpFileList2.Clear();
		tmpFileList1.Add(new FileName(tmpFn1));
		tmpFileList1.Add(new FileName(tmpFn2));
		tmpFileList2.Add(new FileName(tmpFn3));
		FileName.Combine(tmpFileList1 , tmpFileList2);
		if ( 
			(tmpFileList1.Count!=2)           ||
			(tmpFileList2.Count!=3)           ||

			(tmpFileList2[0].Read()!=tmpFn3)  ||
			(tmpFileList2[1].Read()!=tmpFn1)  ||
			(tmpFileList2[2].Read()!=tmpFn2) 
			)
		{
			lclPF = PASSFAIL.FAIL;
		}
		tmpFileList1.Clear();
		tmpFileList2.Clear();
		tmpFileList1.Add(new FileName(tmpFn1));
		tmpFileList1.Add(new FileName(tmpFn2));
		tmpFileList2.Add(new FileName(tmpFn1));
		FileName.Combine(tmpFileList1 , tmpFileList2);
		if ( 
			(tmpFileList1.Count!=2)           ||
			(tmpFileList2.Count!=2)           ||

			(tmpFileList2[0].Read()!=tmpFn1)  ||
			(tmpFileList2[1].Read()!=tmpFn2) 
			)
		{
			lclPF = PASSFAIL.FAIL;
		}


		// The results of these calls are discarded, so tmpFn3 stays unchanged.
		tmpFn3.ToUpper();
		tmpFn3.ToLower();

		tmpFileList1.Clear();
		tmpFileList2.Clear();
		tmpFileList1.Add(new FileName(tmpFn1.ToLower()));
		tmpFileList2.Add(new FileName(tmpFn1.ToUpper()));
		FileName.Combine(tmpFileList1 , tmpFileList2);
		if ( 
			(tmpFileList1.Count!=1)           ||
			(tmpFileList2.Count!=1)           ||

			(tmpFileList2[0].Read()!=tmpFn1.ToUpper())
			)
		{
			lclPF = PASSFAIL.FAIL;
		}

		return (lclPF);
	}
	static private string TEST_DIR = @"c:\Temp\Test_Reports\";
}
