using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mc33816Asm
{
	/// <summary>
	/// Writes one XML help topic per instruction, plus one file gathering every example.
	/// </summary>
	class CreateHelp
	{
		private enum TextStyle
		{
			Normal,
			Bold,
			Standout,
			Example
		}

		/// <summary>
		/// Counts how many times the text "Entry" is styled; it is static, so the count carries
		/// across every CreateHelp instance and every Create call.
		/// </summary>
		public static int BkpntCnt = 0;


		/// <summary>
		/// Convert instructions to one xml file for each instruction
		/// </summary>
		/// <param name="instructionList"></param>
		/// <param name="createFileDir"></param>
		public void Create(List<Instruction> instructionList, FileName createFileDir)
		{
			// one xml file for each instruction, plus example file
			FileName xmlFileName;
			foreach (Instruction instruction in instructionList)
			{
				// clear it
				xmlFileName = new FileName(createFileDir.Read());

				// set name "File=MyDir_mdmov.txt
				xmlFileName.AddToName(createFileDir, "_" + instruction._nameStr + ".xml");

				// Topic files are written before the examples file, so a failure in one topic
				// stops the run before AllExamples.psc exists.
				CreateOne(instruction, xmlFileName);
			}

			//	Create the examples output (PSC file)
            // for the psc file, we use the path plus "AllExamples.psc"
			FileName examplesFilenamePsc = new FileName(createFileDir.Read());
			examplesFilenamePsc.RemoveTrailingSlash();
			examplesFilenamePsc.MakeNewFilename(examplesFilenamePsc, "AllExamples.psc");

            // write out all the example code into a large psc file
            using (TextWriter output = new StreamWriter(examplesFilenamePsc.Read()))
            {
                foreach (Instruction instr in instructionList)
                {
                    // Instructions without an example are skipped, so no empty separator blocks
                    // are written.
                    if (instr._exampleStr != null)
                    {
                        output.WriteLine("//=============================================================");
                        output.Write(instr._exampleStr);
                        output.WriteLine("");
                        output.WriteLine("");
                    }
                }
            }
		}


		/// <summary>
		/// Convert one Instruction to an XML help topic file.
		/// </summary>
		/// <param name="instr"></param>
		public void CreateOne(Instruction instr, FileName xmlFileName)
		{
			// Open the file
            XmlTextWriter writer = new XmlTextWriter(xmlFileName.Read(), System.Text.Encoding.UTF8);

			writer.Formatting = Formatting.Indented;
			// false writes no standalone attribute in the XML declaration.
			writer.WriteStartDocument(false);

			string title = instr._nameStr.ToUpper() + " - " + instr._fullNameStr;

			//	 <?xml version="1.0" encoding="utf-8" ?>
			//	 <?xml-stylesheet type="text/xsl" href="Transform.xsl"?>
			//
			//	 <topic template = "Default" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xsi:noNamespaceSchemaLocation="../helpproject.xsd">
			const string strBegin = "type='text/xsl' href='Transform.xsl'";

			writer.WriteProcessingInstruction("xml-stylesheet", strBegin);
			writer.WriteStartElement("topic");
			writer.WriteAttributeString("template", "Default");
			writer.WriteAttributeString("lasteditedby", "helpauthor");
			writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xsi:noNamespaceSchemaLocation", "../helpproject.xsd");

			//	  <title translate="true">  WDMCTRLG - Wave DMA Control G Register</title>
			writer.WriteStartElement("title");
			writer.WriteAttributeString("translate", "true");
			// WriteString escapes characters such as & or < in the name.
			writer.WriteString(title);
			writer.WriteEndElement();

			//	  <body>
			//		<header>
			//		<para styleclass="Heading1" translate="true">IOCR0 - IO Control 0 Register</para>
			//		</header>
			writer.WriteStartElement("body");
			writer.WriteStartElement("header");
			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Heading1");
			writer.WriteAttributeString("translate", "true");
			writer.WriteString(title);
			writer.WriteEndElement();		// para
			writer.WriteEndElement();		// header

			//	SYNTAX
			//		<para styleclass="Normal" translate="true">DMA Control G Register - DMA Destination Modulo Increment</para>
			string syntax = instr._syntaxStr;
			if (SolreTec.IsValidStr(syntax))
			{
				// Splits on both line endings so text from either platform gives one paragraph per
				// line; blank lines are dropped below.
				string[] splits = syntax.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
				foreach (string orig in splits)
				{
                    string str = orig.Trim();

					if (SolreTec.IsValidStr(str))
					{
						WriteNormalParagraph(writer, str);
					}
				}
			}

			//		<para styleclass="Standout" translate="true">Syntax</para>
			//		<para styleclass="Example" translate="true">WDMCTRLG WMN0; MN0;</para>
			WriteStandoutParagraph(writer, "Syntax");

			// The syntax line is built from the parameter names in list order, ending with ";".
			string syntaxStr = instr._nameStr;
			foreach (Parameter parameter in instr.ParameterList)
			{
				if (SolreTec.IsValidStr(parameter._argumentNameStr))
				{
					syntaxStr += " " + parameter._argumentNameStr;
				}
			}
			syntaxStr += ";";

			WriteExampleParagraph(writer, syntaxStr);

			//		<para styleclass="Normal" translate="true">&#160;</para>
			//		<para styleclass="Standout" translate="true">Example</para>
			//		<para styleclass="Example" translate="true">wdmctrlg 0x1ad2; ; wm??? = 1</para>
			//		<para styleclass="Example" translate="true">wdmctrlg wmn0; wm1; ; wm1 = 2</para>
			//		<para styleclass="Example" translate="true">wdmctrlg ,wm1; ; wm1 = 2</para>
			string example = instr._exampleStr;

			if (SolreTec.IsValidStr(example))
			{
				WriteStandoutParagraph(writer, "Example");

				// Output multiple lines of the example string
				string[] splits = example.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

				foreach (string orig in splits)
				{
					// Examples pass through HtmlFixup to lose their leading and trailing white space.
					string str = HtmlFixup(orig);
					if (SolreTec.IsValidStr(str))
					{
						WriteExampleParagraph(writer, str);
					}
				}
			}

			//		 <para styleclass="Normal" translate="true">&#160;</para>
			//		 <para styleclass="Standout" translate="true">Modifiers:</para>
			//		 <para styleclass="Normal" translate="true">wm??? - value to write to WDMCTRLG[DMRs] register</para>
			foreach (Parameter parameter in instr.ParameterList)
			{
				string argumentName = parameter._argumentNameStr;
				string argumentStr = parameter._syntaxStr;
				if (SolreTec.IsValidStr(argumentStr))
				{
					argumentStr = " - " + argumentStr;
				}
				else
				{
					argumentStr = "";
				}

				WriteStandoutAndNormalParagraph(writer, argumentName, argumentStr);

				// Does this parameter have associated options?
				if (parameter.StringCombinationList.Count > 0)
				{
					// Parameters with no options get a heading line only, with no table.
					WriteOperandTable(writer, parameter.StringCombinationList);
				}
			}

			writer.WriteEndElement();		// body
			writer.WriteEndElement();		// topic

			// Done - close the file
			writer.Close();
		}

		private void WriteStyledText(XmlTextWriter writer, TextStyle style, string str)
		{
			if (str == "Entry")
			{
				BkpntCnt++;
			}

			writer.WriteStartElement("text");
			if (style == TextStyle.Standout)
			{
				writer.WriteAttributeString("styleclass", "Standout");
			}
			else if (style == TextStyle.Example)
			{
				writer.WriteAttributeString("styleclass", "Example");
			}
			else
			{
				writer.WriteAttributeString("styleclass", "Normal");
			}

			if (style == TextStyle.Bold)
			{
				writer.WriteAttributeString("style", "font-weight:bold;");
			}

			writer.WriteAttributeString("translate", "true");
			// WriteString escapes markup characters such as & and <, so the caller supplies plain
			// text.
			writer.WriteString(str);
			writer.WriteEndElement();
		}

		// <para style="margin-left:24px; " styleclass="Normal">   
		//		<table style="width:80%;" styleclass="Default" colcount="2" rowcount="6">
		//			<thead>
		//				<text style="font-weight:bold;" translate="true">Entry</text>   
		//				<text style="font-weight:bold;" translate="true">Description</text>
		//		  </thead>			      
		//			<tr style="vertical-align:top;">                                  
		//				<td style="width:25%;">	                               
		//					<para styleclass="Normal">	
		//						<text translate="true">EGA</text>             
		//					</para>
		//				</td>
		//				<td>
		//					<para styleclass="Normal">
		//						<text translate="true">Duty Cycle Selection</text>   
		//				    </para>
		//				</td>
		//			</tr>
		private void WriteOperandTable(XmlTextWriter writer, List<StringCombination> stringCombinationList)
		{
			// Get number of non-duplicate entries
			int rowCount = 0;
			// The rowcount attribute counts only non-duplicate entries, matching the rows written
			// below.
			foreach (StringCombination stringCombination in stringCombinationList)
			{
				bool isDuplicate = stringCombination.Duplicate;
				if (!isDuplicate)
				{
					rowCount++;
				}
			}

			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Normal");
			writer.WriteAttributeString("style", "margin-left:24px;");

			// With more than 10 options every row is written as "tr"; with 10 or fewer, as
			// "thead".
			string tag = (stringCombinationList.Count > 10) ? "tr" : "thead";

			// Write table
			writer.WriteStartElement("table");
			writer.WriteAttributeString("styleclass", "Default");
			writer.WriteAttributeString("rowcount", rowCount.ToString());				// number of rows 
			writer.WriteAttributeString("colcount", "2");					// number of columns
			writer.WriteAttributeString("style", "width:80%; " +
                                                    "cell-padding:0px; " +                      // cellpadding="0" 
                                                    "cell-spacing:0px; " +                      // cellspacing="0"
                                                    "border-width:0px; " +
                                                    "border-spacing:0px; " +                    // border="0" 
                                                    "cell-border-width:0px; " +
                                                    "border-style:none;");


			foreach (StringCombination stringCombination in stringCombinationList)
			{
				bool isDuplicate = stringCombination.Duplicate;
				if (!isDuplicate)
				{
					// table row
					writer.WriteStartElement(tag);
					writer.WriteAttributeString("style", "vertical-align:top");

					// column 1
					writer.WriteStartElement("td");
					writer.WriteAttributeString("style", "width:25%;");

					// colum1 text (bold)
					writer.WriteStartElement("para");
					writer.WriteAttributeString("styleclass", "Normal");
					writer.WriteAttributeString("style", "margin-top:0px; " + "margin-bottom:0px; " + "line-height:1.0;");

					WriteStyledText(writer, TextStyle.Bold, stringCombination.Name);
					writer.WriteEndElement();		// colum1 text
					writer.WriteEndElement();		// column 1

					// Column 2
					writer.WriteStartElement("td");

					// colum2 text
					writer.WriteStartElement("para");
					writer.WriteAttributeString("styleclass", "Normal");
					writer.WriteAttributeString("style", "margin-top:0px;" + " margin-bottom:0px;" + " line-height:1.0;");

					// Descriptions are trimmed like examples, but option names are written without
					// that step.
					string description = HtmlFixup(stringCombination.Description);
					WriteStyledText(writer, TextStyle.Normal, description);

					writer.WriteEndElement();		// column2 text
					writer.WriteEndElement();		// column 2
					writer.WriteEndElement();       // table row
				}
			}

			// Closes table, then the enclosing para.
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private void WriteNormalParagraph(XmlTextWriter writer, string text)
		{
			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Normal");
			writer.WriteAttributeString("translate", "true");

			WriteStyledText(writer, TextStyle.Normal, text);

			writer.WriteEndElement();
		}

		private void WriteStandoutParagraph(XmlTextWriter writer, string text)
		{
			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Standout");
			writer.WriteAttributeString("translate", "true");
			WriteStyledText(writer, TextStyle.Standout, text);
			writer.WriteEndElement();
		}

		private void WriteExampleParagraph(XmlTextWriter writer, string text)
		{
			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Example");
			writer.WriteAttributeString("translate", "true");
			WriteStyledText(writer, TextStyle.Example, text);
			writer.WriteEndElement();
		}

		private void WriteStandoutAndNormalParagraph(XmlTextWriter writer, string standoutText, string normalText)
		{
			writer.WriteStartElement("para");
			writer.WriteAttributeString("styleclass", "Normal");

			WriteStyledText(writer, TextStyle.Standout, standoutText);
			WriteStyledText(writer, TextStyle.Normal, normalText);

			writer.WriteEndElement();
		}

		private string HtmlFixup(string strIn)
		{
			// Remove leading and trailing white space; WriteStyledText escapes markup characters,
			// so none are replaced here.
			string str = strIn.Trim();

			return str;
		}
	}
}
