/// <summary>
/// Copies a Dropbox item from Path to CopyTargetPath through DropNetClient and returns true on
/// success. Both paths go through NormalizeKey from the base class, so CopyTargetPath must be set
/// before Execute. Execute returns false when there is no client and when Copy throws, so callers
/// cannot tell these two cases apart.
/// </summary>
internal sealed class DropboxCopyOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNet.DropNetClient, bool>, IDropboxCopyTarget<DropNet.DropNetClient>
{
    private System.IO.Stream Stream;

    private string OutputPath;

    private bool NeedCopyFile;

    public DropboxCopyOperation()
    {
    }

    public DropboxCopyOperation(DropNet.DropNetClient storageClient, string path) : base(storageClient, path)
    {
    }

    public System.IO.Stream CopyStream2()
    {
        return Stream;
    }

    public void CopyStream2(System.IO.Stream value)
    {
        Stream = value;
    }

    public override bool Execute()
    {
        // Without a client nothing is attempted and the copy reports failure.
        if (this.StorageClient == null)
        {
            return false;
        }

        try
        {
            // Source and target are both only normalized, while the create-folder operation runs
            // its path through FormatPrefix.
            this.StorageClient.Copy(this.NormalizeKey(this.Path), this.NormalizeKey(this.CopyTargetPath));
            return true;
        }
        catch
        {
            return false;
        }
    }

    public string CopyTargetPath
    {
        get
        {
            return OutputPath;
        }

        set
        {
            OutputPath = value;
        }
    }

    public bool IsCopyTargetSet
    {
        get
        {
            return this.NeedCopyFile;
        }

        set
        {
            this.NeedCopyFile = value;
        }
    }
}
