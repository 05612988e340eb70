/*
 * Appends text lines to a log file in a directory found by walking upward from the folder of the
 * running assembly. That directory is found once and cached in a static field, and a shared lock
 * makes appends run one at a time.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class DebugLog2
{
    private static string logDirectory;
    private static object logLock = new object();

    private static string GetLogDirectory()
    {
        if (logDirectory != null)
            return logDirectory;
        DirectoryInfo directory;
        string[] markers = new string[] { "Bridges" };
        string assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        directory = new DirectoryInfo(assemblyDirectory);
        // Climbs one parent at a time until a directory has a child named "Bridges". Passing the
        // root leaves directory null.
        while (directory != null)
        {
            DirectoryInfo[] subdirectories = directory.GetDirectories();
            int found = 0;
            foreach (var subdirectory in subdirectories)
            {
                if (Array.IndexOf(markers, subdirectory.Name) > -1)
                    found++;
            }

            if (found == markers.Length)
                break;

            directory = directory.Parent;
        }
        // When no marker is found, nothing is cached. The next call searches again, and this call
        // returns null.
        if (directory == null)
            return null;
        logDirectory = PathUtil.JoinSegments(new string[] { directory.FullName, "Bridges", "Bridges.mcpb" });

        // The "Bridges.mcpb" folder is created on the first successful lookup, so later appends
        // can open a file in it.
        if (!Directory.Exists(logDirectory))
        {
            Directory.CreateDirectory(logDirectory);
        }

        return logDirectory;
    }

    public static void AppendLog(string message)
    {
        string logPath = PathUtil.JoinSegments(new string[] { GetLogDirectory(), "bridges.log" });
        lock (logLock)
        {
            using (StreamWriter writer = File.AppendText(logPath))
            {
                writer.WriteLine(message);
            }
        }
    }
}
