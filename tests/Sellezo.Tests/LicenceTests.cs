using System.IO;
using Xunit;

namespace Sellezo.Tests
{
    /// <summary>
    /// Runs that go through the licence stand-in: an unregistered demo copy whose network
    /// licence server always refuses.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void VersionPrintsBannerAndExitsOne()
        {
            Run r = Run.Sellezo(Run.NewFolder(), "-version");
            Assert.Equal(1, r.ExitCode);
            Assert.Contains("SM Compiler V1.00a", r.Output);
        }

        [Fact]
        public void LicensePrintsProductDateUserAndType()
        {
            Run r = Run.Sellezo(Run.NewFolder(), "-license");
            Assert.Equal(1, r.ExitCode);
            Assert.Contains("SM Compiler (licence stand-in), released ", r.Output);
            Assert.Contains("unregistered copy\ndemo\n", r.Output.Replace("\r", ""));
        }

        [Theory]
        [InlineData("-networkCheckout=2030:01:01:00:00", "-networkCheckout failed: network licence server refused checkout until 2030-01-01 00:00")]
        [InlineData("-networkCheckin", "-networkCheckin failed: network licence server refused checkin")]
        public void NetworkCheckoutAndCheckinAreRefused(string option, string message)
        {
            Run r = Run.Sellezo(Run.NewFolder(), option);
            Assert.Equal(1, r.ExitCode);
            Assert.Contains("SELLEZO ERROR [110] : " + message, r.Output);
        }

        [Fact]
        public void PlainRunPrintsDemonstrationNotice()
        {
            string dir = Run.NewFolder();
            File.WriteAllText(Path.Combine(dir, "one.etpuSmXml"), "<state_machine><state id=\"IDLE\"/></state_machine>");
            Run r = Run.Sellezo(dir, "one.etpuSmXml");
            Assert.Equal(0, r.ExitCode);
            Assert.Contains("This is a demonstration version of the SM Compiler.", r.Output);
            Assert.DoesNotContain("internal failure", r.Output);
        }

        [Fact]
        public void SixUnknownStatesExceedTheDemoLimit()
        {
            string dir = Run.NewFolder();
            File.WriteAllText(Path.Combine(dir, "six.etpuSmXml"),
                "<state_machine><state id=\"A\"/><state id=\"B\"/><state id=\"C\"/><state id=\"D\"/><state id=\"E\"/><state id=\"F\"/></state_machine>");
            Run r = Run.Sellezo(dir, "six.etpuSmXml");
            Assert.Equal(203, r.ExitCode);
            Assert.Contains("SELLEZO ERROR [203]", r.Output);
            Assert.Equal(new[] { Path.Combine(dir, "six.etpuSmXml") }, Directory.GetFiles(dir));
        }
    }
}
