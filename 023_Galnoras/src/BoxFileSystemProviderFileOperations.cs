/*
 * Each class wraps one Box action behind Execute: it finds the item with GetExistsFolder or
 * GetExistsFile, acts on it through the BoxManager client, and reports the outcome. Every Execute
 * catches any exception and returns false, or null for the download, so callers never see Box
 * errors. A null item that is dereferenced throws and so ends up as that same failure value. The
 * two delete operations treat a missing item as already done and return true.
 */
using BoxApi.V2;
using BoxApi.V2.Model;
using Galnoras.Auxiliary;
using System;
using System.IO;

/// <summary>
/// Copies the item at Path into the parent folder of SourcePath, as a folder when IsFolder is set
/// and as a file otherwise.
/// </summary>
internal sealed class CopyItemOperation : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IDropboxCopyTarget<BoxManager>
{
    public CopyItemOperation()
    {
    }

    public CopyItemOperation(BoxManager client, string path) : base(client, path)
    {
    }

    public string SourcePath { get; set; }

    public bool IsFolder { get; set; }

    public BoxManager Manager { get; set; }

    public override bool Execute()
    {
        try
        {
            // open target folder
            var targetFolder = GetExistsFolder(System.IO.Path.GetDirectoryName(SourcePath));
            if (IsFolder)
            {
                // copy folder into target folder
                var folder = GetExistsFolder(((S3Operation<BoxManager, bool>)this).Path, false);
                // Both copy calls go through the Manager property rather than Client, so a null
                // Manager throws here and the result is false.
                var copiedFolder = Manager.CopyFolder(folder.Id, targetFolder.Id, null, null);
                // Success means only that Box returned a copied item, so a null result becomes
                // false without an exception.
                return (copiedFolder != null);
            }
            // copy file into target folder
            var file = GetExistsFile(((S3Operation<BoxManager, bool>)this).Client);
            var copiedFile = Manager.CopyFile(file.Id, targetFolder.Id, null, null);
            return (copiedFile != null);
        }
        catch (Exception exc)
        {
            // A missing target or source folder makes the later .Id access throw, so these cases
            // also end here as false.
            return false;
        }
    }
}

/// <summary>
/// Reports whether the folder at Path can be found, using the one-argument GetExistsFolder lookup.
/// </summary>
internal sealed class FolderExistsCheck : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IDropboxFolderTarget<BoxManager>
{
    public FolderExistsCheck()
    {
    }

    public FolderExistsCheck(BoxManager client, string path) : base(client, path)
    {
    }

    public override bool Execute()
    {
        // try to find object
        try
        {
            // open existing folder
            var folder = GetExistsFolder(((S3Operation<BoxManager, bool>)this).Path);
            // check folder exists
            return (folder != null);
        }
        catch (Exception exc)
        {
            return false;
        }
    }
}

internal sealed class DeleteFileOperation : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IFileDeleter<BoxManager>
{
    public DeleteFileOperation()
    {
    }

    public DeleteFileOperation(BoxManager client, string path) : base(client, path)
    {
    }

    public override bool Execute()
    {
        try
        {
            // try to find file
            var file = GetExistsFile(((S3Operation<BoxManager, bool>)this).Client);
            // file doesn't exists
            if (file == null) return true;
            // delete file
            ((S3Operation<BoxManager, bool>)this).Client.DeleteFile(file.Id);
            // done
            return true;
        }
        catch (Exception exc)
        {
            return false;
        }
    }
}

internal sealed class FileExistsCheck : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IFileChecker<BoxManager>
{
    public FileExistsCheck()
    {
    }

    public FileExistsCheck(BoxManager client, string path) : base(client, path)
    {
    }

    public override bool Execute()
    {
        // try to find file
        try
        {
            // find file by file name
            var file = GetExistsFile(((S3Operation<BoxManager, bool>)this).Client);
            // check file exists
            return (file != null);
        }
        catch (Exception exc)
        {
            // False covers both a missing file and any failed lookup, so callers cannot tell the
            // two apart.
            return false;
        }
    }
}

internal sealed class DeleteFolderOperation : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IFolderDeleter<BoxManager>
{
    public DeleteFolderOperation()
    {
    }

    public DeleteFolderOperation(BoxManager client, string path) : base(client, path)
    {
    }

    public override bool Execute()
    {
        // try to find folder
        try
        {
            var folder = GetExistsFolder(((S3Operation<BoxManager, bool>)this).Path, false);
            // folder doesn't exists
            if (folder == null) return true;
            // delete folder recursively
            ((S3Operation<BoxManager, bool>)this).Client.DeleteFolder(folder.Id, true);
        }
        catch (Exception exc)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Differs from FolderExistsCheck only in passing false as the second argument to GetExistsFolder.
/// </summary>
internal sealed class FolderExistsNoCreate : OperationBase<bool>, IOperation<bool>, IClientOperation<BoxManager, bool>, IDirectoryChecker<BoxManager>
{
    public FolderExistsNoCreate()
    {
    }

    public FolderExistsNoCreate(BoxManager client, string path) : base(client, path)
    {
    }

    public override bool Execute()
    {
        // try to find object
        try
        {
            // open existing folder
            var folder = GetExistsFolder(((S3Operation<BoxManager, bool>)this).Path, false);
            // check folder exists
            return (folder != null);
        }
        catch (Exception exc)
        {
            return false;
        }
    }
}

internal sealed class FileDownloadToTempStream : OperationBase<Stream>, IOperation<Stream>, IFileDownloader<BoxManager>, IClientOperation<BoxManager, Stream>
{
    public FileDownloadToTempStream()
    {
    }

    public FileDownloadToTempStream(BoxManager client, string path) : base(client, path)
    {
    }

    /// <summary>
    /// Returns null on any failure, so callers must check for null rather than catch exceptions.
    /// </summary>
    public override Stream Execute()
    {
        try
        {
            // try to find file
            var file = GetExistsFile(((S3Operation<BoxManager, Stream>)this).Client);
            // create return stream
            using (var tmpStream = new MemoryStream())
            {
                // create return stream
                file = ((S3Operation<BoxManager, Stream>)this).Client.GetFile(file.Id, null);
                ((S3Operation<BoxManager, Stream>)this).Client.Read(file, tmpStream);
                // Read leaves the position at the end of the written data, so it is rewound so
                // that Create reads from the first byte rather than from the end.
                tmpStream.Position = 0;
                return TempFileStream.Create(tmpStream);
            }
        }
        catch (Exception exc)
        {
            return null;
        }

    }
}
