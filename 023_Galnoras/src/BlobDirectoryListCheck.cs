/*
 * Reports whether a virtual directory in the root container holds at least one blob by listing
 * under the normalized path. An empty directory, like any StorageException, gives false.
 */
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

internal sealed class BlobDirectoryListCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IDirectoryChecker<CloudBlobClient>
{
    #region Constructors

    public BlobDirectoryListCheck()
        : base()
    {
    }

    public BlobDirectoryListCheck(CloudBlobClient client, string path)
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
            CloudBlobDirectory directory = container.GetDirectoryReference(this.NormalizeKey(this.GetPath()));
            // Passing true lists flat, so blobs in nested subdirectories also count. Any stops at
            // the first item, so the rest of the listing is not enumerated.
            return directory.ListBlobs(true).Any();
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
