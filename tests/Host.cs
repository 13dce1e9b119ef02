/*
 * Runs the example game once as a child dotnet process and returns everything it printed; without
 * a folder each run gets a fresh temporary working folder, so nothing saved carries over.
 */
using System;
using System.Diagnostics;
using System.IO;

static class Host
{
    public static string Run(string script, string folder = null)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder ?? Directory.CreateTempSubdirectory().FullName,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using var process = Process.Start(info);
        process.StandardInput.Write(script);
        // Closing input marks the end of the script, and reading all output before WaitForExit
        // keeps a full pipe from stalling the child.
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}
