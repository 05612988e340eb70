/// <summary>
/// Write-only target that receives a file name and a directory as separate calls.
/// </summary>
internal interface IFileNameSetter
{
    void SetFileName(string fileName);

    void SetDirectory(string directory);
}
