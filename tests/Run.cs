using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs a program as a user does: a child mono process with MONO_IOMAP=all. Shared by the test
/// projects of both programs.
/// </summary>
public class Run
{
    public int ExitCode;
    public string Output;

    public static Run Sellezo(string workDir, params string[] args)
    {
        return Exe(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sellezo.exe"), workDir, args);
    }

    public static Run Asm816(string workDir, params string[] args)
    {
        return Exe(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Asm816.exe"), workDir, args);
    }

    public static Run Exe(string exe, string workDir, params string[] args)
    {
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

    /// <summary>
    /// A new folder holding the given files: name, text, name, text...
    /// </summary>
    public static string NewFolder(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        for (int i = 0; i + 1 < files.Length; i += 2)
        {
            File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
        }
        return dir;
    }
}
