/*
 * Reads and writes single values in an INI-style text file. Every call loads all lines, finds the
 * section header and the key by case-insensitive comparison, and a write then rewrites the whole
 * file. Nothing is cached between calls, so outside edits show up on the next read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GsEditor
{
    /// <summary>
    /// INI配置文件的读写（直接读写文本，节名和键名不区分大小写）
    /// </summary>
    public class IniFiles
    {
        /// <summary>
        /// A missing file reads as empty, and WriteString creates it.
        /// </summary>
        private readonly string fileName;

        public IniFiles(string fileName)
        {
            this.fileName = fileName;
        }

        public string ReadString(string section, string ident, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, ident);
            if (index < 0) {
                return defaultValue;
            }
            string line = lines[index];
            // The value is everything after the first '=', trimmed, so "Key = a=b " yields "a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public void WriteString(string section, string ident, string value)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, ident);
            if (index >= 0) {
                lines[index] = ident + "=" + value;
            }
            else {
                // The key is absent, so either append a new section at the end of the file or
                // insert the key into the existing section.
                int sectionLine = FindSection(lines, section);
                if (sectionLine < 0) {
                    lines.Add("[" + section + "]");
                    lines.Add(ident + "=" + value);
                }
                else {
                    // 写在该节最后一个非空行之后
                    int end = sectionLine + 1;
                    while (end < lines.Count && !lines[end].Trim().StartsWith("[")) {
                        end++;
                    }
                    // Step back over blank lines at the end of the section. For example,
                    // ["[A]","x=1","","[B]"] stops at index 2, so y=2 lands after x=1 and the
                    // blank line before [B] is kept.
                    while (end > sectionLine + 1 && lines[end - 1].Trim() == "") {
                        end--;
                    }
                    lines.Insert(end, ident + "=" + value);
                }
            }
            // Saved as UTF-8 without a byte order mark, which ReadLines reads back through its
            // UTF-8 decoding.
            File.WriteAllLines(fileName, lines.ToArray(), new UTF8Encoding(false));
        }

        private List<string> ReadLines()
        {
            if (!File.Exists(fileName)) {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(fileName, Encoding.UTF8));
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++) {
                if (string.Equals(lines[i].Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string ident)
        {
            int start = FindSection(lines, section);
            if (start < 0) {
                return -1;
            }
            // Only lines up to the next header are searched. The check eq > 0 skips lines without
            // '=' and lines that start with it.
            for (int i = start + 1; i < lines.Count && !lines[i].Trim().StartsWith("["); i++) {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), ident, StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }
            return -1;
        }
    }
}
