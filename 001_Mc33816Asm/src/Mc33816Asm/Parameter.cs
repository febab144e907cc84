using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mc33816Asm
{
	/// <summary>
	/// One operand field of an instruction: its type and width, bit offset in the word, display
	/// name and the list of named options it accepts.
	/// </summary>
	public class Parameter
	{
		private string _typeStr;                       // enum_3bit
		public string _offsetStr;                      // 0
		public string _argumentNameStr;                // DTH index
		public string _stringNumberStr;                // 0
		public string _syntaxStr;
		public string _alwaysBitsStr;

		public string Type
		{
			get
			{
				return (_typeStr);
			}
		}

		public string Name
		{
			get
			{
				if (_argumentNameStr == null)
				{
					return "INVALID";
				}

				return _argumentNameStr;
			}

		}

		public List<StringCombination> StringCombinationList
		{
			get
			{
				return _stringCombinationList;
			}
		}

		private List<StringCombination> _stringCombinationList = new List<StringCombination>();


		//---------------------------------------------------
		// C'tor
		//
		//  typeStr - field type / bit width, e.g. enum_3bit
		//  offsetStr - bit offset within the word
		//  argumentNameStr - user-friendly name
		//  stringNumberStr - string reference number
		//  alwaysBitsStr - bit pattern for "always" statements
		//---------------------------------------------------
		public Parameter(string typeStr, string offsetStr, string argumentNameStr, string stringNumberStr, string alwaysBitsStr)
		{
			_typeStr = typeStr;
			_offsetStr = offsetStr;
			// Only the name is trimmed, because it is matched and printed as display text.
			_argumentNameStr = (argumentNameStr == null) ? null : argumentNameStr.Trim();
			_stringNumberStr = stringNumberStr;
			_alwaysBitsStr = alwaysBitsStr;
		}


		//--------------------------------------------------------
		// GetBits - Extract offset, and number of bits from string.
		//--------------------------------------------------------
		public PASSFAIL GetBits
		(
			out int numBits,        //  How many bits
			out int offset,         //  bit number within the word 
			out int alwaysBitPattern//  Used with "always" statement.
		)
		{
			//  Default return is fail
			numBits = -1;
			offset = -1;
			alwaysBitPattern = -1;

			//  Check to see if it's an "always" statement (i.e. turning a bit on or off)
			if (_typeStr != null && _typeStr == "always")
			{
				// An "always" entry carries a fixed binary pattern instead of a user choice; a
				// non-binary pattern fails before the offset is read.
				try
				{
					alwaysBitPattern = Convert.ToInt32(_alwaysBitsStr, 2);
				}

				// fail
				catch
				{
					return (PASSFAIL.FAIL);
				}
			}

			// bit offset, e.g. "15"
			if ((_offsetStr != null) && (_offsetStr.Length > 0))
			{
				// The offset is decimal, unlike the binary opcode and code strings, so "15" means
				// bit 15.
				try
				{
					offset = Convert.ToInt32(_offsetStr, 10);
				}

				// fail
				catch
				{
					return (PASSFAIL.FAIL);
				}
			}

			// fail
			else
			{
				// A missing offset fails every parameter, "always" entries included.
				return (PASSFAIL.FAIL);
			}

			//  If all we care about is the bit pattern (like in "always" statements),
			//  we don't need to worry about the bit width.

			if (_typeStr == "enum_1bit")
			{
				// Any type not listed below leaves numBits at -1 and is handled by the fallback
				// that follows.
				numBits = 1;
			}
			else if (_typeStr == "enum_2bit")
			{
				numBits = 2;
			}
			else if (_typeStr == "enum_3bit")
			{
				numBits = 3;
			}
			else if (_typeStr == "enum_4bit")
			{
				numBits = 4;
			}
			else if (_typeStr == "enum_5bit")
			{
				numBits = 5;
			}
			else if (_typeStr == "enum_6bit")
			{
				numBits = 6;
			}
			else if (_typeStr == "num_2bit")
			{
				numBits = 2;
			}
			else if (_typeStr == "num_4bit")
			{
				numBits = 4;
			}
			else if (_typeStr == "num_5bit")
			{
				numBits = 5;
			}
			else if (_typeStr == "num_6bit")
			{
				numBits = 6;
			}
			else if (_typeStr == "num_8bit")
			{
				numBits = 8;
			}
			else if (_typeStr == "num_10bit")
			{
				numBits = 10;
			}

			//  HACK - if there's a "statement" in the XML file
			//  instead of a argument.
			if (numBits < 0)
			{
				// Width then comes from the length of the fixed bit string, e.g. "101" gives 3.
				if ((_alwaysBitsStr != null) && (_alwaysBitsStr.Length > 0))
				{
					try
					{
						numBits = _alwaysBitsStr.Length;
					}

					// fail
					catch
					{
						return (PASSFAIL.FAIL);
					}

					return (PASSFAIL.PASS);
				}
				else
				{
					// An unknown type with no fixed bits cannot be sized, so it fails.
					return (PASSFAIL.FAIL);
				}
			}

			return (PASSFAIL.PASS);
		}

		public void AddSyntax(string syntaxStr)
		{
			_syntaxStr = syntaxStr;
		}

		//--------------------------------------------------------
		// Called during boot of data structures
		public void AddStringCombination(StringCombination stringCombination)
		{
			_stringCombinationList.Add(stringCombination);
		}

		//--------------------------------------------------------
		// Print
		//  Prints the parameter and its string combinations to the console
		//--------------------------------------------------------
		public void Print(int parameterNum)
		{
			//  Print parameter description
			string str = String.Format
				("  {0,-10} {1,-16} {2,4} {3,-20}",
					_typeStr,
					_offsetStr,
					_argumentNameStr,
					_stringNumberStr);

			// Indented four spaces to nest under the owning instruction's line.
			Console.Out.WriteLine("    " + parameterNum.ToString("D2") + str);

			//  Print string combinations
			int num = 0;
			foreach (StringCombination stringCombination in _stringCombinationList)
			{
				stringCombination.Print(num++);
			}
		}


	}
}
