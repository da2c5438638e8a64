using System;
using System.Management;
using BitlockerManager.Enums;

namespace BitlockerManager
{
    /// <summary>
    /// Reads and unlocks, through WMI, the BitLocker volume whose drive letter contains destLetter,
    /// whatever its protection status. Throws when no volume has that letter.
    /// </summary>
    public class BitLockerManager
    {
        private readonly ManagementObject volume;

        public BitLockerManager(string destLetter)
        {
            ManagementPath wmiMP_path = new ManagementPath();
            wmiMP_path.NamespacePath = ("\\ROOT\\CIMV2\\Security\\MicrosoftVolumeEncryption");
            wmiMP_path.ClassName = ("Win32_EncryptableVolume");
            ManagementScope wmiMP_scope = new ManagementScope(wmiMP_path, new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate
            });
            wmiMP_scope.Options.EnablePrivileges = true;
            ManagementClass wmiMP_class = new ManagementClass(wmiMP_scope, wmiMP_path, new ObjectGetOptions());
            foreach (ManagementObject WMI_BitlockCurrent in wmiMP_class.GetInstances())
            {
                if (WMI_BitlockCurrent["DriveLetter"].ToString().ToLower().Contains(destLetter))
                {
                    volume = WMI_BitlockCurrent;
                    return;
                }
            }
            throw new ArgumentException("No encryptable volume has the drive letter " + destLetter);
        }

        /// <summary>
        /// The name of the volume's LockStatus: Locked or Unlocked.
        /// </summary>
        public string LockedStatus()
        {
            Object[] outParameters = new Object[1];
            volume.InvokeMethod("GetLockStatus", outParameters);
            return ((LockStatus)(uint)outParameters[0]).ToString();
        }

        /// <summary>
        /// The return code of UnlockWithPassphrase as text: 0 when the volume was unlocked.
        /// </summary>
        public string UnlockDriveWithPassphrase(string key)
        {
            return volume.InvokeMethod("UnlockWithPassphrase", new Object[] { key }).ToString();
        }

        /// <summary>
        /// The return code of UnlockWithNumericalPassword as text: 0 when the volume was unlocked.
        /// </summary>
        public string UnlockDriveWithNumericalPassword(string key)
        {
            return volume.InvokeMethod("UnlockWithNumericalPassword", new Object[] { key }).ToString();
        }
    }
}
