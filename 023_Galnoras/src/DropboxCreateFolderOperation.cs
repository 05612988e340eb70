/// <summary>
/// Creates a Dropbox folder at Path through DropNetClient and returns false when there is no client
/// or when CreateFolder throws. The path first goes through FormatPrefix, so it takes the '/'-based
/// form built in DropboxOperationBase.
/// </summary>
internal sealed class DropboxCreateFolderOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNet.DropNetClient, bool>, IDropboxFolderTarget<DropNet.DropNetClient>
{
    public DropboxCreateFolderOperation()
    {
    }

    public DropboxCreateFolderOperation(DropNet.DropNetClient storageClient, string path) : base(storageClient, path)
    {
    }

    public override bool Execute()
    {
        if (this.StorageClient == null)
        {
            return false;
        }

        try
        {
            this.StorageClient.CreateFolder(this.FormatPrefix(this.Path));
            return true;
        }
        catch
        {
            return false;
        }
    }
}
