/*
 * Uploads the contents of UploadStream to a block blob at the path in the root container,
 * replacing any blob already there. It returns true on success or false on a StorageException.
 * UploadStream must be set before Run is called.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;
using System.IO;

internal sealed class BlobUploadCheck : AzureAction<bool>, IOperation<bool>, IDropboxClientHolder<CloudBlobClient>, IClientOperation<CloudBlobClient, bool>
{
    #region Private declaration

    /// <summary>
    /// Run neither rewinds nor disposes this stream, so positioning and closing it are left to the
    /// caller.
    /// </summary>
    private Stream fileStream;

    #endregion

    #region public properties

    public Stream UploadStream
    {
        get { return fileStream; }
        set { fileStream = value; }
    }

    #endregion

    #region Constructors

    public BlobUploadCheck()
        : base()
    {
    }

    public BlobUploadCheck(CloudBlobClient client, string path)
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
            // The upload reads from the stream's current position. The three nulls take the client
            // defaults for access condition, request options and operation context.
            blob.UploadFromStream(this.UploadStream, null, null, null);

            return true;
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
