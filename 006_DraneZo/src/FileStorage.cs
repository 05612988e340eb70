/// <summary>
/// Writes bytes and streams to files whose paths come from a ConfigNode4 built from the
/// constructor's root path. Encode, the stream-copy methods and OpenStream call
/// ImageHelpers.EnsureDirectoryExists and then create or overwrite the target file. Several
/// interface members do nothing or return a fixed result.
/// </summary>
internal sealed class FileStorage : IResourceStreams, IStreamTextCodec
{
    private readonly string rootPath;
    private readonly ConfigNode4 settings;
    public FileStorage(string path) {
        Guard.bghj(path, StringTable5.Lookup(-844738599));
        rootPath = path;
        settings = new ConfigNode4(rootPath);
    }

    /// <summary>
    /// Returns the result of Clone on the settings rather than the shared instance itself.
    /// </summary>
    public ConfigNode4 GetEncoder() { return (ConfigNode4)settings.Clone(); }

    /// <summary>
    /// The format argument is unused. The returned string comes from settings.eira, not from the
    /// path that was written.
    /// </summary>
    public string Encode(byte[] data, ImageFormat2 format, string name) {
        string path = settings.eiqx(name); ImageHelpers.EnsureDirectoryExists(path);
        using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            stream.Write(data, 0, data.Length);
        }
        return settings.eira(name);
    }

    /// <summary>
    /// Writes exactly as Encode does, then returns only the file-name part of Encode's result.
    /// </summary>
    public string Decode(byte[] data, ImageFormat2 format, string name) {
        return System.IO.Path.GetFileName(Encode(data, format, name)); }

    /// <summary>
    /// Always returns false and leaves value as it was passed in.
    /// </summary>
    public bool TryLookup(string key, ref string value) { return false; }

    public void __nbae1d3bdab74ccc113f5d8ab(string first, string second) { }

    public string ReadText(System.IO.Stream source, string name) { CopyToFile(source, settings.eiqx(name)); return name; }

    public void WriteStream(System.IO.Stream source, string name) { CopyToFile(source, settings.eiqx(name)); }

    public string FormatRange(int first, int second) {
        return string.Format(StringTable5.Lookup(-844747342), first, second); }

    public string ReadToken(System.IO.Stream source, string name) { CopyToFile(source, System.IO.Path.Combine(settings.eiqo(), name)); return name; }

    public string GetSeparator() { return null; }

    /// <summary>
    /// Copies from the source's current position to its end in 1024-byte chunks. The source is
    /// neither rewound nor disposed.
    /// </summary>
    private static void CopyToFile(System.IO.Stream source, string path) { ImageHelpers.EnsureDirectoryExists(path);
        using (System.IO.FileStream target = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            byte[] buffer = new byte[1024];
            int count;
            while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, count);
            }
        }
    }

    /// <summary>
    /// Any existing file at this path is truncated, and the caller owns and must dispose the
    /// returned stream.
    /// </summary>
    public System.IO.Stream OpenStream(string name) { string path = System.IO.Path.Combine(settings.eiqo(), name); ImageHelpers.EnsureDirectoryExists(path); return new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite); }

    public void __na2f6b5defee58657a79a3bd5(System.IO.Stream stream) { }
}
