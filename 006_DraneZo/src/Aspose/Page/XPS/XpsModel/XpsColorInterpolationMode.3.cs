namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the standard color space that is used for interpolations.
    /// </summary>
    internal enum XpsColorInterpolationMode
    {
        /// <summary>
        /// Use sRGB linear color interpolation.
        /// </summary>
        SRgbLinearInterpolation,

        /// <summary>
        /// Use scRGB linear color interpolation.
        /// </summary>
        ScRgbLinearInterpolation,
    }
}
