/*
 * Loads an image from one stream, applies Bradley binarization with a threshold from 0 to 1, and
 * saves the result to another stream.
 */
namespace DraneZo.Devices;
public sealed partial class TiffDevice : DocumentDevice
{
/// <summary>
/// Binarizes image.
/// </summary>
/// <param name="inputImageStream">The input image stream.</param>
/// <param name="outputImageStream">The output image stream.</param>
/// <param name="threshold">The threshold.</param>
/// <exception cref="System.ArgumentNullException">inputImageStream;Cannot be empty.</exception>
public void BinarizeBradley(System.IO.Stream inputImageStream, System.IO.Stream outputImageStream,
    double threshold)
{
    if (inputImageStream == null)
        throw new System.ArgumentNullException(ResourceStrings.GetString(1336324919));
    if (outputImageStream == null)
        throw new System.ArgumentNullException(ResourceStrings.GetString(1336324922));
    // Both bounds are inclusive, so 0 and 1.0 are accepted and anything outside throws
    // PdfException.
    if (threshold < 0 || threshold > 1.0)
        throw new PdfException(ResourceStrings.GetString(1336324897));

    var loaded = SelneNo.Image.Load(inputImageStream);
    var img = loaded as SelneNo.RasterImage;
    // An image that loads but is not a RasterImage is disposed here before throwing, since the try
    // below only guards the raster case.
    if (img == null)
    {
        (loaded as System.IDisposable)?.Dispose();
        throw new PdfException("Input image is not a raster image!");
    }
    try
    {
        RasterDisposer.Track(img);
        img.BinarizeBradley(threshold);
        img.Save(outputImageStream);
    }
    finally
    {
        img?.Dispose();
    }
}
}
