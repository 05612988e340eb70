/// <summary>
/// Binds the shared operation base to DropNetClient for Dropbox operations and overrides
/// FormatPrefix. FormatPrefix combines '/' with the normalized path through a resolved format
/// string.
/// </summary>
internal abstract class DropboxOperationBase<T0> : S3Operation<DropNet.DropNetClient, T0>
{
    public DropboxOperationBase()
    {
    }

    public DropboxOperationBase(DropNet.DropNetClient storageClient, string path) : base(storageClient, path)
    {
    }

    public override string FormatPrefix(string dropboxPath)
    {
        return string.Format(StringResolver.DecodeString(-573985188), '/', this.NormalizeKey(dropboxPath));
    }
}
