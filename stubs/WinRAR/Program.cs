// Stand-in for WinRAR.exe, the archiver the updater starts as "WinRAR.exe x -o+ <archive> <folder>\".
// Does the real work of the commands used: "x" extracts every entry with its path below the
// destination folder (RAR, ZIP, 7z, TAR... through SharpCompress); "-o+" overwrites existing
// files, without it they are skipped. Backslash paths are read as paths of this machine.
// Exit codes as WinRAR's: 0 done, 2 fatal error, 6 archive can't be opened, 7 wrong command line.
using System;
using System.Collections.Generic;
using System.IO;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace WinRAR
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            bool overwrite = false;
            var names = new List<string>();
            foreach (string arg in args)
            {
                if (arg.StartsWith("-", StringComparison.Ordinal))
                {
                    if (arg == "-o+")
                        overwrite = true;
                    else
                        return 7;
                }
                else
                    names.Add(arg.Replace('\\', Path.DirectorySeparatorChar).TrimEnd('"'));
            }
            if (names.Count < 2 || names.Count > 3 || names[0] != "x")
                return 7;

            string archive = names[1];
            string destination = names.Count == 3 ? names[2] : Directory.GetCurrentDirectory();
            if (!File.Exists(archive))
                return 6;
            try
            {
                Directory.CreateDirectory(destination);
                using (Stream stream = File.OpenRead(archive))
                using (IReader reader = ReaderFactory.Open(stream))
                {
                    var options = new ExtractionOptions { ExtractFullPath = true, Overwrite = true, PreserveFileTime = true };
                    while (reader.MoveToNextEntry())
                    {
                        if (reader.Entry.IsDirectory)
                            continue;
                        string target = Path.Combine(destination, reader.Entry.Key.Replace('\\', '/'));
                        if (!overwrite && File.Exists(target))
                            continue;
                        reader.WriteEntryToDirectory(destination, options);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }
    }
}
