using System;
using System.Threading;

/// <summary>
/// CMYK color device conversion.
/// </summary>
internal sealed class ColorCurveFilter : ColorSpace6
{
    /// <summary>
    /// Forecast for 'Cyan' component.
    /// </summary>
    private readonly IScaleAdjuster cyanAdjuster;

    /// <summary>
    /// Forecast for 'Magenta' component.
    /// </summary>
    private readonly IScaleAdjuster magentaAdjuster;

    /// <summary>
    /// Forecast for 'Yellow' component.
    /// </summary>
    private readonly IScaleAdjuster yellowAdjuster;

    /// <summary>
    /// Forecast for 'Black' component.
    /// </summary>
    private readonly IScaleAdjuster blackAdjuster;

    /// <summary>
    /// Set newly index input color space.
    /// </summary>
    private readonly string indexInputColorSpace;

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorCurveFilter" /> class.
    /// </summary>
    /// <param name="indexInputColorSpace">Index input color space.</param>
    /// <param name="baseInputColorSpace">Base input color space.</param>
    /// <param name="baseToCYan">Converting forecast for cyan component.</param>
    /// <param name="baseToMagenta">Converting forecast for magenta component.</param>
    /// <param name="baseToYellow">Converting forecast for yellow component.</param>
    /// <param name="baseToBlack">Converting forecast for black component.</param>
    /// <param name="supportsTransparency">Transparency supporting flag.</param>
    internal ColorCurveFilter(string indexInputColorSpace, string baseInputColorSpace, IScaleAdjuster baseToCYan, IScaleAdjuster baseToMagenta, IScaleAdjuster baseToYellow, IScaleAdjuster baseToBlack, bool supportsTransparency) : base(baseInputColorSpace, supportsTransparency)
    {
        this.indexInputColorSpace = indexInputColorSpace;
        this.cyanAdjuster = baseToCYan;
        this.magentaAdjuster = baseToMagenta;
        this.yellowAdjuster = baseToYellow;
        this.blackAdjuster = baseToBlack;
    }

    /// <summary>
    /// Color separation and applying conversion forecast.
    /// </summary>
    /// <param name="sourceImage">Source image.</param>
    /// <param name="region">Region.</param>
    /// <param name="destinationImage">Destiantion image.</param>
    /// <param name="cancellationToken">Token cancels long time operation.</param>
    protected override void OnProcessed(RenderContext sourceImage, Bounds4 region, PixelBuffer destinationImage, CancellationToken cancellationToken)
    {
        // 0.Get acquired input image data
        PixelBuffer sourceImageData = sourceImage.Resolve(GetIndex(), region, indexInputColorSpace, cancellationToken);
        // The curve setting must be applied before any components are read so every pixel uses the
        // same gamma handling.
        sourceImageData.SetSrgbCurve(GetUseGamma());

        // The outer loop walks Left to Right and the inner Top to Bottom, and the same pair is
        // passed as the pixel position to both buffers, so both sides must read the coordinates in
        // this order.
        for (var line = region.Left(); line < region.Right(); line++)
        {
            // Cancellation is checked once per outer line, so a request takes effect only between
            // lines, never mid-line.
            cancellationToken.ThrowIfCancellationRequested();
            for (var column = region.Top(); column < region.Bottom(); column++)
            {
                // 1.Get CMYK from input color space
                sourceImageData.GetColorComponents(line, column, out float cyanSourceValue, out float magentaSourceValue, out float yellowSourceValue, out float blackSourceValue);

                // 2.Adjust CMYK components
                cyanSourceValue = cyanAdjuster.AdjustScale(cyanSourceValue);
                // Each channel goes through its own adjuster independently; no channel's result
                // feeds another.
                magentaSourceValue = magentaAdjuster.AdjustScale(magentaSourceValue);
                yellowSourceValue = yellowAdjuster.AdjustScale(yellowSourceValue);
                blackSourceValue = blackAdjuster.AdjustScale(blackSourceValue);

                // 3.Set to destination raster CMYK color value
                destinationImage.SetPixel(line, column, cyanSourceValue, magentaSourceValue, yellowSourceValue, blackSourceValue);
            }
        }
    }
}
