using System;
using System.Collections.Generic;
using System.Xml;
using GasketAsmLib;

namespace Mc33816Asm
{
	/// <summary>
	/// Writes the symbols of an assembly as XML (-symbolxml): each code label with its address,
	/// each data bank with its data address and its variables.
	/// </summary>
	class SymbolXmlFile
	{
		public static void Write(FileName xmlFileName, Dictionary<string, int> labelAddress, List<OneDataBank> dataBankList)
		{
			XmlTextWriter writer = new XmlTextWriter(xmlFileName.Read(), System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument(false);

			//	<symbols>
			//	  <label name="start" address="0" />
			//	  <databank name="a" dataAddress="0">
			//	    <variable name="speed" type="uint16" offset="0" address="0" />
			writer.WriteStartElement("symbols");
			foreach (KeyValuePair<string, int> label in labelAddress)
			{
				writer.WriteStartElement("label");
				writer.WriteAttributeString("name", label.Key);
				writer.WriteAttributeString("address", label.Value.ToString());
				writer.WriteEndElement();
			}
			foreach (OneDataBank dataBank in dataBankList)
			{
				writer.WriteStartElement("databank");
				writer.WriteAttributeString("name", dataBank.Name);
				writer.WriteAttributeString("dataAddress", dataBank.DataAddress.ToString());
				// a member's offset is its index in the bank
				for (int offset = 0; offset < dataBank.Members.Count; offset++)
				{
					writer.WriteStartElement("variable");
					writer.WriteAttributeString("name", dataBank.Members[offset].Name);
					writer.WriteAttributeString("type", dataBank.Members[offset].TypeName);
					writer.WriteAttributeString("offset", offset.ToString());
					writer.WriteAttributeString("address", (dataBank.DataAddress + offset).ToString());
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
