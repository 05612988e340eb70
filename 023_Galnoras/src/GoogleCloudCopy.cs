using SaaSpose.API.Data.Google;

/// <summary>
/// This class provides functionality to copy a file or folder in storage
/// </summary>
internal sealed class GoogleCloudCopy : GoogleCloudOperation<bool>, IOperation<bool>, IClientOperation<GoogleCloudProvider, bool>, IDropboxCopyTarget<GoogleCloudProvider>
{
    /// <summary>
    /// Target path
    /// </summary>
    private string targetPath;

    /// <summary>
    /// Folder flag
    /// </summary>
    private bool copyFlag;

    public GoogleCloudCopy()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage
    /// </summary>
    /// <param name="provider">Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudCopy(GoogleCloudProvider provider, string path)
        : base(provider, path)
    {
    }

    /// <summary>
    /// Copies the file or folder
    /// </summary>
    /// <returns>True if operation is successful</returns>
    public override bool Execute()
    {
        try
        {
            // IsFolder defaults to false, so a file copy is made unless it is set first. Source
            // and target share the FolderPath container.
            if (this.IsFolder())
            {
                // Folder copies use prefixes, and a prefix of one character or less becomes empty.
                this.GetClient().CopyFolder(this.FolderPath(), this.FormatPrefix(this.GetPath()), this.FolderPath(), this.FormatPrefix(this.TargetPath()));
            }
            else
            {
                // File copies use normalised keys. TargetPath must be set before Execute.
                this.GetClient().CopyFile(this.FolderPath(), NormalizeKey(this.GetPath()), this.FolderPath(), NormalizeKey(this.TargetPath()));
            }

            return true;
        }
        catch(GoogleCloudExc)
        {
            return false;
        }
    }

    /// <summary>
    /// Target path getter
    /// </summary>
    /// <returns>Target path</returns>
    public string TargetPath()
    {
        return this.targetPath;
    }

    /// <summary>
    /// Target path setter
    /// </summary>
    /// <param name="value">Target path</param>
    public void TargetPath(string value)
    {
        this.targetPath = value;
    }

    /// <summary>
    /// Copy directory flag getter
    /// </summary>
    /// <returns>Is directory</returns>
    public bool IsFolder()
    {
        return this.copyFlag;
    }

    /// <summary>
    /// Copy directory flag setter
    /// </summary>
    /// <param name="value">Is directory</param>
    public void IsFolder(bool value)
    {
        this.copyFlag = value;
    }
}
