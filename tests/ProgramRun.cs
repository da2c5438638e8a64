using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Starts a built program from its own copy of its output folder, as its calling application does.
    /// </summary>
    sealed class ProgramRun : IDisposable
    {
        // Linux reports the programs' exit code -1 as 255.
        public static readonly int Failed = OperatingSystem.IsWindows() ? -1 : 255;

        private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>The folder that holds the program, and what it leaves beside itself.</summary>
        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;

        public ProcessStartInfo StartInfo { get; }

        public string Error { get; private set; }

        public ProgramRun(string programFolder, string assemblyName)
        {
            // A program's output folder lies below its src folder as this one lies below tests.
            string output = Path.Combine(Root, programFolder, "src", Path.GetRelativePath(Path.Combine(Root, "tests"), AppContext.BaseDirectory));
            foreach (string file in Directory.GetFiles(output))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }
            StartInfo = new ProcessStartInfo(Path.Combine(Folder, assemblyName + (OperatingSystem.IsWindows() ? ".exe" : ""))) { RedirectStandardError = true };
        }

        public int Start(string workingDirectory, params string[] args)
        {
            StartInfo.WorkingDirectory = workingDirectory;
            StartInfo.ArgumentList.Clear();
            foreach (string arg in args)
            {
                StartInfo.ArgumentList.Add(arg);
            }
            using Process process = Process.Start(StartInfo);
            Error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
