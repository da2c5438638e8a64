/*
 * Command-line entry point that takes a command code and a drive letter, hands the work to a
 * BitLockerManager built for that letter and stores the returned status text in
 * volumeencryption.ini beside the executable. Command "1" asks for the lock status, "2" and "3"
 * unlock with a passphrase or a numerical password taken from the third argument, and any other
 * command leaves "Unknown code" as the result. Two helper methods query the
 * Win32_EncryptableVolume WMI class directly, each building its own scope and matching volumes by
 * a lowercase substring of the letter.
 */
using System;
using System.Management;
using Syromex.LocalRegister;
using System.IO;
using BitlockerManager.Enums;
 
namespace BitlockerManager
{
    class Program
    {
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Any exception not caught elsewhere ends the process with exit code -1, so the INI
            // write at the end of Main never happens on that path.
            Environment.Exit(-1);
        }
        /// <summary>
        /// Attempts a passphrase unlock on the first matching volume whose ProtectionStatus is Unknown.
        /// The method's return value is ignored, so a wrong passphrase is indistinguishable from
        /// success.
        /// </summary>
        private static void unlockEncryptableVolume(String destLetter, String password)
        {
            try
            {
                            
                // Connect to the BitLocker WMI namespace with impersonation and privileges
                // enabled; GetInstances yields one object per encryptable volume.
                ManagementPath wmiMP_path = new ManagementPath();
                wmiMP_path.NamespacePath = ("\\ROOT\\CIMV2\\Security\\MicrosoftVolumeEncryption");
                wmiMP_path.ClassName = ("Win32_EncryptableVolume");
                ManagementScope wmiMP_scope = new ManagementScope(wmiMP_path, new ConnectionOptions
                {
                    Impersonation = ImpersonationLevel.Impersonate
                });
                wmiMP_scope.Options.EnablePrivileges = true;
                ManagementClass wmiMP_class = new ManagementClass(wmiMP_scope, wmiMP_path, new ObjectGetOptions());
                ManagementObjectCollection CollBitlockerVol = wmiMP_class.GetInstances();
 
 
                 foreach (ManagementObject WMI_BitlockCurrent in CollBitlockerVol)
                {
                    // The lowercased DriveLetter is tested with Contains, so "c" matches "C:" and
                    // an empty destLetter matches the first volume checked; ProtectionStatus is
                    // unboxed as uint, the type WMI reports it in.
                    if ( WMI_BitlockCurrent["DriveLetter"].ToString().ToLower().Contains(destLetter) && (uint)WMI_BitlockCurrent["ProtectionStatus"]  == (uint)ProtectionStatus.Unknown)
                        {
                        WMI_BitlockCurrent.InvokeMethod("UnlockWithPassphrase", new Object[]{password});
                        // Stopping here means at most one unlock is attempted even if several
                        // volumes match.
                        break;
                    }
                }
            }
            catch (Exception)
            {
                    
            }
            
        }
        /// <summary>
        /// Returns true only when a volume whose letter contains destLetter reports
        /// ProtectionStatus Unknown. Any query failure, or no match, yields false.
        /// </summary>
        private static bool volumeEncryption(string destLetter)
        {
            try
            {

                // Same connection and volume scan as unlockEncryptableVolume, but it returns at
                // the first match instead of invoking a method.
                ManagementPath wmiMP_path = new ManagementPath();
                wmiMP_path.NamespacePath = ("\\ROOT\\CIMV2\\Security\\MicrosoftVolumeEncryption");
                wmiMP_path.ClassName = ("Win32_EncryptableVolume");
                ManagementScope wmiMP_scope = new ManagementScope(wmiMP_path, new ConnectionOptions
                {
                    Impersonation = ImpersonationLevel.Impersonate
                });
                wmiMP_scope.Options.EnablePrivileges = true;
                ManagementClass wmiMP_class = new ManagementClass(wmiMP_scope, wmiMP_path, new ObjectGetOptions());
                ManagementObjectCollection CollBitlockerVol = wmiMP_class.GetInstances();


                foreach (ManagementObject WMI_BitlockCurrent in CollBitlockerVol)
                {
                    if (WMI_BitlockCurrent["DriveLetter"].ToString().ToLower().Contains(destLetter) && (uint)WMI_BitlockCurrent["ProtectionStatus"] == (uint)ProtectionStatus.Unknown)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {

            }
            return false;
        }
        static void Main(string[] args)
        {
            // With no arguments nothing is written, not even the "Unknown code" default.
            if (args.Length == 0)
            {
                return;
            }
            // The handler is registered only after the empty-args check; from here a missing
            // args[1], or a missing args[2] for commands 2 and 3, throws and exits with -1.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            String command = args[0].ToLower();
            // The letter is lowercased before it reaches BitLockerManager.
            String destLetter = args[1].ToLower();
            // Stays as the result when the command is none of "1", "2" or "3", so the arguments "4
            // c" write "Unknown code".
            String resultValue = "Unknown code";
            if (command == "1")
            {
                BitLockerManager bitLockerManager = new BitLockerManager(destLetter);
                resultValue =  bitLockerManager.LockedStatus() ;
            }
            else if (command == "2")
            {
                // The key is passed on exactly as typed, with no lowercasing.
                string key = args[2];
                BitLockerManager bitLockerManager = new BitLockerManager(destLetter);
                resultValue = bitLockerManager.UnlockDriveWithPassphrase(key);
            }
            else if (command == "3")
            {
                string key = args[2];
                BitLockerManager bitLockerManager = new BitLockerManager(destLetter);
                resultValue = bitLockerManager.UnlockDriveWithNumericalPassword(key);
            }
            // The path is built from the application base directory rather than the working
            // directory, so the file lands beside the executable wherever it is launched from.
            IniFile iFile = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "volumeencryption.ini"));
            iFile.IniWriteValue("encryption", "value", resultValue);
        }
    }
}
