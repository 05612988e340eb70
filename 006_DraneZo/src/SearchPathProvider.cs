/*
 * Returns font search folders for the detected platform. Windows gets two system folders with no
 * existence check. Linux and macOS get the fixed list plus a subfolder of the user's documents,
 * keeping only folders that exist and preserving their order. Any other platform throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SearchPathProvider : IStringListProvider
{
    private static readonly string[] DefaultPaths = new string[]
    {
        StringDecoder2.GetString(1580465139),
        StringDecoder2.GetString(1580465060),
        StringDecoder2.GetString(1581154420),
        StringDecoder2.GetString(1581154351),
        StringDecoder2.GetString(1580465023),
        StringDecoder2.GetString(1579559287),
        StringDecoder2.GetString(1579559205),
        StringDecoder2.GetString(1580464900),
        StringDecoder2.GetString(1580464917),
        StringDecoder2.GetString(1580464952),
        StringDecoder2.GetString(1580465113)
    };

    public string[] GetSearchPaths()
    {
        RenderMode2 platform = Environment2.DetectPlatform();
        if (platform == RenderMode2.Windows)
        {
            return new string[] { Environment2.GetWindowsFolder(), Environment2.GetLocalAppDataFolder() };
        }

        if (platform == RenderMode2.Linux || platform == RenderMode2.MacOS)
        {
            List<string> candidates = new List<string>(DefaultPaths);
            // The documents-based candidate is added last, so it comes after every default path.
            candidates.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), StringDecoder2.GetString(1581155296)));
            List<string> result = new List<string>();
            foreach (string path in candidates)
            {
                // Folders that do not exist are skipped, so the result can be empty.
                if (Directory.Exists(path))
                {
                    result.Add(path);
                }
            }

            return result.ToArray();
        }

        throw new InvalidOperationException(StringDecoder2.GetString(1580464749));
    }

    public string GetDisplayName()
    {
        return StringDecoder2.GetString(1580727311);
    }
}
