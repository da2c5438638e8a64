/*
 * Plays completehint.wav from the executable's own folder through the Windows PlaySound call,
 * ignoring any failure.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace playsound
{
    class Program
    {
        public const int SND_FILENAME = 0x00020000;
        public const int SND_ASYNC = 0x0001;

        [DllImport("winmm.dll")]
        private static extern bool PlaySound(string pszSound, IntPtr hmod, uint fdwSound);

        static void Main(string[] args)
        {
            try
            {
                // Uses the main module's path rather than the working directory, so the file is
                // found wherever the program is launched from.
                string executableDirectory = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                string soundFilePath = Path.Combine(executableDirectory, "completehint.wav");

                // With only SND_FILENAME set, the sound plays synchronously, so the process stays
                // alive until it finishes.
                PlaySound(soundFilePath, IntPtr.Zero, SND_FILENAME);
            }
            catch (Exception)
            {
            }
        }
    }
}
