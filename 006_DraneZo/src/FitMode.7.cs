/// <summary>
/// Default is zero, so an unset FitMode shrinks only images larger than their rectangle.
/// </summary>
internal enum FitMode
{
    /// <summary>
    /// If the image actual size is bigger than the image place rectangle size,
    /// then image would be shrink.
    /// </summary>
    Default,
    /// <summary>
    /// Fit the image height into the rectangle.
    /// </summary>
    FitHeight,
    /// <summary>
    /// Fit the image width into the rectangle.
    /// </summary>
    FitWidth,
    /// <summary>
    /// The image is always fit to the rectangle.
    /// </summary>
    FitRect,
}
