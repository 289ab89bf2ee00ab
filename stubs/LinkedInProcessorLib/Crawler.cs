/*
 * Stand-in for the maker's COM server LinkedInProcessorLib.Crawler, which keeps both programs'
 * settings and decides their licence. Settings work for real: ReadConfig and WriteConfig read and
 * write INI files with the rules of GetPrivateProfileString / WritePrivateProfileString. The
 * licence always refuses: the "registered" code it reports (GridPrinting) is 1 and every check
 * that asks it answers 0, so neither program ever counts as activated. The other members keep
 * plain values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;

namespace LinkedInProcessorLib
{
    public class Crawler
    {
        // Licence: the code a registered copy would match, and the answer every check gives.
        private const int RegisteredCode = 1;
        private const int Refused = 0;

        public int GridPrinting => RegisteredCode;
        public int Activate() => Refused;
        public int CheckGridVals() => Refused;
        public int isNetActive => Refused;
        public void EnhanceRegisteration(short days) { }

        public string verdpth { get; set; } = "";
        public string SetRKApp { get; set; } = "";
        public int WLV { get; set; }
        public string UpdateApp { get; set; } = "";
        public string SDYVer { get; set; } = "";
        public string appTlt { get; set; } = "";
        public int GridProptery { get; set; }

        public int GetConnVal { get; private set; }
        public int GetnConnVal => 0;
        public int nxyz232 => 0;
        public int GridPropertyA => 0;
        public int GridPropertyB => 0;
        public int GridPropertyC => 0;
        public int GridPropertyD => 0;
        public string GetImportInfo => "||";
        public string GetWorkerProc() => "";
        public string GetWorkerProc2() => Environment.MachineName;
        public string xAllDone => "";
        public string LoadStats => "";
        public string verXyZDt => "";

        public void setConnection(int value) { GetConnVal = value; }

        /// <summary>1 when a network interface is up, 0 when the machine is offline.</summary>
        public int IsInternetAvailable() => NetworkInterface.GetIsNetworkAvailable() ? 1 : 0;

        /// <summary>
        /// The value of key in section of the INI file, or def when the file, the section or the
        /// key is missing; names match without regard to case, the value is trimmed, one pair of
        /// surrounding quotes is dropped and at most size - 1 characters come back.
        /// </summary>
        public string ReadConfig(string section, string key, string def, long size, string file)
        {
            string value = def ?? "";
            try
            {
                if (File.Exists(file))
                {
                    string current = null;
                    foreach (string line in File.ReadAllLines(file, Encoding.Default))
                    {
                        string name = SectionOf(line);
                        if (name != null)
                        {
                            current = name;
                            continue;
                        }
                        string found = string.Equals(current, section, StringComparison.OrdinalIgnoreCase) ? ValueOf(line, key) : null;
                        if (found == null)
                            continue;
                        value = found;
                        if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                            value = value.Substring(1, value.Length - 2);
                        break;
                    }
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return size > 0 && value.Length > size - 1 ? value.Substring(0, (int)(size - 1)) : value;
        }

        /// <summary>
        /// Sets key in section of the INI file to value, adding the section, the key or the file
        /// as needed; a missing folder or a locked file leaves everything as it was.
        /// </summary>
        public void WriteConfig(string section, string key, string value, string file)
        {
            try
            {
                var lines = new List<string>(File.Exists(file) ? File.ReadAllLines(file, Encoding.Default) : new string[0]);
                int sectionLine = -1, end = lines.Count;
                for (int i = 0; i < lines.Count; i++)
                {
                    string name = SectionOf(lines[i]);
                    if (name == null)
                        continue;
                    if (sectionLine >= 0)
                    {
                        end = i;
                        break;
                    }
                    if (string.Equals(name, section, StringComparison.OrdinalIgnoreCase))
                        sectionLine = i;
                }
                string entry = key + "=" + value;
                if (sectionLine < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(entry);
                }
                else
                {
                    int at = lines.FindIndex(sectionLine + 1, end - sectionLine - 1, l => ValueOf(l, key) != null);
                    if (at >= 0)
                        lines[at] = entry;
                    else
                    {
                        while (end > sectionLine + 1 && lines[end - 1].Trim().Length == 0)
                            end--;
                        lines.Insert(end, entry);
                    }
                }
                File.WriteAllLines(file, lines, Encoding.Default);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>The name of the section that an INI line opens, or null.</summary>
        private static string SectionOf(string line)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]") ? line.Substring(1, line.Length - 2).Trim() : null;
        }

        /// <summary>The trimmed value when an INI line sets key (matched without regard to case), else null.</summary>
        private static string ValueOf(string line, string key)
        {
            line = line.Trim();
            int eq = line.IndexOf('=');
            return eq > 0 && !line.StartsWith(";") && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)
                ? line.Substring(eq + 1).Trim() : null;
        }
    }
}
