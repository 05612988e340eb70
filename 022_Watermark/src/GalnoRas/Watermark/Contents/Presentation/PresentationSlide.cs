using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a presentation slide (a collection of presentation shapes and properties).
    /// </summary>
    /// This class describes the slide layout.
    public class PresentationSlide : PresentationBaseSlide
    {
        PresentationLayoutSlide layoutSlide;
        PresentationMasterSlide masterSlide;
        PresentationNotesSlide notesSlide;

        internal PresentationSlide(PresentationContent s, ContentContext<CachedPart> x, ISlide y)
            : base(s, x, y)
        {
            // The master is resolved through the layout's master, so a slide without a layout has
            // neither a master nor a layout.
            if (y.LayoutSlide != null)
            {
                SetMasterSlide(s.MasterSlides.FindMasterSlide(y.LayoutSlide.MasterSlide));
                // For Ppt sources only the master is linked, and LayoutSlide stays null.
                if (s.GetPptx().SourceFormat != SourceFormat.Ppt)
                    SetLayoutSlide(s.LayoutSlides.FindLayoutSlide(y.LayoutSlide));
            }
            // The notes wrapper is created per slide and shares context x. NotesSlide stays null
            // when the slide has no notes.
            if (y.NotesSlideManager.NotesSlide != null)
                SetNotesSlide(new PresentationNotesSlide(s, x, y.NotesSlideManager.NotesSlide));
        }
        
        /// <summary>
        /// Gets layout slide.
        /// </summary>
        /// <seealso cref="PresentationLayoutSlide"/>
        /// <value>The presentation layout slide.</value>
        public PresentationLayoutSlide LayoutSlide
        {
            get { return layoutSlide; }
        }

        void SetLayoutSlide(PresentationLayoutSlide value)
        {
            layoutSlide = value;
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

        /// <summary>
        /// Gets notes slide.
        /// </summary>
        /// <seealso cref="PresentationNotesSlide"/>
        /// <value>The presentation notes slide.</value>
        public PresentationNotesSlide NotesSlide
        {
            get { return notesSlide; }
        }

        void SetNotesSlide(PresentationNotesSlide value)
        {
            notesSlide = value;
        }
    }
}
