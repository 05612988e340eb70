namespace GalnoRas.Editor.HtmlCss.Resources.Images
{
    using GalnoRas.Editor.HtmlCss.Css.DataTypes;

    /// <summary>
    /// Represents image download result.
    /// </summary>
    public interface IImageResource : IHtmlResource, IImage
    {
        /// <summary>
        /// Gets the type of the image.
        /// </summary>
        new ImageType Type { get; }

        /// <summary>
        /// Width to height ratio, taken from the image itself.
        /// </summary>
        Ratio AspectRatio { get; }

        /// <summary>
        /// Compare to IImage.Size, gets the size of the image taking the resolution into account.
        /// </summary>
        Dimensions LinearDimensions { get; }
    }

}
