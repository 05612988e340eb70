using SaaSpose.API.Data.Google;

/// <summary>
/// This class provides functionality to create a folder in storage
/// </summary>
internal sealed class GoogleCloudCreateFolder : GoogleCloudOperation<bool>, IOperation<bool>, IClientOperation<GoogleCloudProvider, bool>, IDropboxFolderTarget<GoogleCloudProvider>
{
    public GoogleCloudCreateFolder()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage realization
    /// </summary>
    /// <param name="provider"> Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudCreateFolder(GoogleCloudProvider provider, string path) : base(provider, path)
    {
    }

    /// <summary>
    /// Creates folder for uploading file
    /// </summary>
    /// <returns>True if operation is successful</returns>
    public override bool Execute()
    {
        try
        {
            // Leading and trailing slashes are trimmed, so "/a/b/" becomes "a/b". Only
            // GoogleCloudExc turns into false; other exceptions propagate.
            this.GetClient().CreateFolder(this.FolderPath(), this.GetPath().Trim('/'));
            return true;
        }
        catch (GoogleCloudExc)
        {
            return false;
        }
    }
}
