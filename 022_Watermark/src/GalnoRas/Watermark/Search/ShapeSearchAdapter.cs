/*
 * Base for shape adapters in which every member reports nothing by default: image, fragments and
 * text return null, and writes are routed to ArgumentChecker. A subclass overrides only what its
 * shape supports.
 */
namespace GalnoRas.Watermark.Search
{
    using GalnoRas.Watermark.Contents.Image;

    /// <summary>
    /// Shape adapter for searching in shape collection.
    /// </summary>
    public abstract class ShapeSearchAdapter
    {
        internal virtual WatermarkableImage FetchImage() => null;

        internal virtual FormattedTextFragmentCollection FetchFormattedTextFragments() => null;

        internal virtual string FetchText() => null;

        internal virtual void ApplyText(string text) => ArgumentChecker.ThrowTextNotSupported();

        internal virtual void ApplyImage(byte[] image) => ArgumentChecker.ThrowImageNotSupported();
    }
}
