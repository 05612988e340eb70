/// <summary>
/// Image source that can check whether it reads text readers or raw bytes, check whether it writes,
/// and parse through TryRead into an INode2. It also has an enabled switch.
/// </summary>
internal interface IImageSource
{
    IChunkReader GetReader();

    PdfObjectType GetObjectType();

    bool CanRead(ITextReader2 reader);

    bool CanRead(byte[] data);

    bool CanWrite(IStreamWriter3 writer);

    bool TryRead(byte[] data, ITextReader2 reader, out INode2 result);

    bool IsEnabled();

    void SetEnabled(bool value);
}
