using Aspose.Slides;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a collection of slides inside of presentation.
    /// </summary>
    /// <seealso cref="PresentationSlide"/>
    public class PresentationSlideCollection : ReadOnlyListBase<PresentationSlide>
    {
        internal PresentationSlideCollection(PresentationContent s, ISlideCollection x, ContentContext<CachedPart> y)
        {
            // One wrapper per slide, in presentation order. Each constructor resolves its layout,
            // master and notes.
            foreach (ISlide item in x)
                GetItems().Add(new PresentationSlide(s, y, item));
        }
    }
}
