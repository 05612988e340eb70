using System.IO;

namespace Documentize.OptionsShared.Models.Response;

/// <summary>
/// One output file as reported to the caller; the local path stays out of the serialized public
/// properties.
/// </summary>
public class FileSafeResult
{
    protected string _localFilePath;

    public bool IsSuccess { get; set; }
    public string id { get; set; }
    public string FileName { get; set; }
    public string UploadFileName { set; get; }
    public string idUpload { get; set; }

    /// <summary>Length of the local file, or null when no local path is set.</summary>
    public long? FileLength => _localFilePath is null ? null : new FileInfo(_localFilePath).Length;

    /// <summary>Returns the local path, or null when none was given.</summary>
    public string GetLocalFilePath() => _localFilePath;

    /// <summary>
    /// Results start out successful; a caller must clear IsSuccess explicitly.
    /// </summary>
    public FileSafeResult() { IsSuccess = true; }

    /// <param name="localFilePath">Absolute path of the file written by the service.</param>
    public FileSafeResult(string localFilePath) : this() { _localFilePath = localFilePath; }
}
