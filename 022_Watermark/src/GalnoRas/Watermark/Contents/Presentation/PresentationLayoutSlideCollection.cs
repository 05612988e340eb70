/*
 * Wraps each layout slide of the presentation in a PresentationLayoutSlide, in collection order;
 * while it is built, each wrapper looks up its master through s.MasterSlides.
 */
using Aspose.Slides;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a collection of layout slides inside of presentation.
    /// </summary>
    /// <seealso cref="PresentationLayoutSlide"/>
    public class PresentationLayoutSlideCollection : ReadOnlyListBase<PresentationLayoutSlide>
    {
        internal PresentationLayoutSlideCollection(PresentationContent s, IGlobalLayoutSlideCollection x, ContentContext<CachedPart> y)
        {
            foreach (ILayoutSlide item in x)
                GetItems().Add(new PresentationLayoutSlide(s, y, item));
        }

        /// <summary>
        /// Matches by reference against each wrapper's Base and returns null when nothing matches.
        /// </summary>
        internal PresentationLayoutSlide FindLayoutSlide(ILayoutSlide slide)
        {
            foreach (PresentationLayoutSlide item in this)
                if (slide == item.Base)
                    return item;
            return null;
        }
    }
}
