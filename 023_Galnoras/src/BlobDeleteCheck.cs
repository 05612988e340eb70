/*
 * Deletes the single block blob at the path in the root container and returns whether a blob was
 * actually removed.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;

internal sealed class BlobDeleteCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IFileDeleter<CloudBlobClient>
{
    #region Constructors

    public BlobDeleteCheck()
        : base()
    {
    }

    public BlobDeleteCheck(CloudBlobClient client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override bool Run()
    {
        try
        {
            CloudBlobContainer container = this.GetClient().GetContainerReference(this.GetRootContainer());
            ICloudBlob blob = container.GetBlockBlobReference(this.NormalizeKey(this.GetPath()));

            // DeleteIfExists returns false when nothing existed at the key, so a missing blob and
            // a StorageException both give false.
            return blob.DeleteIfExists();
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
