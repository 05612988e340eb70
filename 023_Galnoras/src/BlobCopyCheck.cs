/*
 * Starts server-side copies of block blobs within one container. Without Recursive, the single
 * blob at the path is copied to TargetPrefix; with Recursive set, every blob listed below the path
 * is copied to its relative name under TargetPrefix. Set TargetPrefix and Recursive before calling
 * Run. A StorageException at any point yields false, and copies already started are left in place.
 */
using System.Collections.Generic;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;
using System.IO;

internal sealed class BlobCopyCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IDropboxCopyTarget<CloudBlobClient>
{
    #region Private declaration

    private string targetPrefix;

    private bool recursive;

    #endregion

    #region Public properties

    public string TargetPrefix
    {
        get { return targetPrefix; }
        set { targetPrefix = value; }
    }

    public bool Recursive
    {
        get { return recursive; }
        set { recursive = value; }
    }

    #endregion

    #region Constructors

    public BlobCopyCheck()
        : base()
    {
    }

    public BlobCopyCheck(CloudBlobClient client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override bool Run()
    {
        bool result;

        try
        {
            CloudBlobContainer container = this.GetClient().GetContainerReference(this.GetRootContainer());

            // Either every blob below the path or the single blob at the path.
            List<ICloudBlob> sources = this.Recursive
                ? this.ListDirectory(true)
                : new List<ICloudBlob>(new CloudBlockBlob[] { container.GetBlockBlobReference(this.NormalizeKey(this.GetPath())) });

            foreach (ICloudBlob item in sources)
            {
                // Assumes each listed name begins with the path followed by one separator
                // character. For path "docs" and blob "docs/a/b.txt", Substring(5) leaves
                // "a/b.txt", which Path.Combine joins onto TargetPrefix.
                string targetPath = this.Recursive
                    ? Path.Combine(this.TargetPrefix, item.Name.Substring(this.GetPath().Length + 1))
                    : this.TargetPrefix;

                CloudBlockBlob target = container.GetBlockBlobReference(this.NormalizeKey(targetPath));
                // StartCopyFromBlob only begins the copy, so true is returned without waiting for
                // any copy to finish.
                target.StartCopyFromBlob(item as CloudBlockBlob);
            }

            result = true;
        }
        catch (StorageException)
        {
            result = false;
        }

        return result;
    }
}
