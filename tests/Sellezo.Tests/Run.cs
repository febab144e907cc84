using System;
using System.Diagnostics;
using System.IO;

namespace Sellezo.Tests
{
    /// <summary>
    /// Runs Sellezo.exe as a user does: a child mono process with MONO_IOMAP=all.
    /// </summary>
    public class Run
    {
        public int ExitCode;
        public string Output;

        public static Run Sellezo(string workDir, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sellezo.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return new Run { ExitCode = p.ExitCode, Output = output + err.Result };
            }
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sellezo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
