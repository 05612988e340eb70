/*
 * A video loading factory that lists seven accepted formats and passes VideoStreamDocument to its
 * base as the document type. Its constructor is private, so callers get instances through Create
 * with their converter settings.
 */
using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Video loader factory.
/// </summary>
internal sealed class VideoLoaderFactory : ConverterFactoryBase
{
    private VideoLoaderFactory(ConverterSettings settings) : base(settings, typeof(VideoStreamDocument))
    {
    }

    /// <summary>
    /// Accepted inputs are MP4, AVI, FLV, MKV, MOV, WebM and WMV; no other video type is listed.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
                                                               {
                                                                   VideoFileType.Mp4,
                                                                   VideoFileType.Avi,
                                                                   VideoFileType.Flv,
                                                                   VideoFileType.Mkv,
                                                                   VideoFileType.Mov,
                                                                   VideoFileType.Webm,
                                                                   VideoFileType.Wmv
                                                               };

    public static VideoLoaderFactory Create(ConverterSettings settings)
    {
        return new VideoLoaderFactory(settings);
    }
}
