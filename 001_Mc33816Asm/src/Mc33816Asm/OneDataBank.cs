using System;
using System.Collections.Generic;
using GasketAsmLib;

namespace Mc33816Asm
{
	/// <summary>
	/// Represents one data bank.
	/// Also known as an SOA struct
	/// </summary>
	internal class OneDataBank
	{
		// name with no spaces - we create our own
		private string _name;

		// variables in this SOA
		private List<OneVariable> _members = new List<OneVariable>();

		// where name defined
		private FileName _fileName;
		private int _lineNum;

		private uint _typeId;

		// first data RAM address of the bank; banks follow one another in data RAM
		private int _dataAddress;

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public List<OneVariable> Members
		{
			get
			{
				return _members;
			}
		}

		public FileName FileName
		{
			get
			{
				return _fileName;
			}
		}

		public int LineNum
		{
			get
			{
				return _lineNum;
			}
		}

		public uint TypeId
		{
			get
			{
				return _typeId;
			}
			set
			{
				_typeId = value;
			}
		}

		public int DataAddress
		{
			get
			{
				return _dataAddress;
			}
			set
			{
				_dataAddress = value;
			}
		}

		/// <summary>
		/// The file name is copied into a new FileName, so later changes to the caller's object do
		/// not move this record.
		/// </summary>
		public OneDataBank(string name, FileName fileName, int lineNum)
		{
			_name = name;
			_fileName = new FileName(fileName.Read());
			_lineNum = lineNum;
			_typeId = 0;
		}

		public PASSFAIL AddMember(string name, int line, GasketSymbolType type, out OneVariable ov)
		{
			ov = null;

			OneVariable foundMember;
			// Names must be unique within a bank; a repeat fails and ov stays null.
			int offset = FindMemberOffset(name, out foundMember);
			if (offset != -1)
			{
				return PASSFAIL.FAIL;
			}

			// note both params... says size is 1
			ov = new OneVariable(name, type, (type == GasketSymbolType.GST_S16) ? "sint16" : "uint16", _fileName, line, _members.Count, 1, 0);
			_members.Add(ov);
			return PASSFAIL.PASS;
		}

		public int FindMemberOffset(string name, out OneVariable found)
		{
			found = null;

			int index = 0;
			foreach (OneVariable o in _members)
			{
				if (o.Name == name)
				{
					found = o;
					return index;
				}

				index++;
			}

			return -1;
		}
	}
}
