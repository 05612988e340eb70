using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed partial class ImageUtil {
    /* Fields */
    internal static int sequence;

    /* Methods */

    public static StyledElement3 CreateFrame(RenderState9 state, float width, float height, int mode) {

        var frame = new StyledElement3();

        CreateFrame(state, frame, width, height, mode);

        return frame;
    }

    /// <summary>
    /// Writes each image to a new numbered JPEG file. The shared counter is not synchronised, so
    /// concurrent callers can reuse a number.
    /// </summary>
    internal static void WriteSequenceEntry(byte[] data) {
        using (var fileStream = new ManagedImage(data)) {

            string path = StringDecoder2.GetString(1581192903) + sequence.ToString(StringDecoder2.GetString(1580725459)) + StringDecoder2.GetString(1580695772);

            fileStream.SaveAs(path, ImageKind2.Jpeg);

            // Incremented only after a successful save, so a failed write reuses the same number
            // next time.
            sequence++;
        }
    }

    internal static byte[] RenderToPng(byte[] data, bool whiteTransparent) {
        using (var oldimage = System.Drawing.Image.FromStream(new MemoryStream(data)))
        using (var bm = new Bitmap(oldimage.Width, oldimage.Height)) {
          using (Graphics graph = Graphics.FromImage(bm)) {

                var imgAttributes = new ImageAttributes();

                // With a colour key of White..White only pure white pixels become transparent;
                // near-white stays opaque.
                if (whiteTransparent)

                    imgAttributes.SetColorKey(Color.White, Color.White);

                // Three destination points at the bitmap corners give a 1:1 copy with no scaling
                // or flipping.
                graph.DrawImage(
                  oldimage,
                  new[] {

                        new Point(0, 0), // destination for upper-left point of original,

                        new Point(bm.Width, 0), // destination for upper-right point of original,

                        new Point(0, bm.Height), // destination for lower-left point of original
                  },
                  new Rectangle(0, 0, bm.Width, bm.Height),

                  // Rectangle structure of source image

                  GraphicsUnit.Pixel, // units of measure
                  imgAttributes
                    );

                using (var ms = new MemoryStream()) {

                    bm.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                    return ms.ToArray();
                }
          }
        }
    }

    /// <summary>
    /// Only 1, 4, 8, 16 and 24 are accepted; 32 and all other values return false.
    /// </summary>
    internal static bool IsValidBitDepth(int bitDepth) {
        var valid = true;

        switch (bitDepth) {

            case 1:
            case 4:
            case 8:
            case 16:
            case 24:

                break;

            default: valid = false; break;
        }

        return valid;
    }
}
