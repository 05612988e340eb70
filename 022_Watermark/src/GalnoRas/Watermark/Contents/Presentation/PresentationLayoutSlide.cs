using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a presentation layout slide (a collection of presentation shapes and properties).
    /// </summary>
    /// This class describes the slide layout.
    public class PresentationLayoutSlide : PresentationBaseSlide
    {
        PresentationMasterSlide masterSlide;

        internal PresentationLayoutSlide(PresentationContent s, ContentContext<CachedPart> x, ILayoutSlide y)
            : base(s, x, y)
        {
            // A layout without a master keeps MasterSlide null. It is also null when
            // FindMasterSlide finds no matching wrapper in the content's master collection.
            if (y.MasterSlide != null)
                SetMasterSlide(s.MasterSlides.FindMasterSlide(y.MasterSlide));
        }

        /// <summary>
        /// Gets master slide.
        /// </summary>
        /// <seealso cref="PresentationMasterSlide"/>
        /// <value>The presentation master slide.</value>
        public PresentationMasterSlide MasterSlide
        {
            get { return masterSlide; }
        }

        void SetMasterSlide(PresentationMasterSlide value)
        {
            masterSlide = value;
        }
    }
}
