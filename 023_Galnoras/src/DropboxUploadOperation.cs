/// <summary>
/// Uploads UploadStream to Dropbox by splitting Path into a directory and a file name for
/// DropNetClient.UploadFile. Unlike the copy and create-folder operations, Execute catches no
/// exceptions, so an upload failure reaches the caller.
/// </summary>
internal sealed class DropboxUploadOperation : DropboxOperationBase<bool>, IOperation<bool>, IDropboxClientHolder<DropNet.DropNetClient>, IClientOperation<DropNet.DropNetClient, bool>
{
    private System.IO.Stream uploadStream;

    public DropboxUploadOperation()
    {
    }

    public DropboxUploadOperation(DropNet.DropNetClient storageClient, string path) : base(storageClient, path)
    {
    }

    public override bool Execute()
    {
        if (this.StorageClient == null)
        {
            return false;
        }

        // For example a Path of "docs/a.txt" gives the filename "a.txt" and the directory "docs";
        // only the directory is normalized.
        string filename = System.IO.Path.GetFileName(this.Path);
        string directoryName = System.IO.Path.GetDirectoryName(this.Path);

        this.StorageClient.UploadFile(this.NormalizeKey(directoryName), filename, this.UploadStream);
        return true;
    }

    public System.IO.Stream UploadStream
    {
        get
        {
            return uploadStream;
        }

        set
        {
            uploadStream = value;
        }
    }
}
