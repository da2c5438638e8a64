// Stand-in for WMI (System.Management), which works only on Windows, and for its BitLocker provider.
// It serves Win32_EncryptableVolume instances from the text file that the environment variable
// ENCRYPTABLE_VOLUMES names, one volume a line, separated by spaces: drive letter, lock status
// (Locked or Unlocked), passphrase, numerical password. An unlock is saved back to that file.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public enum ImpersonationLevel
    {
        Impersonate = 3
    }

    public class ManagementPath
    {
        public string NamespacePath { get; set; }
        public string ClassName { get; set; }
    }

    public class ConnectionOptions
    {
        public ImpersonationLevel Impersonation { get; set; }
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path is ignored in this stub, unlike WMI, where it names the namespace and class to
        /// connect to.
        /// </summary>
        public ManagementScope(ManagementPath path, ConnectionOptions options)
        {
            Options = options;
        }

        public ConnectionOptions Options { get; }
    }

    public class ObjectGetOptions
    {
    }

    public class ManagementClass
    {
        /// <summary>
        /// Scope, path and options are ignored here, so GetInstances serves the same file-backed
        /// volumes whatever class is asked for.
        /// </summary>
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            string file = Environment.GetEnvironmentVariable("ENCRYPTABLE_VOLUMES");
            string[] lines = File.ReadAllLines(file);
            ManagementObjectCollection volumes = new ManagementObjectCollection();
            for (int i = 0; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 4)
                {
                    volumes.Add(new ManagementObject(file, lines, i, fields));
                }
            }
            return volumes;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private const uint FailedAuthentication = 0x80310027;
        private readonly string file;
        private readonly string[] lines;
        private readonly int line;
        private readonly string[] fields;

        internal ManagementObject(string file, string[] lines, int line, string[] fields)
        {
            this.file = file;
            this.lines = lines;
            this.line = line;
            this.fields = fields;
        }

        private bool Locked => fields[1] == "Locked";

        /// <summary>
        /// Any property other than these two throws InvalidOperationException in this stub, where
        /// System.Management throws ManagementException.
        /// </summary>
        public object this[string propertyName] => propertyName switch
        {
            "DriveLetter" => fields[0],
            "ProtectionStatus" => Locked ? 2u : 1u,
            _ => throw new InvalidOperationException("Not found: " + propertyName)
        };

        /// <summary>Runs the WMI method; its out parameters are written back into args.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "GetLockStatus":
                    args[0] = Locked ? 1u : 0u;
                    return 0u;
                case "UnlockWithPassphrase":
                    return Unlock(fields[2], (string)args[0]);
                case "UnlockWithNumericalPassword":
                    return Unlock(fields[3], (string)args[0]);
                default:
                    // An unknown method throws InvalidOperationException here, unlike
                    // System.Management, which throws ManagementException.
                    throw new InvalidOperationException("Not found: " + methodName);
            }
        }

        private uint Unlock(string volumeKey, string key)
        {
            if (key != volumeKey)
            {
                return FailedAuthentication;
            }
            fields[1] = "Unlocked";
            lines[line] = string.Join(" ", fields);
            File.WriteAllLines(file, lines);
            return 0;
        }
    }
}
