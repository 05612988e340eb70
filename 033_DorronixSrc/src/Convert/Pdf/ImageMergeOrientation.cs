namespace Dorronix.Src.Convert.Pdf
{
    /// <summary>
    /// Direction in which page images are stacked into one sheet.
    /// </summary>
    enum ImageMergeOrientation
    {
        Vertical,
        Horizontal
    }
}
