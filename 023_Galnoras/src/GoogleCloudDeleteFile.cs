using SaaSpose.API.Data.Google;

/// <summary>
/// This class provides functionality to remove a file from storage
/// </summary>
internal sealed class GoogleCloudDeleteFile : GoogleCloudOperation<bool>, IOperation<bool>, IClientOperation<GoogleCloudProvider, bool>, IFileDeleter<GoogleCloudProvider>
{
    public GoogleCloudDeleteFile()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage realization
    /// </summary>
    /// <param name="provider"> Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudDeleteFile(GoogleCloudProvider provider, string path)
        : base(provider, path)
    {
    }

    /// <summary>
    /// Removes file from storage
    /// </summary>
    /// <returns>True if operation is successful</returns>
    public override bool Execute()
    {
        try
        {
            // Deletes the single object keyed by the normalised path in the FolderPath container.
            // Only GoogleCloudExc turns into false.
            this.GetClient().RemoveObject(this.FolderPath(), NormalizeKey(this.GetPath()), false);
            return true;
        }
        catch (GoogleCloudExc)
        {
            return false;
        }
    }
}
