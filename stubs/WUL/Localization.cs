// Stand-in for WUL.Localization of WUL, the skinned UI library that no registry serves.
using System;
using System.Globalization;
using System.IO;

namespace WUL.Localization
{
    public static class ML
    {
        /// <summary>
        /// The text for key in Lang/&lt;CurrentUICulture.Name&gt;.txt beside the program, one
        /// KEY=text a line; the fallback when the file or the key is missing.
        /// </summary>
        public static string GetText(string key, string fallback)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang",
                CultureInfo.CurrentUICulture.Name + ".txt");
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && line.Substring(0, eq).Trim() == key)
                    {
                        return line.Substring(eq + 1).Trim();
                    }
                }
            }
            return fallback;
        }
    }
}
