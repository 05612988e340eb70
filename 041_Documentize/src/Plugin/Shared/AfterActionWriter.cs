/*
 * Serializes an AfterActionParams outcome to {taskId}.json in the given output directory. Three
 * entry points cover a single result file, several files and an error.
 */
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Documentize.Entities.Tasks;

namespace Documentize.Plugin.Shared;

public static class AfterActionWriter
{
    public static Task WriteSuccessAsync(string taskId, string outputDir, string resultFileName)
        => WriteAsync(taskId, outputDir, new AfterActionParams { FolderName = taskId, OutputFolder = outputDir, ResultFileName = resultFileName, ResultFilePath = Path.Combine(outputDir, resultFileName), MultipleDownloads = false, IsError = false });

    /// <summary>
    /// ResultFileName takes the first name so that single-file readers still find a name. An empty
    /// array gives an empty string, and ResultFilePath stays unset.
    /// </summary>
    public static Task WriteMultipleAsync(string taskId, string outputDir, string[] fileNames)
        => WriteAsync(taskId, outputDir, new AfterActionParams { FolderName = taskId, OutputFolder = outputDir, ResultFileName = fileNames.Length > 0 ? fileNames[0] : string.Empty, MultipleDownloads = true, FileNamesForZip = fileNames, IsError = false });

    public static Task WriteErrorAsync(string taskId, string outputDir, string errorMessage)
        => WriteAsync(taskId, outputDir, new AfterActionParams { FolderName = taskId, OutputFolder = outputDir, IsError = true, ErrorMessage = errorMessage });

    /// <summary>
    /// The directory is created first so the write cannot fail on a missing folder; an existing
    /// {taskId}.json is overwritten.
    /// </summary>
    private static async Task WriteAsync(string taskId, string outputDir, AfterActionParams aap) { Directory.CreateDirectory(outputDir); await File.WriteAllTextAsync(Path.Combine(outputDir, taskId + ".json"), JsonSerializer.Serialize(aap)); }
}
