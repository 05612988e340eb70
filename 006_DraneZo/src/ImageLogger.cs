/*
 * Saves an embedded image to a file and emits a drawing operator string that refers to it. ApplyTo
 * takes a layout block and saves its payload bytes under a name built from their hash and detected
 * format. It then adds a text to the writer context that places the image at the block's source
 * coordinates with the block's extent.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class ImageLogger : StyleApplier3
{
    /// <summary>
    /// Static, so it is shared by all instances, and each construction overwrites it and
    /// drawToPage.
    /// </summary>
    private static string location;
    
    private static bool drawToPage;

    public ImageLogger(ScriptWriter writer, string location, bool isDrawToPage)
        : base(writer)
    {
        ImageLogger.location = location;
        drawToPage = isDrawToPage;
        // The style is registered only at construction and only when drawing to the page.
        RegisterStyle();
    }

    private static int imageIndex = 1;

    private void RegisterStyle()
    {
        if (drawToPage)
        {
            context.AddStyle(location);
        }
    }

    public override void ApplyTo(ParseResult aWidget)
    {
        // Cast throws InvalidCastException if the argument is not a LayoutBlock.
        var widget = (LayoutBlock)aWidget;
        var ExternalFileName = SaveImage(widget.GetPayload());

        WriteImageOperators(widget, ExternalFileName);
    }

    private void WriteImageOperators(LayoutBlock widget, string ExternalFileName)
    {
        // One format string and one culture serve all four numbers, so they are formatted alike.
        var numberFormat = StringDecoder2.GetString(1580711099);
        var additionalString = new StringBuilder("q ");
        additionalString.Append(widget.GetSource().cmkp.ToString(numberFormat, ImageTools.Culture))
                        .Append(',')
                        .Append(widget.GetSource().cmkq.ToString(numberFormat, ImageTools.Culture))
                        .Append(" cm ")
                        .Append("0 0 ")
                        .Append(widget.GetExtent().disq().ToString(numberFormat, ImageTools.Culture))
                        .Append(" ")
                        .Append(widget.GetExtent().disp().ToString(numberFormat, ImageTools.Culture))
                        .Append(" ")
                        .Append(ExternalFileName)
                        .Append(" cm q /Image Do Q Q");

        context.AddText(additionalString.ToString());
    }

    private static string SaveImage(byte[] externalFileContent)
    {
        // Image.FromStream throws ArgumentException when the bytes are not a supported image, so
        // nothing is saved or written in that case.
        using (var ms = new MemoryStream(externalFileContent))
        using (var decodedImage = Image.FromStream(new BufferedStream(ms)))
        {
            var imageType = ImageTools.DetectImageFormat(decodedImage);
            var imageExt = ImageTools.GetFormatName(imageType);
            // The hash is taken over a new stream of the same bytes, so decoding's read position
            // does not affect it.
            var imageHash = ImageTools.ComputeStreamHash(new BufferedStream(new MemoryStream(externalFileContent)));
            var filename = StringDecoder2.GetString(1580710148) + imageHash + "." + imageExt;

            // Location is prepended with no separator added, so it must already end with one to
            // name a file inside a folder; only the bare filename is returned.
            ImageTools.SaveImageIfMissing($"{location}{filename}", externalFileContent, imageType);

            return filename;
        }
    }
}
