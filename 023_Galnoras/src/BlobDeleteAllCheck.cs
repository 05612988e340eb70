/*
 * Deletes every blob that ListDirectory(true) returns under the path, one request per blob, and
 * returns true once the loop ends. A StorageException stops the loop and yields false, and blobs
 * deleted before it stay deleted.
 */
using System.Collections.Generic;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;

internal sealed class BlobDeleteAllCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IFolderDeleter<CloudBlobClient>
{
    #region Constructors

    public BlobDeleteAllCheck()
        : base()
    {
    }

    public BlobDeleteAllCheck(CloudBlobClient client, string path)
        : base(client, path)
    {
    }

    #endregion
    
    public override bool Run()
    {
        try
        {
            // List all blobs in the directory
            List<ICloudBlob> list = this.ListDirectory(true);
            foreach (ICloudBlob item in list)
            {
                // DeleteIfExists tolerates a blob that was removed between listing and deleting.
                item.DeleteIfExists();
            }

            return true;
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
