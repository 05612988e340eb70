/*
 * The outcome record a plugin writes after a task: the result folder and file or files for
 * zipping, or an error flag and message. AfterActionWriter serializes it to {taskId}.json.
 */
using System.Text.Json;
using Documentize.OptionsShared.Models.Response;

namespace Documentize.Entities.Tasks;

public class AfterActionParams
{
    public string FolderName { get; set; }
    public string OutputFolder { get; set; }
    public string ResultFileName { get; set; }
    public string ResultFilePath { get; set; }
    public string[] FileNamesForZip { get; set; }
    public bool MultipleDownloads { get; set; }
    public FileProcessingErrorCode FileProcessingErrorCode { get; set; }
    public JsonElement? ResultData { get; set; }
    public bool IsError { get; set; }
    public string ErrorMessage { get; set; }

    public JsonElement? PrecomputedResponse { get; set; }
}
