using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a presentation notes slide (a collection of presentation shapes and properties).
    /// </summary>
    /// This class describes the notes slide.
    public class PresentationNotesSlide : PresentationBaseSlide
    {
        /// <summary>
        /// Kept so the notes size can be read from presentation-wide values.
        /// </summary>
        private readonly PresentationContent content;
        
        internal PresentationNotesSlide(PresentationContent s, ContentContext<CachedPart> x, INotesSlide y)
            : base(s, x, y)
        {
            this.content = s;
        }
        
        /// <summary>
        /// Width and height come from the content, so all notes slides share one size.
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
