namespace Galnoras.Web.UI
{
#region WatermarkPosition

    /// <summary>
    /// Watermark position on pdf pages.
    /// </summary>
    internal enum WatermarkPosition
    {
        /// <summary>
        /// Diagonal is implicitly 0, so a default WatermarkPosition is Diagonal.
        /// </summary>
        Diagonal,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
    
#endregion
}
