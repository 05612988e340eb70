/*
 * Turns a presentation into a video. It plays the slide animations, captures each frame as a PNG
 * in memory, and hands the frames to the video connector held in the presentation load options.
 * The connector produces the encoded video stream, which is then copied to the output. Missing
 * load options, a missing connector or missing convert options fail before any rendering with
 * InvalidConverterSettingsException, and single-page output is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Slides.Export;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PresentationVideoConverter : ConverterBase<ProtectedPresentationLoader, VideoConvertOptions>
{
    public PresentationVideoConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs each loadable presentation type with every video file type.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(PresentationFileSet.CanLoad, FileType.GetAll<VideoFileType>());

    protected override void WriteOutput(ProtectedPresentationLoader document, Stream outputStream, CancellationToken token = default)
    {
        var presentationLoadOptions = document.GetLoadOptions() as PresentationLoadOptions;
        if (presentationLoadOptions == null || presentationLoadOptions.GetVideoConnector() == null)
        {
            throw new InvalidConverterSettingsException("VideoRenderer is null!");
        }

        var videoConvertOptionsModel = GetConvertOptions();
        if (videoConvertOptionsModel == null)
        {
            throw new InvalidConverterSettingsException("The convert option is invalid. Please proof it.");
        }

        // Every frame stays in memory until encoding, so memory use grows with presentation length
        // times FramesPerSecond.
        var capturedFrames = new List<Stream>();

        using (var animationsGenerator = new PresentationAnimationsGenerator(document.GetDocument()))
        using (var presentationPlayer = new PresentationPlayer(animationsGenerator, videoConvertOptionsModel.FramesPerSecond))
        {
            // The handler is attached before Run so that each frame raised during playback is
            // saved as a PNG and appended in playback order.
            presentationPlayer.FrameTick += (_, e) =>
            {
                var stream = new MemoryStream();
                e.GetFrame().Save(stream, Aspose.Slides.ImageFormat.Png);
                capturedFrames.Add(stream);
            };

            // Running the slides through the generator is what raises FrameTick; both the
            // generator and the player are disposed when this using block ends.
            animationsGenerator.Run(document.GetDocument().Slides);
        }

        Stream videoStream;
        try
        {
            // The connector receives the complete frame list together with the convert options.
            // The finally block disposes every frame whether encoding succeeds or throws.
            videoStream = presentationLoadOptions.GetVideoConnector().CreateVideoFromPngFrames(capturedFrames, videoConvertOptionsModel);
        }
        finally
        {
            // dispose frames
            foreach (var frame in capturedFrames)
                frame.Dispose();
        }

        try
        {
            // copy from video stream to target stream
            var buffer = new byte[16 * 1024];
            // Rewinds the stream so the copy starts from the first byte, whatever position the
            // connector left it at.
            videoStream.Seek(0, SeekOrigin.Begin);
            int read;

            // Copies in 16 KB chunks until Read returns 0, which marks the end of the video
            // stream.
            while ((read = videoStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                outputStream.Write(buffer, 0, read);
            }
        }
        finally
        {
            // Frames and the video stream are disposed whether or not the conversion succeeds.
            videoStream.Dispose();
        }
    }

    /// <summary>
    /// Always throws, because a video cannot be split into pages here.
    /// </summary>
    protected override void WritePage(ProtectedPresentationLoader document, Stream outputStream, int pageNumber, CancellationToken token = default)
    {
        throw new NotSupportedException("Conversion to specific page is not supported for video.");
    }
}
