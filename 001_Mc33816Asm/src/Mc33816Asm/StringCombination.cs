using System;
using System.Windows.Forms;

namespace Mc33816Asm
{
	//-----------------------------------------------------------
	//	A StringCombination is one option for a "parameter".
	//
	//	An Instruction may have zero, one or more Parameters (ParameterList).
	//
	//	Parameters may have one or more StringCombination (StringCombinationList).
	//
	//		Each StringCombination has:
	//
	//			A human-readable ID name, e.g. "TDMCC1"
	//
	//			A code, e.g. "0b0001" (represented as a string)
	//
	//			Eventually, this StringCombination "code" will be turned into the bits that make up an opcode
	//
	//			At any particular time, only one of the StringCombinations will be active within a parameter
	//
	//			If the user changes them, the StringCombination.code within the parameter gets changed
	//
	//	There can be two StringCombinations that map to the same code, e.g. "DMAC3A" and "DMAC3B" both map to "0b11 (code)".
	//	When we see these StringCombinations in the GUI, we translate from one name to the other, they're interchangable.
	//
	// From the XML file, here is a Parameter, with two StringCombinations:
	//
	// <parameter type="enum_3bit" offset="0" arg_name="DTH Index" string_references="9">
	//		<StringCombination name="DTH0" code="0b000" iotype="generic" description="Setting for DTH index 0"/>
	//		<StringCombination name="DTH1" code="0b001" iotype="generic" description="Setting for DTH index 1"/>
	//		<StringCombinations  ....
	//  </parameter>
	// 
	// <StringCombination
	//      name = "DMAC3A"
	//      code="0b11"
	//      iotype="generic"
	//      description="Map to code 0b11 (UART Data Register Empty DMA Request)"
	//      warning="used by MC33816 version 1.1 or greater only"
	// />
	//-----------------------------------------------------------
	public class StringCombination
	{
		// what user sees
		private string _nameStr;                       // "111"

		// is this a duplicate like "DMAC3A"?
		public bool _isDuplicate;

		// version that's saved in memory
		private string _codeStr;// "0b1110"
		/// <summary>
		/// The placeholder stays whenever the constructor gets an empty or invalid description, so
		/// the tooltip and help table always have text.
		/// </summary>
		private string _descriptionStr = "MISSING DESCRIPTION STRING";
		private string _warningStr;

		public string Name
		{
			get
			{
				return (_nameStr);
			}
		}

		public bool Duplicate
		{
			get
			{
				return (_isDuplicate);
			}
		}

		public string Code
		{
			get
			{
				return (_codeStr);
			}
		}

		public string Description
		{
			get
			{
				return _descriptionStr;
			}
		}

		public string Warning
		{
			get
			{
				return (_warningStr);
			}
		}

		/// <summary>
		/// StringCombination Constructor
		/// </summary>
		/// <param name="nameStr">used in GUI, e.g. "DTH4"</param>
		/// <param name="codeStr">stored in file, e.g. "0b0100"</param>
		/// <param name="descriptionStr">used for tool tip, e.g. "Setting for DTH index 4"</param>
		public StringCombination(string nameStr, string codeStr, string descriptionStr, string warningStr, bool isDuplicate)
		{
			// The code is kept as text; GetVal parses it on demand, so a bad code is found only
			// then.
			_nameStr = nameStr;
			_codeStr = codeStr;

			if (SolreTec.IsValidStr(descriptionStr))
			{
				_descriptionStr = descriptionStr;
			}

			if (SolreTec.IsValidStr(warningStr))
			{
				_warningStr = warningStr;
			}

			// Duplicates are aliases for a code already listed; the help table leaves them out.
			_isDuplicate = isDuplicate;
		}

		//---------------------------------------------------
		// Print StringCombination to the console.
		//---------------------------------------------------
		public void Print(int num)
		{
			//  Print instruction description

			string str = String.Format
				("  {0,-10} {1,-16}",
					_nameStr,
					_codeStr);

			Console.Out.WriteLine("        " + num.ToString("D2") + str);
		}

		// Get _codeStr as an int
		public PASSFAIL GetVal(out int val)
		{
			PASSFAIL result = PASSFAIL.FAIL;
			val = 0;

			if (_codeStr != null && _codeStr.Length >= 1)
			{
				try
				{
					// Parsed as base 2, after the "0b" prefix if there is one; on a parse failure
					// the result is FAIL and val stays 0, so check the result before using val.
					val = Convert.ToInt32(_codeStr.StartsWith("0b") ? _codeStr.Substring(2) : _codeStr, 2);
					result = PASSFAIL.PASS;
				}
				catch { }
			}

			return result;
		}

		public void ReplaceFieldValue(string newValue)
		{
			// Replaces the stored code text; nothing here validates the new value, and a bad one
			// is found only when GetVal is next called.
			_codeStr = newValue;
		}
	}
}
