/*
 * Checks whether a block blob exists at the action's path inside its root container by fetching
 * the blob's attributes. Any StorageException, including the one raised when the blob is missing,
 * becomes false instead of propagating.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;

internal sealed class BlobAttributesCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IFileChecker<CloudBlobClient>
{
    #region Constructors

    public BlobAttributesCheck()
        : base()
    {
    }

    public BlobAttributesCheck(CloudBlobClient client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override bool Run()
    {
        try
        {
            CloudBlobContainer container = this.GetClient().GetContainerReference(this.GetRootContainer());

            // Construct blob.
            ICloudBlob blob = container.GetBlockBlobReference(this.NormalizeKey(this.GetPath()));
            // FetchAttributes sends a request to the service. Reaching the next line means the
            // blob answered, so success alone is the result.
            blob.FetchAttributes();

            return true;
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
