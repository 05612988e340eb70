/*
 * Writes a snapshot of a task's progress to status.json in its output directory, replacing the
 * previous snapshot on each call. Any failure, including a task ID that resolves outside the
 * output root, is swallowed so that reporting never interrupts the task.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Documentize.Plugin.Shared;

public static class StatusReporter
{
    public static void Report(string taskId, double progressPercent, string step, bool isComplete = false, bool isError = false, string error = null)
    {
        try
        {
            string outputDir = PluginEnvironment.TaskOutputDir(taskId);
            Directory.CreateDirectory(outputDir);
            var status = new { taskId, step, progressPercent, isComplete, isError, error, updatedUtc = System.DateTime.UtcNow };
            File.WriteAllText(Path.Combine(outputDir, "status.json"), JsonSerializer.Serialize(status));
        }
        catch { }
    }
}
