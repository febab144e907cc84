/*
 * Reads the instruction set from an XML file in the executable's directory into Instruction
 * objects, each with its parameters and their named value choices. Every opcode, parameter and
 * choice code is checked as it is read, and any failure ends the load with a fatal error naming
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mc33816Asm
{
	/// <summary>
	/// Boots the instruction set from Mc33816Instructions.xml, the file beside the executable.
	/// </summary>
	class InstructionSet
	{
		public static List<Instruction> Load()
		{
			FileName xmlFileName = new FileName(FileName.ExeDir.Read() + "Mc33816Instructions.xml");
			List<Instruction> instructionList = new List<Instruction>();
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(xmlFileName.Read());
				int numBits, bits, offset, val;
				foreach (XmlElement ie in doc.DocumentElement.SelectNodes("instruction"))
				{
					Instruction instruction = new Instruction(ie.GetAttribute("name"), ie.GetAttribute("opcode"), ie.GetAttribute("parameters"),
						ie.GetAttribute("full_name"), ie.GetAttribute("extended") == "true");
					// Extended instructions are exempt from the opcode check; the assembler never
					// emits them as they stand.
					if (!instruction._isExtendedInstruction && instruction.GetBits(out numBits, out bits) != PASSFAIL.PASS)
					{
						throw new Exception("invalid opcode of instruction '" + instruction.Name + "'");
					}
					// ie["syntax"] is null when that child element is missing, so InnerText throws
					// and the catch reports the file as broken; the same holds for example.
					instruction.AddSyntax(ie["syntax"].InnerText);
					instruction.AddExample(ie["example"].InnerText);

					foreach (XmlElement pe in ie.SelectNodes("parameter"))
					{
						Parameter parameter = new Parameter(pe.GetAttribute("type"), pe.GetAttribute("offset"), pe.GetAttribute("arg_name"),
							pe.GetAttribute("string_references"), pe.GetAttribute("always_bits"));
						if (parameter.GetBits(out numBits, out offset, out bits) != PASSFAIL.PASS)
						{
							throw new Exception("invalid parameter '" + parameter.Name + "' of instruction '" + instruction.Name + "'");
						}
						parameter.AddSyntax(pe.GetAttribute("syntax"));

						foreach (XmlElement se in pe.SelectNodes("StringCombination"))
						{
							// kept as the digits after the 0b, as the -verb=9 listing shows them
							string code = se.GetAttribute("code");
							StringCombination stringCombination = new StringCombination(se.GetAttribute("name"), code.StartsWith("0b") ? code.Substring(2) : code,
								se.GetAttribute("description"), se.GetAttribute("warning"), se.GetAttribute("duplicate") == "true");
							// Encode calls GetVal without checking its result, so every choice
							// code is validated here.
							if (stringCombination.GetVal(out val) != PASSFAIL.PASS)
							{
								throw new Exception("invalid code of '" + stringCombination.Name + "' of instruction '" + instruction.Name + "'");
							}
							parameter.AddStringCombination(stringCombination);
						}
						instruction.AddParameter(parameter);
					}
					instructionList.Add(instruction);
				}
			}
			catch (Exception ex)
			{
				// Any exception from loading the XML or from the checks above arrives here, and
				// its message is reported.
				Gasket.FatalError("instruction set file '" + xmlFileName.Read() + "' is broken: " + ex.Message, ErrorCode.InternalError, false);
			}
			return instructionList;
		}
	}
}
