namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies color interpolation mode for visual(s) and element(s).
    /// </summary>
    internal enum XpsColorInterpolationMode
    {
        /// <summary>
        /// Specifies that color stops should be interpolated using linear sRGB color interpolation.
        /// </summary>
        SRgbLinearInterpolation,

        /// <summary>
        /// Specifies that color stops should be interpolated using linear scRGB color interpolation.
        /// </summary>
        ScRgbLinearInterpolation
    }
}
