using System;
using System.Collections.Generic;
using System.IO;

namespace Syromex.LocalRegister
{
    /// <summary>
    /// An ini file of [section] headers and key=value lines.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Sets key to value under [section], adding the file, the section or the key when absent.
        /// Other sections and keys are kept.
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
            if (end < 0)
            {
                end = lines.Count;
            }
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
            if (at < 0)
            {
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines[at] = key + "=" + value;
            }
            File.WriteAllLines(path, lines);
        }
    }
}
