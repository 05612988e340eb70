/// <summary>
/// Moves a file or folder within Box storage through the BoxManager client and reports the outcome
/// as a boolean. Run takes the folder branch when IsFolderPathSet is true and otherwise moves a
/// file through MoveFile. Both branches resolve the destination as the parent directory of
/// FolderPath. Path and StorageClient come from the base class, so FolderPath and IsFolderPathSet
/// must be set before Run is called.
/// </summary>
internal sealed class BoxMoveOperation : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxApi.V2.BoxManager, bool>, IBoxManagerHolder<BoxApi.V2.BoxManager>
{
    private string output;

    private bool needCopyFile;

    public BoxMoveOperation()
    {
    }

    public BoxMoveOperation(BoxApi.V2.BoxManager storageClient, string input) : base(storageClient, input)
    {
    }

    public override bool Run()
    {
        try
        {
            if (this.IsFolderPathSet)
            {
                var fromFolder = this.GetFolderForPath(this.Path, false);
                // Only the directory part of FolderPath is used: for example "/a/b/c.txt" targets
                // the folder "/a/b".
                var toFolder = this.GetFolderForPath(System.IO.Path.GetDirectoryName(this.FolderPath));
                try
                {
                    var result = this.StorageClient.MoveFolder(fromFolder.Id, toFolder.Id);
                    // A null result from MoveFolder counts as failure, the same as an exception.
                    return result != null;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            var f = this.MoveFile();
            return f != null;
        }
        catch (System.Exception)
        {
            // Any exception, including a failed lookup inside MoveFile, becomes false instead of
            // reaching the caller.
            return false;
        }
    }

    private BoxApi.V2.Model.File MoveFile()
    {
        var fromFile = this.GetFileForPath(this.StorageClient);
        var toFolder = this.GetFolderForPath(System.IO.Path.GetDirectoryName(this.FolderPath));
        var file = this.StorageClient.MoveFile(fromFile.Id, toFolder.Id);
        return file;
    }

    public string FolderPath
    {
        get
        {
            return output;
        }

        set
        {
            output = value;
        }
    }

    public bool IsFolderPathSet
    {
        get
        {
            return needCopyFile;
        }

        set
        {
            needCopyFile = value;
        }
    }
}
