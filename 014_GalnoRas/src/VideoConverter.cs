/*
 * Converts video through a converter supplied by the caller on the video load options. The stream
 * that converter returns is copied in chunks into the output stream and then disposed. Only
 * whole-document conversion works, and single-page requests throw. The supported pairs map every
 * loadable video type to every video and audio type.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class VideoConverter : ConverterBase<VideoStreamDocument, VideoConvertOptions>
{
    public VideoConverter(ConversionRequest request)
        : base(request)
    {
    }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        VideoLoaderFactory.CanLoad,
        FileType.GetAll<VideoFileType>()
            .Concat(FileType.GetAll<AudioFileType>()));

    protected override void WriteOutput(VideoStreamDocument document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        VideoStreamDocument source = document;
        // Load options come from GetPageCount2 on the loaded document. Anything other than
        // VideoLoadOptions, including null, stops the conversion with an exception.
        var videoLoadOptions = ((LoadedDocument<Stream>)document).GetPageCount2() as VideoLoadOptions;
        if (videoLoadOptions == null)
        {
            throw new InvalidConverterSettingsException("Load Options are required for Video Conversion");
        }

        if (videoLoadOptions.VideoConvertee() == null)
        {
            throw new InvalidConverterSettingsException(
                "VideoConvertee interface must be provided for Video Conversion ");
        }

        // VideoConvertee() is called twice, once for the null check and once here, so it must
        // return a usable object both times.
        Stream output = videoLoadOptions.VideoConvertee().ConvertVideo(source.GetDocument(), GetConvertOptions());
        try
        {
            // Copies 16 KB at a time. Seek rewinds the returned stream in case the converter left
            // it at the end, and a stream that cannot seek throws here.
            var buffer = new byte[16 * 1024];
            output.Seek(0, System.IO.SeekOrigin.Begin);
            int read;
            while ((read = output.Read(buffer, 0, buffer.Length)) > 0)
            {
                outputStream.Write(buffer, 0, read);
            }
        }
        finally
        {
            // Disposed even if reading or writing throws.
            output.Dispose();
        }
    }

    protected override void WritePage(VideoStreamDocument document, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException(
            "This conversion is not supported. Only complete conversion is supported (without specifing Page Number )");
    }
}
