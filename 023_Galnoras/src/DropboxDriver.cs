/*
 * Wraps DropNetClient calls as single-use operation objects for the Galnoras storage layer: each
 * class takes a client and a path, and its Execute makes one Dropbox request. File paths go
 * through NormalizeKey before reaching the client, while folder paths go through FormatPrefix. The
 * boolean operations return false when no client is set or when the request throws, so a caller
 * cannot tell a missing item from a failed request. Download and listing catch nothing, so client
 * errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using DropNet;
using DropNet.Models;
using Galnoras.Storage;

#region  dropbox internal classes

/// <summary>
/// Deletes a single entry whose path is normalized as a file key, unlike FolderDeleteOperation,
/// which builds the folder prefix form.
/// </summary>
internal sealed class FileDeleteOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IFileDeleter<DropNetClient>
{
    #region

    public FileDeleteOperation()
        : base()
    { }

    public FileDeleteOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  IOperation<bool> Members

    public override bool Execute()
    {
        if (this.client == null)
            return false;

        try
        {
            this.client.Delete(NormalizeKey(this.path));
            return true;
        }
        catch
        {
            // Any client error, a missing file included, is reported as false instead of being
            // thrown.
            return false;
        }
    }

    #endregion
}

/// <summary>
/// Removes a folder through the same client Delete call used for files; only the path form differs.
/// </summary>
internal sealed class FolderDeleteOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IFolderDeleter<DropNetClient>
{
    #region

    public FolderDeleteOperation()
        : base()
    { }

    public FolderDeleteOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  IOperation<bool> Members

    public override bool Execute()
    {
        if (this.client == null)
            return false;

        try
        {
            this.client.Delete(FormatPrefix(this.path));
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion
}

internal sealed class FileExistsOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IFileChecker<DropNetClient>
{
    #region

    public FileExistsOperation()
        : base()
    { }

    public FileExistsOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  IOperation<bool> Members

    public override bool Execute()
    {
        if (this.client == null)
            return false;

        try
        {
            // An entry that exists but is a folder gives false, and a failed lookup for a missing
            // path lands in the catch, so that also gives false.
            return !this.client.GetMetaData(NormalizeKey(this.path)).Is_Dir;
        }
        catch
        {
            return false;
        }
    }

    #endregion
}

internal sealed class FileDownloadOperation : DropboxOperationBase<Stream>, IOperation<Stream>, IFileDownloader<DropNetClient>, IClientOperation<DropNetClient, Stream>
{
    #region

    public FileDownloadOperation()
        : base()
    { }

    public FileDownloadOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  BaseOperation<Stream> Members

    public override Stream Execute()
    {
        // A missing client gives null here, and nothing below is wrapped in try/catch, so lookup
        // and download errors propagate.
        if (this.client == null)
            return null;

        // get the meta data
        string fullPath = FormatPrefix(System.IO.Path.GetDirectoryName(this.path));
        // The lookup is for the parent folder rather than the file, and a null result stops the
        // download. For example, "docs/a.txt" checks the prefixed "docs" before fetching the file.
        MetaData metaData = this.client.GetMetaData(fullPath);
        if (metaData == null)
            return null;

        // The whole file is held in memory. The normalized path is passed to GetFile.
        return new MemoryStream(this.client.GetFile(NormalizeKey(this.path)));
    }

    #endregion
}

internal sealed class DirectoryExistsOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IDirectoryChecker<DropNetClient>
{
    #region

    public DirectoryExistsOperation()
        : base()
    { }

    public DirectoryExistsOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  IOperation<bool> Members

    public override bool Execute()
    {
        if (this.client == null)
            return false;

        try
        {
            // Uses the opposite Is_Dir test from FileExistsOperation, with the folder prefix form
            // of the path.
            return this.client.GetMetaData(FormatPrefix(this.path)).Is_Dir;
        }
        catch
        {
            return false;
        }
    }

    #endregion
}

internal sealed class ListDirectoryOperation : DropboxOperationBase<FileSystemEntity[]>, IOperation<FileSystemEntity[]>, IDirectoryLister<DropNetClient>, IClientOperation<DropNetClient, FileSystemEntity[]>
{
    #region

    public ListDirectoryOperation()
        : base()
    { }

    public ListDirectoryOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  BaseOperation<FileSystemEntity[]> Members

    public override FileSystemEntity[] Execute()
    {
        // A missing client yields an empty array rather than null, so callers can iterate without
        // a null check.
        if (this.client == null)
            return new FileSystemEntity[] { };

        MetaData data = this.client.GetMetaData(FormatPrefix(this.path));
        var files = new List<FileSystemEntity>();
        // Only the direct children in Contents are mapped, and the listed folder's own entry is
        // left out. The revision string serves as the entity Guid, so a folder holding a.txt and
        // sub gives two entities.
        foreach (MetaData obj in data.Contents)
        {
            files.Add(new FileSystemEntity() { Guid = obj.Rev, Name = obj.Name, IsDirectory = obj.Is_Dir, DateModified = obj.ModifiedDate, Size = obj.Bytes });
        }
        return files.ToArray();
    }

    #endregion
}

internal sealed class MoveOperation : DropboxOperationBase<bool>, IOperation<bool>, IClientOperation<DropNetClient, bool>, IBoxManagerHolder<DropNetClient>
{
    #region

    public MoveOperation()
        : base()
    { }

    public MoveOperation(DropNetClient client, string path)
        : base(client, path)
    { }

    #endregion

    #region  Properties

    #region  TargetPath

    /// <summary>
    /// Destination of the move. Only Execute reads it, and it is normalized like the source key, so
    /// it must be set before Execute runs.
    /// </summary>
    private string __PrivateTargetPath;
    /// <summary>
    /// Gets or sets TargetPath
    /// </summary>
    public string TargetPath
    {
        get { return __PrivateTargetPath; }
        set { __PrivateTargetPath = value; }
    }

    #endregion

    #region  Overwrite

    private bool __PrivateOverwrite;
    /// <summary>
    /// Gets or sets Overwrite
    /// </summary>
    public bool Overwrite
    {
        get { return __PrivateOverwrite; }
        set { __PrivateOverwrite = value; }
    }

    #endregion

    #endregion

    #region  IOperation<bool> Members

    public override bool Execute()
    {
        if (this.client == null)
            return false;

        try
        {
            // Source and target both pass through NormalizeKey, and any client failure turns into
            // false below.
            this.client.Move(NormalizeKey(this.path), NormalizeKey(this.TargetPath));
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion
}
#endregion
