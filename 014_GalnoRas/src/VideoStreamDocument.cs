using System.IO;
using GalnoRas.Conversion.Contracts;

/// <summary>
/// Represents loaded video document
/// </summary>
internal sealed class VideoStreamDocument : LoadedDocument<Stream>
{
    /// <summary>
    /// Initializes new instance of <see cref="VideoStreamDocument"/> class
    /// </summary>
    public VideoStreamDocument(ConvertRequestBuilder request)
        : base(request, new ConverterRegistry())
    {
    }

    /// <summary>
    /// Initializes new instance of <see cref="VideoStreamDocument"/> class
    /// </summary>
    public VideoStreamDocument(ConvertRequestBuilder request, LoadSettings settings)
        : base(request, settings)
    {
    }

    /// <summary>
    /// Inherited member documentation
    /// </summary>
    public override void Load()
    {
        // The video is kept as the opened stream without further parsing.
        document = OpenSource();
    }

    /// <summary>
    /// Inherited member documentation
    /// </summary>
    public override IDocumentInfo GetDocumentInfo()
    {
        return new VideoDocumentInfo(GetFileType(), GetSize());
    }

    /// <summary>
    /// Inherited member documentation
    /// </summary>
    public override int GetPageCount2()
    {
        // A video is always counted as a single page, so pagewise conversion yields one output.
        return 1;
    }
}
