/*
 * Wraps each master slide in a PresentationMasterSlide, in collection order, so layout and
 * ordinary slide wrappers can find their master through its Aspose object.
 */
using Aspose.Slides;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a collection of master slides inside of presentation.
    /// </summary>
    /// <seealso cref="PresentationMasterSlide"/>
    public class PresentationMasterSlideCollection : ReadOnlyListBase<PresentationMasterSlide>
    {
        internal PresentationMasterSlideCollection(PresentationContent s, IMasterSlideCollection x, ContentContext<CachedPart> y)
        {
            foreach (IMasterSlide item in x)
                GetItems().Add(new PresentationMasterSlide(s, y, item));
        }

        /// <summary>
        /// Matches by reference against each wrapper's Base and returns null for a slide that was
        /// not wrapped here.
        /// </summary>
        internal PresentationMasterSlide FindMasterSlide(IMasterSlide slide)
        {
            foreach (PresentationMasterSlide item in this)
                if (slide == item.Base)
                    return item;
            return null;
        }
    }
}
