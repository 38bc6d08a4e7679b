/*
 * Reads and writes key=value lines under [section] headers using plain file I/O. Every call
 * re-reads the whole file, and Find locates the key's line and the section's last line. SetValue
 * rewrites the entire file. A missing file reads as empty, and a missing key returns the
 * constructor's default.
 */
using System.Collections.Generic;
using System.IO;

namespace RennoNo.Method
{
    /// <summary>
    /// INI文件读写（托管实现，不依赖kernel32）
    /// </summary>
    public class IniHelper
    {
        private string path;
        private string defaultValue;

        public IniHelper(string path, string defaultValue)
        {
            this.path = path;
            this.defaultValue = defaultValue;
        }

        public string GetValue(string section, string key)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Find(lines, section, key, out end);
            // The value is everything after the first '=', trimmed, so "a = b=c" yields "b=c".
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public void SetValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Find(lines, section, key, out end);
            if (index >= 0)
            {
                // The existing line is replaced in the compact key=value form, so any original
                // spacing is lost.
                lines[index] = key + "=" + value;
            }
            else
            {
                // When the section is absent, a header is appended at the end of the file and the
                // key goes directly under it.
                if (end < 0)
                {
                    lines.Add("[" + section + "]");
                    end = lines.Count - 1;
                }
                lines.Insert(end + 1, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// 返回键所在行，没有则为-1；end为该节最后一行，没有该节则为-1
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            string current = null;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                // Section and key names are compared case-sensitively, and only the first matching
                // key is returned.
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2).Trim();
                }
                else if (current == section && text.Contains("=") && text.Substring(0, text.IndexOf('=')).Trim() == key)
                {
                    return i;
                }
                // This runs for the header line too, so an empty section's end is its header.
                // Blank or other lines inside the section also move end.
                if (current == section)
                {
                    end = i;
                }
            }
            return -1;
        }
    }
}
