/*
 * Checks what Asm816 builds from its instruction set file: the XML help topics and an examples
 * file, the listing printed at verbosity 9, and the error for a malformed set. Two tests copy the
 * executable and its DLL into a folder that holds their own Mc33816Instructions.xml. Their results
 * show that this copy is the one loaded.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Asm816.Tests
{
    public class InstructionSetTests
    {
        [Fact]
        public void CreateXmlHelpWritesTopicsAndExamples()
        {
            string dir = Run.NewFolder();
            string helpDir = Path.Combine(dir, "help");
            Directory.CreateDirectory(helpDir);
            Run r = Run.Asm816(dir, "-createXmlHelp=" + helpDir);
            Assert.Equal(0, r.ExitCode);
            // The stock set is expected to give eleven topic files whose names start with an
            // underscore.
            Assert.Equal(11, Directory.GetFiles(helpDir, "_*.xml").Length);

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(helpDir, "_cwer.xml"));
            Assert.Equal("CWER - Create wait entry relative", doc.SelectSingleNode("/topic/title").InnerText);
            // The XPath takes the first para after the para whose text child reads Syntax, which
            // is the line under that heading.
            Assert.Equal("cwer label condition row;", doc.SelectSingleNode("//para[text='Syntax']/following-sibling::para[1]").InnerText);
            Assert.Equal("near_wait: cwer near_wait f0 row1;", doc.SelectSingleNode("//para[text='Example']/following-sibling::para[1]").InnerText);
            // The row counts of the first two tables in the cwer topic are checked against fixed
            // values.
            Assert.Equal(new[] { "64", "5" }, new[] { doc.SelectNodes("//table")[0].Attributes["rowcount"].Value, doc.SelectNodes("//table")[1].Attributes["rowcount"].Value });
            // XmlDocument.Load throws on input that is not well formed, so loading every topic
            // shows that each one parses.
            foreach (string topic in Directory.GetFiles(helpDir, "_*.xml"))
            {
                new XmlDocument().Load(topic);
            }
            // CreateHelp writes the examples file beside the help folder
            Assert.Contains("wait row135;", File.ReadAllText(Path.Combine(dir, "AllExamples.psc")));
        }

        [Fact]
        public void CreateXmlHelpEscapesMarkupCharacters()
        {
            // The text is escaped once in this source. Help that shows the plain characters and
            // still parses must therefore escape them again when it writes them.
            string dir = Run.NewFolder("Mc33816Instructions.xml", "<instruction_set><instruction name=\"wait\" opcode=\"000001\" parameters=\"rows\" full_name=\"Wait on rows\" extended=\"false\">"
                + "<syntax>Waits while a &lt; b &amp; c.</syntax><example>wait r&amp;1;</example>"
                + "<parameter type=\"enum_5bit\" offset=\"0\" arg_name=\"rows\" string_references=\"1\"><StringCombination name=\"r&amp;1\" code=\"0b00001\" description=\"rows 1 &amp; 2\"/></parameter>"
                + "</instruction></instruction_set>");
            Directory.CreateDirectory(Path.Combine(dir, "help"));
            foreach (string file in new[] { "Asm816.exe", "Mtdt_dll.dll" })
            {
                // The exe and its DLL run from dir, next to the XML written there.
                File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, file));
            }
            Run r = Run.Exe(Path.Combine(dir, "Asm816.exe"), dir, "-createXmlHelp=" + Path.Combine(dir, "help"));
            Assert.Equal(0, r.ExitCode);
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "help", "_wait.xml"));
            Assert.Equal("Waits while a < b & c.", doc.SelectSingleNode("//para/text").InnerText);
            Assert.Equal("wait r&1;", doc.SelectSingleNode("//para[text='Example']/following-sibling::para[1]").InnerText);
            Assert.Equal(new[] { "r&1", "rows 1 & 2" }, new[] { doc.SelectNodes("//td")[0].InnerText, doc.SelectNodes("//td")[1].InnerText });
        }

        [Fact]
        public void Verbosity9ListsTheLoadedSet()
        {
            string dir = Run.NewFolder("a.psc", "");
            Run r = Run.Asm816(dir, "-verb=9", "a.psc");
            // The listing is matched with its exact column spacing, so any change to the layout
            // fails this check.
            Assert.Contains("05  ldjr1      000100", r.Output);
            Assert.Contains("        63  _ocur      111111", r.Output);
        }

        [Fact]
        public void BrokenInstructionSetFileIsAnInternalError()
        {
            // The instruction element is closed by </instruction_set>, so the file is not
            // well-formed XML and loading it is expected to fail with error [1].
            string dir = Run.NewFolder("Mc33816Instructions.xml", "<instruction_set><instruction name=\"wait\" opcode=\"0x1\"></instruction_set>");
            foreach (string file in new[] { "Asm816.exe", "Mtdt_dll.dll" })
            {
                File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, file));
            }
            Run r = Run.Exe(Path.Combine(dir, "Asm816.exe"), dir, "-createXmlHelp=" + dir);
            Assert.NotEqual(0, r.ExitCode);
            Assert.Contains("ERROR [1] instruction set file", r.Output);
        }
    }
}
