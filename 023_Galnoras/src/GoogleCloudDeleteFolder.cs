using SaaSpose.API.Data.Google;

/// <summary>
/// This class provides functionality to remove a folder from storage
/// </summary>
internal sealed class GoogleCloudDeleteFolder : GoogleCloudOperation<bool>, IOperation<bool>, IClientOperation<GoogleCloudProvider, bool>, IFolderDeleter<GoogleCloudProvider>
{
    public GoogleCloudDeleteFolder()
    {
    }

    /// <summary>
    /// Constructor of objects for Google Cloud Storage realization
    /// </summary>
    /// <param name="provider"> Provider</param>
    /// <param name="path">Path to object</param>
    public GoogleCloudDeleteFolder(GoogleCloudProvider provider, string path)
        : base(provider, path)
    {
    }

    /// <summary>
    /// Removes folder from storage
    /// </summary>
    /// <returns>True if operation is successful</returns>
    public override bool Execute()
    {
        try
        {
            // Deletes by prefix, so everything under it is affected. A path whose prefix is one
            // character or less becomes an empty prefix.
            this.GetClient().RemoveFolder(this.FolderPath(), this.FormatPrefix(this.GetPath()), true);
            return true;
        }
        catch (GoogleCloudExc)
        {
            return false;
        }
    }
}
