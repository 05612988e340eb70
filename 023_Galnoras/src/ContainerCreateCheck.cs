/*
 * Creates the root container when it is missing. CreateIfNotExists returns true only when this
 * call created the container, so an existing container gives false, as does any StorageException.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;

internal sealed class ContainerCreateCheck : AzureAction<bool>, IOperation<bool>, IClientOperation<CloudBlobClient, bool>, IDropboxFolderTarget<CloudBlobClient>
{
    #region Constructors

    public ContainerCreateCheck()
        : base()
    {
    }

    public ContainerCreateCheck(CloudBlobClient client, string path)
        : base(client, path)
    {
    }

    #endregion

    public override bool Run()
    {
        try
        {
            CloudBlobContainer container = this.GetClient().GetContainerReference(this.GetRootContainer());

            // A false result here does not always mean failure, because the container may already
            // exist.
            return container.CreateIfNotExists();
        }
        catch (StorageException)
        {
            return false;
        }
    }
}
