/*
 * Parses text of the form key { value } into a Hashtable, then collects the values of prefixed
 * keys whose comma-separated selectors match the given words.
 */
using System.Collections;

internal sealed class KeyValueStore
{
    internal Hashtable entries = new Hashtable();

    /// <summary>
    /// Splits on '}' and then on '{'. The trimmed text before '{' is the key and the text after it
    /// is the value. Blocks without '{' are ignored, and the first value for a repeated key wins;
    /// "a { x } b { y }" stores a→x and b→y.
    /// </summary>
    internal void ParseEntries(string text)
    {
        foreach (string block in text.Split(new char[] { '}' }))
        {
            string[] parts = block.Split(new char[] { '{' });
            if (parts.Length > 1 && !entries.ContainsKey(parts[0].Trim()))
            {
                entries.Add(parts[0].Trim(), parts[1].Trim());
            }
        }
    }

    internal string FindMatchingValues(string text)
    {
        string[] words = text.Split(new char[] { ' ' });
        string result = string.Empty;
        // Result order follows Hashtable enumeration, and a value is appended once for each
        // matching word and selector pair.
        foreach (object key in entries.Keys)
        {
            string keyText = key.ToString();
            string[] selectors = keyText.Split(new char[] { ',' });
            if (keyText.StartsWith(StringTable.Get(-301356944)))
            {
                foreach (string word in words)
                {
                    string target = string.Format(StringTable.Get(-300944750), word.Trim());
                    foreach (string selector in selectors)
                    {
                        if (selector.Replace(StringTable.Get(-301353964), string.Empty).Trim() == target)
                        {
                            result = result + (string)entries[key] + StringTable.Get(-301351693);
                        }
                    }
                }
            }
        }
        return result;
    }
}
