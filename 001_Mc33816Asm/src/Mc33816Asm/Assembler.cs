/*
 * Turns one or more microcode source files into a single code image and writes its output files.
 * Assemble runs the passes in a fixed order. First, each file is preprocessed (comments,
 * #ifdef/#ifndef/#else/#endif, #define, #include) and parsed into statements and labels. Then the
 * data banks are laid out, Settle picks a near or far form for each extended jump, BuildImage
 * expands every statement into code words, and Resolve patches label and variable fields. Defines,
 * labels, variables and statements live in shared fields, so anything one file defines is visible
 * to later files. Outputs are written only when no error was counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GasketAsmLib;

namespace Mc33816Asm
{
	/// <summary>
	/// Assembles .psc source files, in order, into one MC33816 code image
	/// </summary>
	class Assembler
	{
		/// <summary>
		/// Instruction bits fill a word from the top; Encode shifts the opcode bits left by
		/// WORD_BITS minus their width.
		/// </summary>
		public const int WORD_BITS = 16;
		/// <summary>
		/// Both sizes are counted in 16-bit words, not bytes. Assemble reports an error when the
		/// image passes CODE_RAM_SIZE or the laid-out data banks pass DATA_RAM_SIZE.
		/// </summary>
		public const int CODE_RAM_SIZE = 1024;		// words
		public const int DATA_RAM_SIZE = 64;		// words

		/// <summary>
		/// One preprocessed source line: comments gone, macros replaced
		/// </summary>
		class SourceLine
		{
			public string _text;
			public FileName _fileName;
			/// <summary>
			/// Number of the first physical line; a line joined by trailing backslashes keeps the
			/// number it started on.
			/// </summary>
			public int _lineNum;
		}

		/// <summary>
		/// Decides whether an operand is a label or variable name rather than a number, and checks
		/// declared variable names.
		/// </summary>
		static Regex _nameRe = new Regex(@"^[A-Za-z_]\w*$");
		/// <summary>
		/// Parse strips these matches repeatedly, so several 'name:' labels may stand before one
		/// statement.
		/// </summary>
		static Regex _labelRe = new Regex(@"^\s*([A-Za-z_]\w*)\s*:");

		private List<Instruction> _instructionList;
		private List<OneDefine> _defineList = new List<OneDefine>();

		// one per statement, extended ones still unsettled
		private List<OneOpcode> _opcodeList = new List<OneOpcode>();
		private Dictionary<string, int> _labelIndex = new Dictionary<string, int>();		// label -> index of the statement it stands before
		private Dictionary<string, SourceLine> _labelLine = new Dictionary<string, SourceLine>();	// label -> the line it is defined on
		/// <summary>
		/// Only ever grows: once a statement goes far it stays far, which is what lets Settle's
		/// loop end.
		/// </summary>
		private HashSet<OneOpcode> _farSet = new HashSet<OneOpcode>();					// extended statements that take the far form
		/// <summary>
		/// Code address of each statement in _opcodeList under the current far set, plus one
		/// trailing end entry; rebuilt on every Settle pass and read by BuildImage to place labels.
		/// </summary>
		private List<int> _addressList = new List<int>();

		// what a successful assembly leaves for its outputs (see WriteOutputs)
		public List<OneOpcode> _image = new List<OneOpcode>();				// one per code word: Opcode, FileName, LineNum
		/// <summary>
		/// Filled by BuildImage from _labelIndex after Settle, so it holds final addresses; Resolve
		/// and the unused-label check read it.
		/// </summary>
		public Dictionary<string, int> _labelAddress = new Dictionary<string, int>();	// code label -> code address
		public List<OneDataBank> _dataBankList = new List<OneDataBank>();		// one per source file that declares variables
		public FileName _outputBase = new FileName();

		public Assembler(List<Instruction> instructionList)
		{
			_instructionList = instructionList;
		}

		/// <summary>
		/// Assembles the files; returns the .bin file name, written when no error was counted
		/// </summary>
		public FileName Assemble(List<FileName> sourceFileList)
		{
			// Each -d macro is NAME or NAME=TEXT, split at the first '='. So 'DBG=1' defines DBG
			// as '1', 'A=B=C' defines A as 'B=C', and 'DBG' alone defines it as empty. Line -1
			// marks the command line as the source.
			foreach (string macro in CmdLine._macroList)
			{
				int equals = macro.IndexOf('=');
				AddDefine(equals < 0 ? macro : macro.Substring(0, equals), equals < 0 ? "" : macro.Substring(equals + 1), new FileName(), -1);
			}
			foreach (FileName sourceFile in sourceFileList)
			{
				List<SourceLine> lines = new List<SourceLine>();
				// A missing file is reported and then parsed as an empty list, so later files are
				// still assembled and checked.
				if (!sourceFile.IsExist())
				{
					Gasket.Error("source file '" + sourceFile.Read() + "' not found", ErrorCode.AsmFileNoExist);
				}
				else
				{
					Preprocess(sourceFile, lines);
				}
				// Statements and labels from all files go into one list in file order, so code
				// addresses run on from one file into the next.
				Parse(lines);
			}

			// Banks get consecutive data addresses in the order their first variable was declared:
			// banks of 3 and 5 members land at 0 and 3 and use 8 words. Every bank that ends past
			// the RAM is reported, not only the first.
			int dataAddress = 0;
			foreach (OneDataBank dataBank in _dataBankList)
			{
				dataBank.DataAddress = dataAddress;
				dataAddress += dataBank.Members.Count;
				if (dataAddress > DATA_RAM_SIZE)
				{
					Gasket.Error("data bank '" + dataBank.Name + "' ends past the " + DATA_RAM_SIZE + "-word data RAM", dataBank.FileName, dataBank.LineNum, ErrorCode.OutOfDataRam);
				}
			}

			// Without -out the base is the first source file minus its extension, so 'pump.psc'
			// gives 'pump' and 'pump.bin'.
			if (Program._fileNameOutputBase.IsEmpty())
			{
				_outputBase.RemoveExtension(sourceFileList[0]);
			}
			else
			{
				_outputBase.Open(Program._fileNameOutputBase.Read());
			}
			FileName binFileName = new FileName(_outputBase.Read() + ".bin");

			// Order matters. Settle fixes every statement's size, and BuildImage needs those sizes
			// for label addresses and word expansion. Resolve then needs the final addresses of
			// both labels and data banks.
			Settle();
			BuildImage();
			if (_image.Count > CODE_RAM_SIZE)
			{
				// The message points at the source line of the first word that does not fit,
				// _image[CODE_RAM_SIZE].
				Gasket.Error("the code takes " + _image.Count + " words, more than the " + CODE_RAM_SIZE + "-word code RAM", _image[CODE_RAM_SIZE].FileName, _image[CODE_RAM_SIZE].LineNum, ErrorCode.MaxCodeSizeExceeded);
			}
			Resolve();
			// A label counts as used only if some code word's fixup resolved to it as a code
			// address, either a near distance or a far ldjr load. This check must follow Resolve,
			// which is what sets those fixup types.
			foreach (KeyValuePair<string, SourceLine> label in _labelLine)
			{
				if (!_image.Exists(o => o.Label == label.Key && o._fixupType == FixupType.CODE_LABEL))
				{
					Gasket.Warning("label '" + label.Key + "' is never used in a branch instruction", label.Value._fileName, label.Value._lineNum, ErrorCode.JumpLabelUnused);
				}
			}
			// An error from any pass, including file and preprocessing errors, blocks every output
			// file; the .bin name is still returned for the summary line.
			if (Gasket.ErrorCnt == 0)
			{
				WriteOutputs(binFileName);
			}
			return binFileName;
		}

		/// <summary>
		/// Every output of a successful assembly is written here: the .bin from _image, then the
		/// _cip.bin (-key), the .symbol.xml (-symbolxml) and the .elf from it, the code labels
		/// (_labelAddress), the data banks (_dataBankList, their DataAddress and Members) and the
		/// source file and line of each word (_image).
		/// </summary>
		private void WriteOutputs(FileName binFileName)
		{
			// Two bytes per word, most significant first: opcode 0x1A2B at address 3 becomes bytes
			// 0x1A and 0x2B at offsets 6 and 7.
			byte[] code = new byte[2 * _image.Count];
			for (int address = 0; address < _image.Count; address++)
			{
				// most significant byte first
				code[2 * address] = (byte)(_image[address].Opcode >> 8);
				code[2 * address + 1] = (byte)_image[address].Opcode;
			}
			try
			{
				using (FileStream binStream = new FileStream(binFileName.Read(), FileMode.Create))
				{
					binStream.Write(code, 0, code.Length);
				}
			}
			catch
			{
				// A failed .bin write is counted as an error, but the remaining outputs are still
				// attempted from the same byte array.
				Gasket.Error("Unable to open .bin file '" + binFileName.Read() + "' for writing", ErrorCode.WritingBinFileCannotOpen);
			}
			// The _cip.bin copy is built by CipBinFile from the same code bytes and the key file,
			// only when a key file name was given.
			if (!Program._keyFileName.IsEmpty())
			{
				CipBinFile.Write(Program._keyFileName, code, new FileName(_outputBase.Read() + "_cip.bin"));
			}
			if (CmdLine.OutputSymbolXml)
			{
				SymbolXmlFile.Write(new FileName(_outputBase.Read() + ".symbol.xml"), _labelAddress, _dataBankList);
			}
			WriteElfDwarf(code);
		}

		/// <summary>
		/// Writes <base>.elf through Gasket's debug-file writer: the compiler string, a struct type
		/// and a symbol per data bank, the code labels, a line entry per code word, the code image.
		/// Stops at the first FAIL.
		/// </summary>
		private void WriteElfDwarf(byte[] code)
		{
			FileName elfFileName = new FileName(_outputBase.Read() + ".elf");
			// Every call is chained with &&, so after the first FAIL no later Gasket call runs and
			// a single error is reported at the end.
			bool isPass = Gasket.SetCompilerString(Program.NameAndVersion()) == PASSFAIL.PASS;
			foreach (OneDataBank dataBank in _dataBankList)
			{
				List<string> memberNames = dataBank.Members.ConvertAll(ov => ov.Name);
				List<GasketSymbolType> symTypes = dataBank.Members.ConvertAll(ov => ov.SymbolType);
				// Every member gets type id 0 and an offset of 2*i bytes, so a bank of 3 members
				// is a 6-byte struct with members at 0, 2 and 4.
				List<uint> typeIds = memberNames.ConvertAll(name => 0u);
				List<uint> offsets = new List<uint>();
				for (int i = 0; i < memberNames.Count; i++)
				{
					offsets.Add((uint)(2 * i));		// in bytes, each member being 2 bytes
				}
				uint typeId = 0;
				isPass = isPass && Gasket.AddGlobalStructUnionType(dataBank.FileName, dataBank.Name, true, memberNames, symTypes, typeIds, offsets, (uint)(2 * memberNames.Count), out typeId) == PASSFAIL.PASS;
				// The returned type id is stored on the bank because the symbol loop below passes
				// it on; this loop must run first.
				dataBank.TypeId = typeId;
			}
			foreach (OneDataBank dataBank in _dataBankList)
			{
				// A bank symbol's address is its DataAddress, a word address in data RAM, not a
				// byte address.
				isPass = isPass && Gasket.AddGlobalSymbol(dataBank.FileName, dataBank.Name, GasketSymbolStorageClass.GSSC_None, GasketSymbolType.GST_Struct, GasketSymbolAddressMode.GSAM_None, dataBank.TypeId, (uint)dataBank.DataAddress) == PASSFAIL.PASS;
			}
			foreach (KeyValuePair<string, int> label in _labelAddress)
			{
				// A label after the last statement has address _image.Count, past every word, so
				// it gets no file (null).
				FileName fileName = (label.Value < _image.Count) ? _image[label.Value].FileName : null;
				isPass = isPass && Gasket.AddGlobalSymbol(fileName, label.Key, GasketSymbolStorageClass.GSSC_None, GasketSymbolType.GST_Label, GasketSymbolAddressMode.GSAM_None, 0, (uint)label.Value) == PASSFAIL.PASS;
			}
			for (int address = 0; address < _image.Count; address++)
			{
				// One line entry per code word; both words of a far form point at the line of the
				// statement they came from.
				isPass = isPass && Gasket.AddLineNumberEntry(_image[address].FileName, (uint)_image[address].LineNum, (uint)address) == PASSFAIL.PASS;
			}
			isPass = isPass && Gasket.WriteCodeImage(GasketTargetType.GTT_MC33816, code, code.Length) == PASSFAIL.PASS;
			isPass = isPass && Gasket.OutputElfDwarfFile(elfFileName, GasketTargetType.GTT_MC33816) == PASSFAIL.PASS;
			if (!isPass)
			{
				Gasket.Error("Unable to write ELF/DWARF file '" + elfFileName.Read() + "'", ErrorCode.WritingElfDwarfFileError);
			}
		}

		#region Preprocessing

		/// <summary>
		/// Adds the lines of a file, its includes' lines in their place, to the list
		/// </summary>
		private void Preprocess(FileName fileName, List<SourceLine> lines)
		{
			string[] fileLines;
			try
			{
				fileLines = File.ReadAllLines(fileName.Read());
			}
			catch
			{
				Gasket.Error("Unable to open source file '" + fileName.Read() + "' for reading", ErrorCode.ReadingPscFileCannotOpen);
				return;
			}

			// The #if state is local to this call. Each file, included ones too, gets one level of
			// #ifdef/#ifndef ... #else ... #endif and must close it before its end.
			bool inComment = false;
			bool inIf = false, inElse = false, isActive = true;
			int ifLineNum = 0;
			for (int index = 0; index < fileLines.Length; index++)
			{
				int lineNum = index + 1;
				string line = StripComments(fileLines[index], ref inComment).TrimEnd();
				// A trailing backslash joins the next physical line with a space, and the index
				// skips the lines consumed. For example, 'ld a' followed by a backslash and then
				// 'b' on the next line gives 'ld a  b', numbered as the first line.
				while (line.EndsWith("\\") && index + 1 < fileLines.Length)
				{
					line = line.Substring(0, line.Length - 1) + " " + StripComments(fileLines[++index], ref inComment).TrimEnd();
				}
				line = line.Trim();

				// Any line starting with '#' is a directive: group 1 holds the keyword and group 2
				// the rest.
				Match directive = Regex.Match(line, @"^#\s*(\w*)\s*(.*)$");
				if (!directive.Success)
				{
					// Kept only when active and non-empty. Lines are macro-expanded with the
					// defines known so far, so a #define only affects the lines after it.
					if (isActive && line.Length > 0)
					{
						lines.Add(new SourceLine { _text = Expand(line), _fileName = fileName, _lineNum = lineNum });
					}
					continue;
				}
				string keyword = directive.Groups[1].Value, rest = directive.Groups[2].Value;
				Match nameAndText = Regex.Match(rest, @"^(\w*)\s*(.*)$");
				string name = nameAndText.Groups[1].Value;
				// An include needs its name in double quotes with nothing after, as in '#include
				// "regs.psc"'.
				Match include = Regex.Match(rest, "^\"([^\"]+)\"\\s*(.*)$");
				// Inside an inactive branch, defines and includes are skipped. #ifdef, #else and
				// #endif are still read so the branch can close, and unknown directives are still
				// reported.
				if (!isActive && (keyword == "define" || keyword == "include"))
				{
					continue;
				}
				switch (keyword)
				{
					case "ifdef":
					case "ifndef":
						// Only one level is allowed: a second #ifdef before #endif is an error and
						// leaves the current state unchanged.
						if (inIf)
						{
							Gasket.Error("#" + keyword + " inside an #if", fileName, lineNum, ErrorCode.IfInsideIf);
							break;
						}
						if (name.Length == 0)
						{
							Gasket.Error("#" + keyword + " names no macro", fileName, lineNum, ErrorCode.IllFormedPreProc);
						}
						else if (nameAndText.Groups[2].Value.Length > 0)
						{
							Gasket.Error("text after #" + keyword + " " + name, fileName, lineNum, ErrorCode.BadPreProcTrailingText);
						}
						// Even after a missing-name or trailing-text error the #if is opened, so
						// its #else and #endif still pair with it.
						inIf = true;
						inElse = false;
						ifLineNum = lineNum;
						// #ifdef is active when the macro is defined and #ifndef when it is not;
						// the define test is compared with the keyword test.
						isActive = (FindDefine(name) != null) == (keyword == "ifdef");
						break;
					case "else":
					case "endif":
						// #else needs an open #if with no #else yet; #endif needs an open #if.
						if (!inIf || (inElse && keyword == "else"))
						{
							Gasket.Error("#" + keyword + " not after an #if", fileName, lineNum, (keyword == "else") ? ErrorCode.ElseNotAfterIf : ErrorCode.EndifNotAfterIf);
							break;
						}
						if (rest.Length > 0)
						{
							Gasket.Error("text after #" + keyword, fileName, lineNum, ErrorCode.BadPreProcTrailingText);
						}
						// For #else, inIf stays true, inElse becomes true and isActive flips. For
						// #endif, inIf and inElse clear and isActive becomes true because !inIf
						// holds.
						inElse = (keyword == "else");
						inIf = inElse;
						isActive = !inIf || !isActive;
						break;
					case "define":
						if (name.Length == 0)
						{
							Gasket.Error("#define names no macro", fileName, lineNum, ErrorCode.IllFormedPreProc);
						}
						else
						{
							// The text after the name is the macro text; AddDefine trims it and
							// rejects a second define of the same name.
							AddDefine(name, nameAndText.Groups[2].Value, fileName, lineNum);
						}
						break;
					case "include":
						// FindInclude runs only when the quoted form matched; a null from it means
						// no search directory held the file.
						FileName includeFile = include.Success ? FindInclude(fileName, include.Groups[1].Value) : null;
						if (!include.Success)
						{
							Gasket.Error("#include wants a file name in quotes", fileName, lineNum, ErrorCode.IllFormedInclude);
						}
						else if (include.Groups[2].Value.Length > 0)
						{
							Gasket.Error("text after #include \"" + include.Groups[1].Value + "\"", fileName, lineNum, ErrorCode.BadPreProcTrailingText);
						}
						else if (includeFile == null)
						{
							Gasket.Error("Unable to find include file '" + include.Groups[1].Value + "'", fileName, lineNum, ErrorCode.IncludeFileNoExist);
						}
						else
						{
							// Included lines enter the same list at this point, before the
							// including file's later lines. Their defines stay visible afterwards,
							// since _defineList is shared.
							Preprocess(includeFile, lines);
						}
						break;
					default:
						Gasket.Error("unknown preprocessor directive '#" + keyword + "'", fileName, lineNum, ErrorCode.IllFormedPreProc);
						break;
				}
			}
			// An #if left open is reported at the line of the #ifdef or #ifndef that opened it.
			if (inIf)
			{
				Gasket.Error("#if without #endif", fileName, ifLineNum, ErrorCode.EndIfMissing);
			}
		}

		/// <summary>
		/// Drops the // and /* */ comments of a line; inComment carries a /* */ over lines
		/// </summary>
		private static string StripComments(string line, ref bool inComment)
		{
			string result = "";
			int pos = 0;
			while (pos < line.Length)
			{
				if (inComment)
				{
					int end = line.IndexOf("*/", pos);
					if (end < 0)
					{
						break;
					}
					inComment = false;
					pos = end + 2;
					result += " ";
					continue;
				}
				int lineComment = line.IndexOf("//", pos);
				int blockComment = line.IndexOf("/*", pos);
				if (blockComment >= 0 && (lineComment < 0 || blockComment < lineComment))
				{
					result += line.Substring(pos, blockComment - pos);
					inComment = true;
					pos = blockComment + 2;
				}
				else
				{
					result += (lineComment < 0) ? line.Substring(pos) : line.Substring(pos, lineComment - pos);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// An include is looked for beside the including file, then in each -i= path in order
		/// </summary>
		private FileName FindInclude(FileName includingFile, string name)
		{
			// The including file's directory is searched first, then each -i path in command-line
			// order; the first existing file wins.
			FileName dir = new FileName(includingFile.Read());
			dir.StripToDir();
			List<string> dirList = new List<string> { dir.Read() };
			foreach (FileName searchPath in CmdLine._searchPathList)
			{
				dirList.Add(searchPath.Read());
			}
			foreach (string d in dirList)
			{
				FileName includeFile = new FileName(Path.Combine(d, name));
				if (includeFile.IsExist())
				{
					return includeFile;
				}
			}
			return null;
		}

		private void AddDefine(string name, string use, FileName fileName, int lineNum)
		{
			// A duplicate keeps the first definition and reports the later one; command-line
			// defines are added first, so a source #define of the same name is the one rejected.
			if (FindDefine(name) != null)
			{
				Gasket.Error("duplicate define '" + name + "'", fileName, lineNum, ErrorCode.DuplicateDefine);
				return;
			}
			_defineList.Add(new OneDefine(name, use.Trim(), fileName, lineNum));
		}

		private OneDefine FindDefine(string name)
		{
			// Exact string equality on Replace, so names that differ only in case are different
			// macros.
			return _defineList.Find(d => d.Replace == name);
		}

		/// <summary>
		/// Replaces each defined name, a whole word, by its text, until none is left
		/// </summary>
		private string Expand(string text)
		{
			// Makes up to 16 passes, each replacing every whole identifier that is a define by its
			// text, and stops when a pass changes nothing. With A defined as B and B as 5, 'jmpr
			// A' becomes 'jmpr B', then 'jmpr 5', then stays. Instruction names and labels are
			// identifiers too, so a define of that name replaces them.
			for (int pass = 0; pass < 16; pass++)
			{
				string expanded = Regex.Replace(text, @"\b[A-Za-z_]\w*\b", m =>
				{
					OneDefine define = FindDefine(m.Value);
					return (define == null) ? m.Value : define.Use;
				});
				if (expanded == text)
				{
					break;
				}
				text = expanded;
			}
			return text;
		}

		#endregion

		#region Parsing

		private void Parse(List<SourceLine> lines)
		{
			foreach (SourceLine line in lines)
			{
				// Statements end with ';'. The piece after the last ';' may hold only labels;
				// anything else there means a statement was not closed.
				string[] statements = line._text.Split(';');
				for (int i = 0; i < statements.Length; i++)
				{
					string statement = statements[i];
					Match label;
					// Each leading 'name:' defines a label. So 'a: b: jmpr x;' gives a and b the
					// same address, and a line holding only 'end:' still defines end.
					while ((label = _labelRe.Match(statement)).Success)
					{
						DefineLabel(label.Groups[1].Value, line);
						statement = statement.Substring(label.Length);
					}
					statement = statement.Trim();
					if (statement.Length == 0)
					{
						continue;
					}
					if (i == statements.Length - 1)
					{
						Gasket.Error("unrecognized text '" + statement + "' (missing ';'?)", line._fileName, line._lineNum, ErrorCode.UnrecognizedText);
						continue;
					}
					ParseStatement(statement, line);
				}
			}
		}

		private void DefineLabel(string name, SourceLine line)
		{
			// One label table serves all files; a second definition is reported and the first
			// keeps its place.
			if (_labelIndex.ContainsKey(name))
			{
				Gasket.Error("duplicate label '" + name + "'", line._fileName, line._lineNum, ErrorCode.DuplicateLabel);
				return;
			}
			// The index is the count of statements kept so far, which the next kept statement will
			// take. Declarations and statements that fail to encode add none, so the label falls
			// on the next real instruction.
			_labelIndex.Add(name, _opcodeList.Count);
			_labelLine.Add(name, line);
		}

		private void ParseStatement(string statement, SourceLine line)
		{
			// Fields are split on whitespace only; the first names the instruction or a
			// uint16/sint16 declaration.
			List<string> fieldList = new List<string>(Regex.Split(statement, @"\s+"));
			string name = fieldList[0];
			fieldList.RemoveAt(0);

			if (SolreTec.StrEqualsUns(name, "uint16") || SolreTec.StrEqualsUns(name, "sint16"))
			{
				DeclareVariable(fieldList, SolreTec.StrEqualsUns(name, "sint16") ? GasketSymbolType.GST_S16 : GasketSymbolType.GST_U16, line);
				return;
			}

			Instruction instruction = FindInstruction(name);
			if (instruction == null)
			{
				Gasket.Error("unrecognized instruction '" + name + "'", line._fileName, line._lineNum, ErrorCode.UnrecognizedInstruction);
				return;
			}
			OneOpcode opcode = new OneOpcode(line._fileName, line._lineNum, statement);
			opcode.FieldList = fieldList;
			// Only statements that encode cleanly are kept, so a bad statement takes no code
			// address. An extended statement is kept as a placeholder whose own word is never
			// emitted; Settle and BuildImage replace it using its FieldList and Label.
			if (Encode(opcode, instruction) == PASSFAIL.PASS)
			{
				if (instruction._isExtendedInstruction)
				{
					opcode.SmartJumpPlaceholder = true;
					// The instruction name must parse, ignoring case, as an
					// AshExtensionInstructions value. JUMP maps to jmpr/jmpf and every other value
					// to cwer/cwef.
					opcode.SmartJumpType = (AshExtensionInstructions)Enum.Parse(typeof(AshExtensionInstructions), instruction.Name, true);
				}
				_opcodeList.Add(opcode);
			}
		}

		/// <summary>
		/// uint16 NAME; / sint16 NAME; adds a member to the data bank of the source file
		/// </summary>
		private void DeclareVariable(List<string> fieldList, GasketSymbolType type, SourceLine line)
		{
			// Exactly one identifier is allowed; the error code separates none, too many, and a
			// bad name.
			if (fieldList.Count != 1 || !_nameRe.IsMatch(fieldList[0]))
			{
				Gasket.Error("a variable declaration wants one name", line._fileName, line._lineNum,
					fieldList.Count == 0 ? ErrorCode.TooFewParameters : fieldList.Count > 1 ? ErrorCode.ExtraParameter : ErrorCode.InvalidParameter);
				return;
			}
			// One bank per source file, matched by IsSameName, so a variable declared in an
			// included file goes to that file's bank. A new bank is named after RawName with
			// spaces removed and records where its first variable appears.
			OneDataBank dataBank = _dataBankList.Find(b => b.FileName.IsSameName(line._fileName));
			if (dataBank == null)
			{
				dataBank = new OneDataBank(line._fileName.RawName.Replace(" ", ""), line._fileName, line._lineNum);
				_dataBankList.Add(dataBank);
			}
			OneVariable ov;
			// AddMember fails on a name already in this bank, which is reported as a duplicate.
			if (dataBank.AddMember(fieldList[0], line._lineNum, type, out ov) != PASSFAIL.PASS)
			{
				Gasket.Error("duplicate variable '" + fieldList[0] + "'", line._fileName, line._lineNum, ErrorCode.DuplicateVarName);
			}
		}

		private Instruction FindInstruction(string name)
		{
			// Names compare through SolreTec.StrEqualsUns and the first match in file order wins;
			// null means the name is unknown.
			return _instructionList.Find(i => SolreTec.StrEqualsUns(i.Name, name));
		}

		/// <summary>
		/// The label field of a near form (and of the extended instructions) is a signed distance
		/// </summary>
		private static bool IsNear(Instruction instruction)
		{
			// The near names are matched with exact ==, so they must appear in the instruction
			// file spelled 'jmpr' and 'cwer', as NearName and BuildImage also use them.
			return instruction._isExtendedInstruction || instruction.Name == "jmpr" || instruction.Name == "cwer";
		}

		private static bool Fits(int val, int numBits, bool isSigned)
		{
			// For a 4-bit field the signed range is -8..7 and the unsigned range 0..15, so a
			// distance of 8 fails a 4-bit signed field.
			int min = isSigned ? -(1 << (numBits - 1)) : 0;
			int max = isSigned ? (1 << (numBits - 1)) - 1 : (1 << numBits) - 1;
			return val >= min && val <= max;
		}

		/// <summary>
		/// Puts the opcode bits and each field's bits into the opcode's word; a name is left
		/// to Resolve as a label fixup
		/// </summary>
		private PASSFAIL Encode(OneOpcode opcode, Instruction instruction)
		{
			List<string> fieldList = opcode.FieldList;
			// A wrong field count fails before any bits are set, with TooFewParameters or
			// ExtraParameter by direction.
			if (fieldList.Count != instruction.ParameterList.Count)
			{
				Gasket.Error(instruction.Name + " takes " + instruction.ParameterList.Count + " parameters: " + instruction._parametersStr, opcode.FileName, opcode.LineNum,
					fieldList.Count < instruction.ParameterList.Count ? ErrorCode.TooFewParameters : ErrorCode.ExtraParameter);
				return PASSFAIL.FAIL;
			}
			int numBits, bits, offset, val;
			int word = 0;
			// The opcode bits go to the top of the word, so a 4-bit opcode 1010 gives 0xA000. When
			// GetBits fails, as an extended instruction's may, the word starts at 0.
			if (instruction.GetBits(out numBits, out bits) == PASSFAIL.PASS)
			{
				word = bits << (WORD_BITS - numBits);
			}
			for (int i = 0; i < fieldList.Count; i++)
			{
				Parameter parameter = instruction.ParameterList[i];
				parameter.GetBits(out numBits, out offset, out bits);
				string field = fieldList[i];
				// A field is tried first as a named choice of its parameter, then as a number,
				// then as an identifier left as a fixup; anything else is an error.
				if (parameter.StringCombinationList.Count > 0)
				{
					StringCombination stringCombination = parameter.StringCombinationList.Find(s => SolreTec.StrEqualsUns(s.Name, field));
					if (stringCombination == null)
					{
						Gasket.Error("'" + field + "' is no " + parameter.Name + " of " + instruction.Name, opcode.FileName, opcode.LineNum, ErrorCode.InvalidParameter);
						return PASSFAIL.FAIL;
					}
					stringCombination.GetVal(out val);
				}
				else if (ParseNumber(field, out val) == PASSFAIL.PASS)
				{
					// Signedness follows the instruction: every number in a near instruction's
					// fields is checked as signed, and in any other instruction as unsigned.
					if (!Fits(val, numBits, IsNear(instruction)))
					{
						Gasket.Error("value '" + field + "' does not fit the " + numBits + "-bit " + parameter.Name + " of " + instruction.Name, opcode.FileName, opcode.LineNum, ErrorCode.MaxValueExceeded);
						return PASSFAIL.FAIL;
					}
				}
				else if (_nameRe.IsMatch(field))
				{
					// One fixup per word is recorded, and its field is encoded as 0 for Resolve to
					// OR the value into. Near and extended references are marked CODE_LABEL,
					// meaning a distance; others stay UNKNOWN until Resolve finds a variable or a
					// code label.
					opcode.SetLabel(field, i, offset, numBits);
					opcode.LabelFixupPending = true;
					opcode._fixupType = IsNear(instruction) ? FixupType.CODE_LABEL : FixupType.UNKNOWN;
					val = 0;
				}
				else
				{
					Gasket.Error("'" + field + "' is no " + parameter.Name + " of " + instruction.Name, opcode.FileName, opcode.LineNum, ErrorCode.InvalidParameter);
					return PASSFAIL.FAIL;
				}
				// The value is masked to the field width before shifting: -3 in a 4-bit field at
				// offset 4 becomes 0xD << 4 = 0xD0.
				word |= (val & ((1 << numBits) - 1)) << offset;
			}
			opcode.SetOpcodeVal(word);
			return PASSFAIL.PASS;
		}

		/// <summary>
		/// A number is decimal, 0x hex or 0b binary, with an optional leading minus
		/// </summary>
		private static PASSFAIL ParseNumber(string str, out int val)
		{
			val = 0;
			// The minus sign is stripped, the digits parsed, and the result negated, so '-0b101'
			// gives -5. Binary takes 1 to 31 digits; decimal and hex go to SolreTec. On FAIL val
			// stays 0.
			bool isNegative = str.StartsWith("-");
			string digits = isNegative ? str.Substring(1) : str;
			PASSFAIL result = PASSFAIL.FAIL;
			if (Regex.IsMatch(digits, "^0[bB][01]{1,31}$"))
			{
				val = Convert.ToInt32(digits.Substring(2), 2);
				result = PASSFAIL.PASS;
			}
			else if (SolreTec.IsDec(digits) || SolreTec.IsHex(digits))
			{
				result = SolreTec.GetDecOrHexInt(digits, out val);
			}
			val = isNegative ? -val : val;
			return result;
		}

		#endregion

		#region Labels

		/// <summary>
		/// Each JUMP / CREATE_WAIT_ENTRY takes the near form while its label's distance fits the
		/// near form's field, else the far form's two words; repeated until the layout is stable
		/// </summary>
		private void Settle()
		{
			// Each pass lays out addresses with the current far set, then measures every
			// still-near extended statement. Any whose distance no longer fits goes far and forces
			// another pass, since its extra word moves later addresses. The far set only grows, so
			// the loop ends after at most one pass per extended statement plus one.
			bool isChanged = true;
			while (isChanged)
			{
				isChanged = false;
				_addressList.Clear();
				int address = 0;
				foreach (OneOpcode opcode in _opcodeList)
				{
					_addressList.Add(address);
					address += _farSet.Contains(opcode) ? 2 : 1;
				}
				_addressList.Add(address);		// where a label after the last statement stands

				for (int i = 0; i < _opcodeList.Count; i++)
				{
					OneOpcode opcode = _opcodeList[i];
					int labelIndex;
					// A statement with no label, or with a label never defined, stays near;
					// Resolve reports the undefined label.
					if (opcode.SmartJumpPlaceholder && !_farSet.Contains(opcode) && opcode.Label != null && _labelIndex.TryGetValue(opcode.Label, out labelIndex))
					{
						// Distance is the target's address minus this statement's address: a jump
						// at 10 to a label at 5 gives -5.
						opcode.LabelDistance = _addressList[labelIndex] - _addressList[i];
						int numBits, offset, bits;
						// The width comes from the first parameter of jmpr or cwer, the field that
						// will hold the distance; with an 8-bit field a distance of 130 goes far.
						FindInstruction(NearName(opcode)).ParameterList[0].GetBits(out numBits, out offset, out bits);
						if (!Fits(opcode.LabelDistance, numBits, true))
						{
							_farSet.Add(opcode);
							isChanged = true;
						}
					}
				}
			}
		}

		private static string NearName(OneOpcode opcode)
		{
			return (opcode.SmartJumpType == AshExtensionInstructions.JUMP) ? "jmpr" : "cwer";
		}

		/// <summary>
		/// One opcode per code word: each extended statement becomes its near form, or its far
		/// form ldjr1|ldjr2 label; jmpf|cwef jr ...
		/// </summary>
		private void BuildImage()
		{
			// Label addresses come from Settle's last pass, whose layout matches _farSet, so they
			// agree with the words emitted below.
			foreach (KeyValuePair<string, int> label in _labelIndex)
			{
				_labelAddress.Add(label.Key, _addressList[label.Value]);
			}
			foreach (OneOpcode opcode in _opcodeList)
			{
				if (!opcode.SmartJumpPlaceholder)
				{
					_image.Add(opcode);
					continue;
				}
				// fields: label jr [condition row]
				List<string> fieldList = opcode.FieldList.GetRange(2, opcode.FieldList.Count - 2);
				if (_farSet.Contains(opcode))
				{
					// Far form: 'L jr1 c r' gives the two words 'ldjr1 L' and 'jmpf jr1 c r' (cwef
					// for a wait entry). Resolve gives the ldjr word the absolute label address.
					AddImageWord(opcode, "ld" + opcode.FieldList[1], new List<string> { opcode.FieldList[0] });
					fieldList.Insert(0, opcode.FieldList[1]);
					AddImageWord(opcode, (opcode.SmartJumpType == AshExtensionInstructions.JUMP) ? "jmpf" : "cwef", fieldList);
				}
				else
				{
					// Near form: 'L jr1 c r' gives the single word 'jmpr L c r' (or cwer),
					// dropping the jr field. Resolve fills its label field with the distance.
					fieldList.Insert(0, opcode.FieldList[0]);
					AddImageWord(opcode, NearName(opcode), fieldList);
				}
			}
		}

		private void AddImageWord(OneOpcode statement, string instructionName, List<string> fieldList)
		{
			// Each emitted word is a new opcode carrying the statement's file, line and text. An
			// encode failure is reported, but the word is still added, so addresses stay as Settle
			// laid them out.
			OneOpcode opcode = new OneOpcode(statement.FileName, statement.LineNum, statement.Text);
			opcode.FieldList = fieldList;
			Encode(opcode, FindInstruction(instructionName));
			_image.Add(opcode);
		}

		/// <summary>
		/// Fills each pending field: a variable's data address, a label's code address, or for
		/// a near form the label's signed distance
		/// </summary>
		private void Resolve()
		{
			for (int address = 0; address < _image.Count; address++)
			{
				OneOpcode opcode = _image[address];
				if (!opcode.LabelFixupPending)
				{
					continue;
				}
				// Near fields hold a distance and look up code labels only; other fields look for
				// a variable first, in bank order, then for a code label.
				bool isDistance = (opcode._fixupType == FixupType.CODE_LABEL);
				int val = -1;
				foreach (OneDataBank dataBank in _dataBankList)
				{
					OneVariable ov;
					int offset = dataBank.FindMemberOffset(opcode.Label, out ov);
					if (!isDistance && offset >= 0)
					{
						// A variable's value is its bank's DataAddress plus its offset: member 2
						// of a bank at 3 gives 5.
						val = dataBank.DataAddress + offset;
						opcode._fixupType = FixupType.DATA_VARIABLE;
						break;
					}
				}
				if (opcode._fixupType != FixupType.DATA_VARIABLE)
				{
					if (!_labelAddress.TryGetValue(opcode.Label, out val))
					{
						Gasket.Error("unable to resolve label '" + opcode.Label + "'", opcode.FileName, opcode.LineNum, ErrorCode.UnableToResolveLabel);
						continue;
					}
					opcode._fixupType = FixupType.CODE_LABEL;
					// A distance is measured from this word's own address: jmpr at 12 to a label
					// at 4 gives -8.
					val -= isDistance ? address : 0;
				}
				// Width and signedness are checked again with the final value; an 8-bit signed
				// distance must lie in -128..127.
				if (!Fits(val, opcode.LabelNumBits, isDistance))
				{
					Gasket.Error("'" + opcode.Label + "' does not fit the " + opcode.LabelNumBits + "-bit field" + (isDistance ? ": distance " + val : ""),
						opcode.FileName, opcode.LineNum, isDistance ? ErrorCode.JumpTooFar : ErrorCode.MaxValueExceeded);
					continue;
				}
				// The value is ORed into the field Encode left at 0, masked to its width: -8 in 8
				// bits becomes 0xF8.
				opcode.SetOpcodeVal(opcode.Opcode | ((val & ((1 << opcode.LabelNumBits) - 1)) << opcode.LabelOffset));
				opcode.LabelFixupPending = false;
			}
		}

		#endregion
	}
}
