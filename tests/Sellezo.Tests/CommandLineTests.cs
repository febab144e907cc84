/*
 * Runs Sellezo with each help option and checks the usage line and that -networkCheckin is among
 * the options listed.
 */
using Xunit;

namespace Sellezo.Tests
{
    public class CommandLineTests
    {
        [Theory]
        [InlineData("-h")]
        [InlineData("?")]
        public void HelpPrintsUsageAndOptions(string option)
        {
            Run r = Run.Sellezo(Run.NewFolder(), option);
            Assert.Contains("Sellezo [Options] <SourceXmlFile>", r.Output);
            Assert.Contains("-networkCheckin", r.Output);
        }
    }
}
