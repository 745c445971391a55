/*
 * Keeps string settings in a static dictionary that is filled on first use from a key=value text
 * file under the local application data folder. SetBool changes only the in-memory values; Save
 * creates the folder if needed and rewrites the whole file from every entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PixelEngine
{
    /// <summary>
    /// Saved settings, one "key=value" line each, in a file in the user's data folder.
    /// </summary>
    public static class PixSaveState
    {
        /// <summary>
        /// Null until the first access through Values, which loads the file once; later calls reuse
        /// the dictionary.
        /// </summary>
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get
            {
                // Create: where the folder does not exist yet, the plain call returns "".
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create), "PixelEngine", "SaveState.txt");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            // The line splits at its first '=', so "a=b=c" gives key "a" and value
                            // "b=c". A split greater than 0 skips lines with no '=' or an empty
                            // key; when a key repeats, the later line wins.
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                values[line.Substring(0, split)] = line.Substring(split + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetBool(string key, bool value)
        {
            // bool.ToString stores "True" or "False".
            Values[key] = value.ToString();
        }

        public static void Save()
        {
            // CreateDirectory does nothing when the folder exists and makes the PixelEngine folder
            // when it does not.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // WriteAllLines replaces the file, so it ends up holding exactly the current entries.
            File.WriteAllLines(FilePath, lines);
        }
    }
}
