using System;
using System.Collections.Generic;
using System.IO;

namespace Gallanix.Update
{
    /// <summary>
    /// Sensitive-word filter over the plain list Resources/SensitiveWords.txt (one word a line).
    /// </summary>
    public class DFA
    {
        private static List<string> words = new List<string>();

        public static void Load()
        {
            words = new List<string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "SensitiveWords.txt");
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length > 0)
                {
                    words.Add(line.Trim());
                }
            }
        }

        /// <summary>
        /// Replaces every listed word found in text (any case) by as many '*'s, and says whether
        /// one was found.
        /// </summary>
        public static string FilterWords(string text, out bool isFound)
        {
            isFound = false;
            foreach (string word in words)
            {
                int index = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
                while (index >= 0)
                {
                    isFound = true;
                    text = text.Substring(0, index) + new string('*', word.Length) + text.Substring(index + word.Length);
                    index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
                }
            }
            return text;
        }
    }
}
