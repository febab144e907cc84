/*
 * Converts a .dfi assembly source into .psc syntax line by line: it normalizes #IF/#ELSE/#ENDIF
 * spellings, drops the semicolon after #include and #define directives, rewrites '*'-delimited
 * comments as C-style comments, and converts each included file in place by recursion. With
 * definesPass set, nothing is written; each #define is recorded in _defineLines along with how its
 * macro is used in load, store and ldcd operands. A later writing pass turns defines used only as
 * immediate operands into uint16 declarations. It finds each record by file index and line number,
 * so both passes must visit the same files in the same order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

//-----------------------------------------------------------------------------

namespace Mc33816Asm
{
  public class ConvertDfi
  {
    /// <summary>
    /// Numbers the files of one top-level conversion: 0 for the top-level file, then one more for
    /// each include opened, in visit order.
    /// </summary>
    int     _fileIndex;

    /// <summary>
    /// Filled only during a defines pass and never cleared, so records accumulate across calls on
    /// the same instance.
    /// </summary>
    List<LineData> _defineLines = new List<LineData>();

    /// <summary>
    /// One input line after conversion, with its position and, for a #define, the usage flags
    /// gathered in the defines pass.
    /// </summary>
    private class LineData
    {
      public string  _lineText;
      public int     _fileIndex;
      public int     _lineIndex;
      public Boolean _isDefine;
      /// <summary>
      /// The usage flags are set independently, so one macro can gain several; the writing pass
      /// converts a define only when the immediate flag is the only one set.
      /// </summary>
      public Boolean _isDefineUsedAsImmVar;
      public Boolean _isDefineUsedAsIdxVar;
      public Boolean _isDefineUsedAsNonVar;
      public string  _defineText;

      public void SetUsedAsImmVar()
      {
        _isDefineUsedAsImmVar = true;
      }
      public void SetUsedAsIdxVar()
      {
        _isDefineUsedAsIdxVar = true;
      }
      public void SetUsedAsNonVar()
      {
        _isDefineUsedAsNonVar = true;
      }
    }



    public ConvertDfi()
    {
    }

    /// <summary>
    /// Converts a file type to another file type with comment formatting.  Not all standard Assembly language comments are converted
    /// to comma type comments.  Only single line comments are supported
    /// </summary>
    /// <param name="inFile"></param>
    /// <param name="outFile"></param>
    /// <param name="suppressDoneMessage"></param>
    /// <param name="topLevel"></param>
    /// <returns></returns>
    public PASSFAIL Convert(FileName inFile, FileName outFile, Boolean suppressDoneMessage, Boolean topLevel, Boolean definesPass)
    {
      if(topLevel)
      {
        _fileIndex = 0;
      }
      else
      {
        _fileIndex++;
      }
      int lineNum = 0;
      // Kept locally because the recursive calls for includes advance _fileIndex while this file
      // is still being read.
      int fileNum = _fileIndex;
      StreamReader iStreamFile = null;
      StreamWriter oStreamFile = null;
      try
      {
        iStreamFile = new StreamReader(inFile.Read());
      }
      catch
      {
        Gasket.Error("Unable to open .dfi source file  '" + inFile.Read() + "'  for reading", ErrorCode.ReadingDfiFileError);
        return PASSFAIL.FAIL;
      }

      // In a defines pass no output is opened and oStreamFile stays null, which is why each close
      // below checks for null.
      if(!definesPass)
      {
        try
        {
          oStreamFile = new StreamWriter(outFile.Read());
        }
        catch
        {
          Gasket.Error("Unable to open .psc source file  '" + outFile.Read() + "'  for writing", ErrorCode.WritingPscFileError);
          iStreamFile.Close();
          return PASSFAIL.FAIL;
        }
      }
      String            line;
      List<LineData>    lines = new List<LineData>();

      try
      {
        Regex ifRe        = new Regex(@"^\s*#\s*IF");
        Regex elseRe      = new Regex(@"^\s*#\s*ELSE");
        Regex endifRe     = new Regex(@"^\s*#\s*ENDIF");


        // Group 1 ends just before the ';', so replacing the match with "$1" removes only the
        // semicolon; e.g. '#include "a.dfi";' becomes '#include "a.dfi"'.
        Regex includeRe   = new Regex(@"(^\s*#\s*include\s+""(?<include>.+)""\s*)(;)");
        // Matches only a single-token value followed by ';'; e.g. '#define LIMIT 10;' gives macro
        // "LIMIT" and leaves '#define LIMIT 10'.
        Regex defineRe    = new Regex(@"((^\s*#\s*define\s+(?<macro>\S+)\s+)(\S+)\s*)(;)");
        Regex identRe     = new Regex(@"[\w_]+");

        while((line = iStreamFile.ReadLine()) != null)
        {
          lineNum++;
          Boolean     vIsConverted = false;
          LineData    vLine = new LineData();

          vLine._fileIndex = fileNum;
          vLine._lineIndex = lineNum;
          vLine._isDefine  = false;
          vLine._isDefineUsedAsImmVar = false;
          vLine._isDefineUsedAsIdxVar = false;
          vLine._isDefineUsedAsNonVar = false;

          //Convert all '#IF', '#ELSE', and '#ENDIF' to remove whitespace
          line = ifRe.Replace(  line, "#ifdef");
          line = elseRe.Replace(line, "#else");
          line = endifRe.Replace(line, "#endif");

          //Convert includes   #include "test.dfi";
          if(includeRe.IsMatch(line))
          {
            vIsConverted = true;
            MatchCollection mc = includeRe.Matches(line);
            Match match = mc[0];
            Group group = match.Groups["include"];
            if(group.Success)
            {
              FileName include = new FileName();
              include.Open(group.Value);

              //If include path is not specified then try appending the path of the input file
              if(!include.IsFullPathIncluded())
              {
                FileName baseFile = new FileName();
                baseFile.Open(inFile.Read());
                baseFile.StripToDir();
                include.Open(baseFile.Read() + include.Read());
              }

              if(!include.IsExist())
              {
                Gasket.Error("Unable to open .dfi source include file  '" + include.Read() + "'  for reading", ErrorCode.ReadingDfiFileError );
              }
              else
              {
                try
                {
                  // The include's original text is copied to a ".orig" file only if that copy does
                  // not exist yet; the recursive call reads the copy and writes to the include's
                  // own name.
                  FileName newInclude = new FileName();
                  newInclude.Open(include.Read());
                  newInclude.AddToName(newInclude, ".orig");
                  if(!newInclude.IsExist())
                  {
                    File.Copy(include.Read(), newInclude.Read(), true);
                  }
                  if(!definesPass)
                  {
                    // Only the writing pass deletes the include, since the recursive call
                    // recreates it as output; the defines pass leaves it as it is.
                    File.Delete(include.Read());
                  }
                  // A failed nested conversion closes both streams and returns FAIL. An exception
                  // here is only reported by the catch below, and processing of this file
                  // continues.
                  if(Convert(newInclude, include, true, false, definesPass) != PASSFAIL.PASS)
                  {
                    iStreamFile.Close();
                    if(oStreamFile != null)
                    {
                      oStreamFile.Close();
                    }
                    return PASSFAIL.FAIL;
                  }
                  if(Program.Verbosity >= 2 && !suppressDoneMessage)
                  {
                    Console.WriteLine("Converted include file '" + include.Name + "' to .psc syntax; original file copied to '" + newInclude.Name + "'.");
                  }
                }
                catch
                {
                  Gasket.Error("Unable to convert .dfi source include file  '" + include.Read() + "'", ErrorCode.WritingPscFileError);
                }
              }
            }
            line = includeRe.Replace(line, "$1");
          }
          
          //Convert macros   #define test  test2;
          if(defineRe.IsMatch(line))
          {
            vIsConverted = true;
            MatchCollection mc = defineRe.Matches(line);
            Match match = mc[0];
            Group group = match.Groups["macro"];
            if(group.Success)
            {
              vLine._isDefine = true;
              vLine._defineText = group.Value;
            }
            line = defineRe.Replace(line, "$1");
          }

          //Convert c-style comments to professional comments
          String strim  = line;
          String[] split = (line + " ").Split('*');
          int splitLen = split.Length;
          if(splitLen > 1)
          {
            String temp = "";
            strim = "";
            for(int splitIndex = 0; splitIndex < splitLen; splitIndex +=2)
            {
              // A segment that has a closing '*' after it becomes a block comment. The final
              // unclosed segment becomes a line comment. Code after the last closed comment is
              // kept as it is, less the appended space.
              if((splitIndex + 2) < splitLen)
              {
                temp = temp + split[splitIndex] + "/*" + split[splitIndex + 1] + "*/";
              }
              else if((splitIndex + 1) < splitLen)
              {
                temp = temp + split[splitIndex] + "//" + split[splitIndex + 1];
              }
              else
              {
                temp = temp + split[splitIndex].Remove(split[splitIndex].Length - 1);
              }
              strim += split[splitIndex];
            }
            line = temp;
          }
          vLine._lineText = line;

          lines.Add(vLine);

          if(vLine._isDefine)
          {
            if(definesPass)
            {
              _defineLines.Add(vLine);
            }
          }



          // Capture all .Define macros used as variables
          if(!vIsConverted)
          {
            if(definesPass)
            {

              // Only defines already recorded in visit order are checked, so a use that comes
              // before its #define is not counted. Each identifier equal to the macro name
              // classifies the whole line: '_ofs' forms count as immediate, 'ofs' forms as
              // indexed, and anything else as non-variable. E.g. 'load LIMIT r0 _ofs;' marks LIMIT
              // immediate.
              foreach(LineData defineLine in _defineLines)
              {
                MatchCollection mc = identRe.Matches(strim);

                foreach(Match identMatch in mc)
                {
                  if(identMatch.Value == defineLine._defineText)
                  {
                    Regex defineUsedAsImmVar = new Regex(@"((load|store)\s+" + defineLine._defineText + @"\s+[\w_]+\s+_ofs\s*;)|(ldcd\s+[\w_]+\s+_ofs\s+[\w_]+\s+[\w_]+\s+" + defineLine._defineText + @"\s+[\w_]+\s*;)");
                    Regex defineUsedAsIdxVar = new Regex(@"((load|store)\s+" + defineLine._defineText + @"\s+[\w_]+\s+ofs\s*;)|(ldcd\s+[\w_]+\s+ofs\s+[\w_]+\s+[\w_]+\s+" + defineLine._defineText + @"\s+[\w_]+\s*;)");
                    if(defineUsedAsImmVar.IsMatch(strim))
                    {
                      defineLine.SetUsedAsImmVar();
                    }
                    else if(defineUsedAsIdxVar.IsMatch(strim))
                    {
                      defineLine.SetUsedAsIdxVar();
                    }
                    else
                    {
                      defineLine.SetUsedAsNonVar();
                    }
                  }
                }
              }
            }
          }

          // Convert .Define macros only used as immediate variables into variable declarations
          if(!definesPass)
          {
            foreach(LineData defineLine in _defineLines)
            {
              // Finds the define record, if any, that the defines pass made for this same line.
              if(defineLine._lineIndex == vLine._lineIndex && defineLine._fileIndex == vLine._fileIndex)
              {
                if(defineLine._isDefineUsedAsImmVar && !defineLine._isDefineUsedAsIdxVar && !defineLine._isDefineUsedAsNonVar)
                {
                  // E.g. '#define LIMIT 10' is replaced by 'uint16 LIMIT;'.
                  Regex defineDeclRe = new Regex(@"#define\s+" + defineLine._defineText + @"\s+[\w_]+");
                  vLine._lineText = defineDeclRe.Replace(vLine._lineText, "uint16 " + defineLine._defineText + ";");
                }
                if(defineLine._isDefineUsedAsIdxVar && !defineLine._isDefineUsedAsImmVar && !defineLine._isDefineUsedAsNonVar && Program.Verbosity >= 2)
                {
                  Gasket.Info("Macro '" + defineLine._defineText + "' is only used for indexed accesses; declaring it as part of a data frame would provide many more sophisticated features", inFile, lineNum, ErrorCode.PossibleDataFrameVarInfo);
                }
              }
            }
          }
        }

        // Write all converted lines
        if(!definesPass)
        {
          // Output is written only after the whole input has been read and converted.
          foreach(LineData lineDataV in lines)
          {
            oStreamFile.WriteLine(lineDataV._lineText);
          }
        }
      }
      catch
      {
        // Any exception while reading or converting ends up here; closing the output is guarded so
        // that a second failure cannot escape before FAIL is returned.
        Gasket.Error("Unable to convert .dfi source '" + inFile.Read() + "' to .psc", ErrorCode.WritingPscFileError);
        iStreamFile.Close();
        try
        {
          if(oStreamFile != null)
          {
            oStreamFile.Close();
          }
        }
        catch
        {
        }
        return (PASSFAIL.FAIL);
      }


      try
      { 
        // Closing the writer flushes its buffer, so a write failure can first appear here and is
        // reported as a write error.
        iStreamFile.Close();
        if(oStreamFile != null)
        {
          oStreamFile.Close();
        }
      }
      catch
      {
        Gasket.Error("Unable to write .psc source file  '" + outFile.Read() + "'", ErrorCode.WritingPscFileError);
        return PASSFAIL.FAIL;
      }
      if(Program.Verbosity >= 2 && !suppressDoneMessage)
      {
        System.Console.WriteLine(inFile.Name + " -> " + outFile.Name);
      }
      return PASSFAIL.PASS;
    }
  }
}
