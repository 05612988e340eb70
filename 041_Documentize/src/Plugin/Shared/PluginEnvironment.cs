using System;
using System.IO;

namespace Documentize.Plugin.Shared;

/// <summary>
/// Resolves the directories the spawning process passes to each plugin subprocess.
/// </summary>
public static class PluginEnvironment
{
    /// <summary>
    /// The environment variable wins; otherwise a fixed folder under the system temp path is used.
    /// </summary>
    public static string InputDirectory => Environment.GetEnvironmentVariable("PLUGIN_INPUT_DIR")
        ?? Path.Combine(Path.GetTempPath(), "documentize", "input");

    public static string OutputDirectory => Environment.GetEnvironmentVariable("PLUGIN_OUTPUT_DIR")
        ?? Path.Combine(Path.GetTempPath(), "documentize", "output");

    /// <summary>Absolute path to a task's input directory (where the client left the source file).</summary>
    public static string TaskInputDir(string taskId) => TaskDir(InputDirectory, taskId);

    /// <summary>Absolute path to a task's output directory (where the plugin writes its result).</summary>
    public static string TaskOutputDir(string taskId) => TaskDir(OutputDirectory, taskId);

    /// <summary>
    /// Rejects task IDs that resolve outside the base folder, such as "../x" or a rooted path,
    /// because the ID comes from input.
    /// </summary>
    private static string TaskDir(string baseDir, string taskId)
    {
        string dir = Path.Combine(baseDir, taskId);
        string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        // The trailing separator keeps a sibling such as "input2" from matching the "input"
        // prefix.
        string prefix = Path.EndsInDirectorySeparator(baseFull) ? baseFull : baseFull + Path.DirectorySeparatorChar;
        if (!Path.GetFullPath(dir).StartsWith(prefix, StringComparison.Ordinal))
            throw new ArgumentException("Task ID does not name a folder inside " + baseDir, nameof(taskId));
        return dir;
    }
}
