using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a presentation master notes slide (a collection of presentation shapes and properties).
    /// </summary>
    /// This class describes the master slide.
    public class PresentationMasterNotesSlide : PresentationBaseSlide
    {
        /// <summary>
        /// Kept so the notes size can be read from presentation-wide values.
        /// </summary>
        private readonly PresentationContent content;

        internal PresentationMasterNotesSlide(PresentationContent s, ContentContext<CachedPart> x, IMasterNotesSlide y)
            : base(s, x, y)
        {
            this.content = s;
        }

        /// <summary>
        /// Width and height come from the content, so every notes slide reports the same size.
        /// </summary>
        internal override double GetNotesSlideWidth()
        {
            return content.NotesSlideWidth;
        }

        internal override double GetNotesSlideHeight()
        {
            return content.NotesSlideHeight;
        }
    }
}
