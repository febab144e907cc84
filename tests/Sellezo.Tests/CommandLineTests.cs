using Xunit;

namespace Sellezo.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void HelpPrintsUsageAndOptions()
        {
            Run r = Run.Sellezo(Run.NewFolder(), "-h");
            Assert.Contains("Sellezo [Options] <SourceXmlFile>", r.Output);
            Assert.Contains("-networkCheckin", r.Output);
        }
    }
}
