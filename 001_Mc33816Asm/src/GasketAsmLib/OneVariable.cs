namespace GasketAsmLib
{
	/// <summary>
	/// One 16-bit variable, a member of a data bank (OneDataBank.AddMember).
	/// </summary>
	internal class OneVariable
	{
		private string _name;
		private GasketSymbolType _symbolType;
		private string _typeName;
		private FileName _fileName;
		private int _lineNum;
		private int _offset;		// member index within its data bank
		private int _size;
		private int _typeId;

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string TypeName
		{
			get
			{
				return _typeName;
			}
		}

		public GasketSymbolType SymbolType
		{
			get
			{
				return _symbolType;
			}
		}

		public OneVariable(string name, GasketSymbolType symbolType, string typeName, FileName fileName, int lineNum, int offset, int size, int typeId)
		{
			_name = name;
			_symbolType = symbolType;
			_typeName = typeName;
			_fileName = fileName;
			_lineNum = lineNum;
			_offset = offset;
			_size = size;
			_typeId = typeId;
		}
	}
}
