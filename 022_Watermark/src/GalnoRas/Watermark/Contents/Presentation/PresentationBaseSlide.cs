/*
 * Wraps an Aspose.Slides IBaseSlide together with its owning PresentationContent and the watermark
 * context. It exposes the slide's shapes, charts and background fill, and adds watermarks to the
 * slide. The constructor stores the parent content and the slide before building the background
 * fill wrapper, which reads both. Shape and chart collections are built on first access and
 * cached. Watermark requests become items through PresentationHelper and are handed to the shared
 * context.
 */
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options.Presentation;
using Aspose.Slides;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Presentation slide.
    /// </summary>
    public abstract class PresentationBaseSlide : ContentPart
    {
        #region Private Fields

        /// <summary>
        /// Content context.
        /// </summary>
        private readonly ContentContext<CachedPart> context;
        /// <summary>
        /// Shapes container.
        /// </summary>
        private PresentationShapeCollection shapes;
        /// <summary>
        /// Charts container.
        /// </summary>
        private PresentationChartCollection charts;
        /// <summary>
        /// Image fill.
        /// </summary>
        private PresentationImageFillFormat imageFillFormat;
        /// <summary>
        /// Slide.
        /// </summary>
        private IBaseSlide slide;
        /// <summary>
        /// Content.
        /// </summary>
        private PresentationContent content;

        #endregion

        #region Protected(Internal)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parent">Parent.</param>
        /// <param name="context">Content context.</param>
        /// <param name="slide">Slide.</param>
        internal PresentationBaseSlide(PresentationContent parent, ContentContext<CachedPart> context, IBaseSlide slide): base(parent, context)
        {
            // Content and slide must be set before the fill format is built. Otherwise getslide()
            // would return null and reading Background would throw.
            setcontent(parent);
            this.context = context;
            setslide(slide);
            setimageFillFormat(new PresentationSlideImageFillFormat(getslide().Background, content));
        }

        #endregion

        /// <summary>
        /// Shapes container.
        /// </summary>
        public PresentationShapeCollection Shapes
        {
            get
            {
                // Created on first read and kept in the field, so every later read returns the
                // same instance.
                return shapes ?? (shapes = new PresentationShapeCollection(getslide().Shapes, this));
            }
        }

        /// <summary>
        /// Collection of charts directly placed on slide.
        /// </summary>
        public PresentationChartCollection Charts
        {
            get
            {
                // Cached the same way. Because PresentationChartCollection copies the charts in
                // its constructor, charts added to the slide after the first read do not appear.
                return charts ?? (charts = new PresentationChartCollection(getslide().Shapes, this));
            }
        }

        /// <summary>
        /// Image fill format.
        /// </summary>
        public PresentationImageFillFormat ImageFillFormat => imageFillFormat;

        private void setimageFillFormat(PresentationImageFillFormat value)
        {
            imageFillFormat = value;
        }

        internal IBaseSlide getslide()
        {
            return slide;
        }

        private void setslide(IBaseSlide value)
        {
            slide = value;
        }

        internal PresentationContent getcontent()
        {
            return content;
        }

        private void setcontent(PresentationContent value)
        {
            content = value;
        }

        /// <summary>
        /// Defaults to the presentation's slide size. It is virtual, so subclasses can supply other
        /// dimensions.
        /// </summary>
        internal virtual double GetNotesSlideWidth()
        {
            return getcontent().SlideWidth;
        }

        internal virtual double GetNotesSlideHeight()
        {
            return getcontent().SlideHeight;
        }

        #region Protected methods

        internal void AddTextWatermark(Watermark watermark, PresentationShapeSettings shapeSettings, Options.Presentation.IPresentationWatermarkEffects effects)
        {
            // Unlike AddWatermark, this takes ready-made shape settings from the caller and
            // discards the result of the context call.
            var items = PresentationHelper.CreateWatermarkItems(watermark, shapeSettings, effects, GetContent());
            context.AddWatermark(this, watermark, items);
        }
        
        internal AddWatermarkResult AddWatermark(Watermark watermark, PresentationWatermarkBaseSlideOptions options)
        {
            // Only these four options are copied into the shape settings. The effects go to the
            // helper as a separate argument.
            var shapeSettings = new PresentationShapeSettings();
            shapeSettings.IsLocked = options.IsLocked;
            shapeSettings.ProtectWithUnreadableCharacters = options.ProtectWithUnreadableCharacters;
            shapeSettings.Name = options.Name;
            shapeSettings.AlternativeText = options.AlternativeText;

            var items = PresentationHelper.CreateWatermarkItems(watermark, shapeSettings, options.Effects, GetContent());
            // Returns whatever the shared context reports for adding these items to this slide.
            return context.AddWatermark(this, watermark, items);
        }
        #endregion
    }
}
