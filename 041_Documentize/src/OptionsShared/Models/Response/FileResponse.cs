/*
 * Models a file task's status or result, carrying a status string, a numeric status code, progress
 * counters, output files and optional result data. The static factories fix Status and StatusCode
 * together for each state: Complete uses 200 with CompleteStatus, Error uses 500 with the caller's
 * message, Process uses 204 with ProcessingStatus, and Step uses 203 with the step text. Error,
 * Process and Step start from an empty SharedFiles list, while Complete keeps the list it is
 * given.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Documentize.OptionsShared.Models.Response;

public class FileResponse
{
    public const string CompleteStatus = "Complete";
    public const string ProcessingStatus = "Processing";
    public const string StepStatus = "Step";
    public int StatusCode { get; set; }
    public string Status { get; set; }
    public string Text { get; set; }
    public int ProgressTotal { get; set; }
    public int ProgressCurrent { get; set; }

    public FileResponse() { }

    public FileResponse(int statusCode, string message)
    {
        Status = message;
        StatusCode = statusCode;
    }

    /// <summary>
    /// Copies Status, StatusCode and Text from another response and attaches a folder name. A null
    /// source gives null strings and code 0 instead of throwing.
    /// </summary>
    public FileResponse(FileResponse error, string folderName)
    {
        Status = error?.Status;
        StatusCode = error?.StatusCode ?? 0;
        Text = error?.Text;
        FolderName = folderName;
    }

    public FileResponse(List<FileSafeResult> sharedFiles)
    {
        SharedFiles = sharedFiles;
    }

    public System.DateTime? Updated { get; set; }
    public List<FileSafeResult> SharedFiles { get; set; }
    public System.Collections.ObjectModel.Collection<string> Files { get; set; }
    public FileProcessingErrorCode FileProcessingErrorCode { get; set; }
    /// <summary>
    /// Counts Files, not SharedFiles; a null Files gives 0.
    /// </summary>
    public int FileCount => Files?.Count ?? 0;
    public string FileName { get; set; }
    public string FolderName { get; set; }

    /// <summary>
    /// Holds structured result data for the response.
    /// </summary>
    public object ResultData { get; set; }

    /// <summary>
    /// Holds the original exception for error reporting.
    /// </summary>
    [JsonIgnore]
    public System.Exception Exception { get; set; }

    /// <summary>
    /// Creates a completed response with output files.
    /// </summary>
    public static FileResponse Complete(List<FileSafeResult> sharedFiles, string folder, string fileName, object resultData = null)
    {
        return new FileResponse(sharedFiles)
        {
            FileName = fileName,
            FolderName = folder,
            Status = CompleteStatus,
            StatusCode = 200,
            ResultData = resultData
        };
    }

    /// <summary>
    /// Creates an error response preserving the exception.
    /// </summary>
    public static FileResponse Error(string folder, string fileName, string message, System.Exception ex)
    {
        // Status holds free-form message text here, so StatusCode 500, not the Status string,
        // identifies the error case.
        return new FileResponse(new List<FileSafeResult>())
        {
            FileName = fileName,
            FolderName = folder,
            Status = message,
            StatusCode = 500,
            Exception = ex
        };
    }

    /// <summary>
    /// Creates a processing (in-progress) response.
    /// </summary>
    public static FileResponse Process(string folder, string fileName)
    {
        // SharedFiles is an empty list rather than null while work is still in progress.
        return new FileResponse(new List<FileSafeResult>())
        {
            FileName = fileName,
            FolderName = folder,
            Status = ProcessingStatus,
            StatusCode = 204
        };
    }

    /// <summary>
    /// Creates a step-progress response.
    /// </summary>
    public static FileResponse Step(string folder, string fileName, string stepMessage)
    {
        // Like Error, Step puts free text in Status; code 203 marks it as a step update.
        return new FileResponse(new List<FileSafeResult>())
        {
            FileName = fileName,
            FolderName = folder,
            Status = stepMessage,
            StatusCode = 203
        };
    }
}
