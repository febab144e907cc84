using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mc33816Asm
{
	/// <summary>
	/// One instruction definition: name, binary opcode string, parameter summary and full name,
	/// plus syntax and example text filled in later through AddSyntax and AddExample.
	/// </summary>
	public class Instruction
	{
		public string _nameStr;                        // INTZTC
		public string _opcodeStr;                      // "1100000000000001"
		public string _parametersStr;                  // n_8bit 8
		public string _fullNameStr;                    // Interrupt on DTH Timeout
		public string _syntaxStr;                      // Syntax
		public string _exampleStr;                     // Example
		public bool _isExtendedInstruction;

		/// <summary>
		/// Falls back to "INVALID" so callers that print or compare names never see null.
		/// </summary>
		public string Name
		{
			get
			{
				if (_nameStr == null)
				{
					return "INVALID";
				}

				return _nameStr;
			}

		}

		public List<Parameter> ParameterList
		{
			get
			{
				return _parameterList;
			}
		}

		private List<Parameter> _parameterList = new List<Parameter>();


		/// <summary>
		/// Parameters are not taken here; they are appended afterwards with AddParameter, in field
		/// order, because GetFieldToolTipText matches a field number against that list position.
		/// </summary>
		public Instruction(string nameStr, string opcodeStr, string parameterStr, string fullNumeStr, bool isExtendedInstruction)
		{
			_nameStr = nameStr;
			_opcodeStr = opcodeStr;
			_parametersStr = parameterStr;
			_fullNameStr = fullNumeStr;
			_isExtendedInstruction = isExtendedInstruction;
		}

		public void AddSyntax(string syntaxStr)
		{
			_syntaxStr = syntaxStr;
		}

		public void AddExample(string exampleStr)
		{
			_exampleStr = exampleStr;
		}

		public void AddParameter(Parameter parameter)
		{
			_parameterList.Add(parameter);
		}

        //------------------------------------------------------------------------
        // GetBits - Extract bit pattern out of opecode.
        //------------------------------------------------------------------------
        public PASSFAIL GetBits
            (out int numBits, out int bitPattern)
        {
            //  Default return is fail
            numBits = -1;
            bitPattern = -1;

            //  opcodeStr like:  "1100000000000001"
            if ((_opcodeStr != null) && (_opcodeStr.Length > 0))
            {
                // The string length is the opcode width, so leading zeros count: "0011" gives 4
                // bits with pattern 3.
                numBits = _opcodeStr.Length;     // length of this opcode string
                try                              // convert to bit pattern
                {
                    // Base-2 parse; any character other than 0 or 1, or more than 32 digits,
                    // throws and the method returns FAIL with both outputs left at -1.
                    bitPattern = Convert.ToInt32(_opcodeStr, 2);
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
                return (PASSFAIL.FAIL);
            }

            return (PASSFAIL.PASS);
        }

        //------------------------------------------------------------------------
        //  Print
        //  Prints the instruction and its parameters to the console
        //------------------------------------------------------------------------
        public void Print(int opcodeNum)
        {
            //  Print instruction description
            string str = String.Format
                ("  {0,-10} {1,-16} {2,4} {3,-20}",
                    _nameStr,
                    _opcodeStr,
                    _parametersStr,
                    _fullNameStr);

            // Two-digit index first, e.g. 7 prints as "07", so rows line up in the console
            // listing.
            Console.Out.WriteLine(opcodeNum.ToString("D2") + str);

            //  Print parameters
            int parameterNum = 0;
            foreach (Parameter parameter in _parameterList)
            {
                parameter.Print(parameterNum++);
            }
        }

        //------------------------------------------------------------------------
        // GetFieldToolTipText
        //
        //  FieldNum is the index of the parameter of the instruction, e.g.:
        //      0 <DTH index>         0-7
        //      1 <Command>           0-3
        //      2 <Data Index>        0-3, 5-127, 0x0,0x5-0x7f
        //      3 <LoadValueA,B or C> 0-255
        //      4 <Flag>              0-1
        //
        //       FieldStr is the string that's active in the UI
        //       It is matched against the parameter's StringCombinationList
        //
        // return - tip + Example
        //------------------------------------------------------------------------
        public string GetFieldToolTipText(int fieldNum, string fieldStr)
        {
            // default
            string tip = "";

            // valid field chosen
            if ((fieldNum >= 0) && SolreTec.IsValidStr(fieldStr))
            {
                // For each parameter, exit loop with tip str
                int parameterNum = 0;
                // parameterNum counts list position, so fieldNum 2 selects the third parameter
                // added.
                foreach (Parameter parameter in _parameterList)
                {
                    // is this the one the user finished editing?
                    if (fieldNum == parameterNum)
                    {
                        // get syntax e.g. DTH index n_3bit 	0 1 2 3 4 5 6 7 
                        string syntaxStr = parameter._syntaxStr;

                        // Exit if no def
                        if (!SolreTec.IsValidStr(syntaxStr))
                        {
                            // A parameter without syntax leaves tip empty, which drops through to
                            // the whole-instruction tooltip below.
                            break;
                        }

                        // PARAMETER: DTH index 
                        tip = "PARAMETER: " + parameter._argumentNameStr + Environment.NewLine;
                        tip += Environment.NewLine;

                        // DTH index n_3bit 	0 1 2 3 4 5 6 7 
                        tip += syntaxStr + Environment.NewLine;
                        tip += Environment.NewLine;

                        // table defining entries
                        foreach (StringCombination stringCombination in parameter.StringCombinationList)
                        {
                            // get text to make item equal what user chose
                            if (SolreTec.StrEqualsUns(fieldStr, stringCombination.Name))
                            {
                                // Only the combination whose name matches the UI text is listed;
                                // if nothing matches, the tip still holds the parameter heading
                                // and syntax.
                                tip += stringCombination.Name + ":  " + stringCombination.Description + Environment.NewLine;
                            }
                        }

                        // break from main parameter if
                        break;
                    }

                    // keep track of which field we are looking at
                    parameterNum++;
                }
            }

            // if no detailed entry tool tip, use whole instruction
            if (!SolreTec.IsValidStr(tip))
            {
                // syntax of whole instruction
                string str = _syntaxStr.Trim();
                // _syntaxStr must have been set by AddSyntax before this fallback runs; Trim is
                // called on it directly.
                tip = SolreTec.WordWrap(str, 80);

                // add example
                if (SolreTec.IsValidStr(_exampleStr))
                {
                    tip += Environment.NewLine + "EXAMPLE:" + Environment.NewLine + _exampleStr;
                }
            }

            // Trim removes the trailing newline left by the last appended line.
            return (tip.Trim());
        }
	}
}
