/*
 * Wraps an Aspose.Slides IShape so a slide object can be read and edited through double-based
 * geometry, its name, alternative text and hyperlinks. Every member reads or writes through
 * getshape(), so the wrapped shape must be assigned before any member is used. The position and
 * size setters first clear the matching locks on auto shapes and picture frames, then write the
 * new value. The size setters also reject values that are not positive.
 */
using System.Text;
using Aspose.Slides;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Internal;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Presentation's shape. Any slide's object.
    /// </summary>
    public abstract class PresentationBaseShape: ShapeSearchAdapter, ITwoDObject, IPresentationHyperlinkContainer
    {
        #region Private Fields

        /// <summary>
        /// Slide of shape.
        /// </summary>
        private PresentationBaseSlide slide;
        /// <summary>
        /// Image fill.
        /// </summary>
        private PresentationImageFillFormat imageFillFormat;
        /// <summary>
        /// Shape.
        /// </summary>
        private IShape shape;

        #endregion

        #region Properties

        /// <summary>
        /// Owner slide.
        /// </summary>
        public PresentationBaseSlide Presentation => slide;

        private void setslide(PresentationBaseSlide value)
        {
            slide = value;
        }

        /// <summary>
        /// Image fill format.
        /// </summary>
        public PresentationImageFillFormat ImageFillFormat => imageFillFormat;

        private void setimageFillFormat(PresentationImageFillFormat value)
        {
            imageFillFormat = value;
        }

        /// <summary>
        /// Gets shape name.
        /// </summary>
        public string Name => getshape().Name;

        /// <summary>
        /// Gets and sets shape's alternative text.
        /// </summary>
        public string AlternativeText
        {
            get => getshape().AlternativeText;
            set
            {
                IShape targetShape = getshape();
                string text;
                // A null value is written to the shape as an empty string, so the shape never
                // receives null from this setter.
                if ((text = value) == null)
                {
                    text = (string.Empty);
                }
                targetShape.AlternativeText = text;
            }
        }

        /// <summary>
        /// Shape's identifier.
        /// </summary>
        public uint Id => getshape().UniqueId;

        /// <summary>
        /// Shape's z-order position.
        /// </summary>
        public int ZOrderPosition => getshape().ZOrderPosition;

        #endregion

        /// <summary>
        /// Every property and method here reaches the Aspose shape through this accessor. It is
        /// internal, so other types in the assembly can get the underlying shape too.
        /// </summary>
        internal IShape getshape()
        {
            return shape;
        }

        private void setshape(IShape value)
        {
            shape = value;
        }

        /// <summary>
        /// Returns hyperlink
        /// </summary>
        public string GetHyperlink(PresentationHyperlinkActionType actionType)
        {
            // Reading a link is handed to PresentationHelper together with the requested action
            // type.
            return PresentationHelper.GetHyperlink(getshape(), actionType);
        }

        /// <summary>
        /// Set hyperlink
        /// </summary>
        /// <param name="actionType">The action type</param>
        /// <param name="url">Url.</param>
        public void SetHyperlink(PresentationHyperlinkActionType actionType, string url)
        {
            // The helper takes the URL before the action type, which is the reverse of this
            // method's parameter order.
            PresentationHelper.SetHyperlink(getshape(), url, actionType);
        }

        /// <summary>
        /// X position.
        /// </summary>
        public double X
        {
            // Aspose stores coordinates as float, so the getter widens to double and the setter
            // narrows. For example, 0.1 is stored as 0.1f and reads back as about 0.10000000149.
            get => (double)getshape().X;
            set
            {
                // The position lock is cleared before writing and stays cleared afterwards; it is
                // not restored.
                DisablePositionLocked(getshape());
                getshape().X = (float)value;
            }
        }

        /// <summary>
        /// Y position.
        /// </summary>
        public double Y
        {
            get => (double)getshape().Y;
            set
            {
                DisablePositionLocked(getshape());
                getshape().Y = (float)value;
            }
        }

        /// <summary>
        /// Width.
        /// </summary>
        public double Width
        {
            get => (double)getshape().Width;
            set
            {
                // Zero or negative widths are rejected before any shape state is touched, so a
                // failed call leaves the locks and autofit as they were. The message text comes
                // from StringLookup.
                ArgumentChecker.CheckGreaterThan(StringLookup.GetString(1145195239), value, 0d);
                // The aspect ratio lock and autofit are turned off before the width is written,
                // and they stay off afterwards.
                DisableAspectRatioLocked(getshape());
                getshape().Width = (float)value;
            }
        }

        /// <summary>
        /// Height.
        /// </summary>
        public double Height
        {
            get => (double)getshape().Height;
            set
            {
                // Same check and unlocking as Width, so a non-positive height changes nothing on
                // the shape.
                ArgumentChecker.CheckGreaterThan(StringLookup.GetString(1145195239), value, 0d);
                DisableAspectRatioLocked(getshape());
                getshape().Height = (float)value;
            }
        }

        /// <summary>
        /// Turn off AspectRatioLocked.
        /// </summary>
        /// <param name="s">Shape.</param>
        private static void DisableAspectRatioLocked(IShape s)
        {
            // Autofit is switched off for every auto shape, whether or not its aspect ratio was
            // locked. This keeps the text frame from resizing the shape after an explicit size is
            // set.
            IAutoShape a = s as IAutoShape;
            if (a != null)
            {
                a.TextFrame.TextFrameFormat.AutofitType = TextAutofitType.None;
                if (a.AutoShapeLock.AspectRatioLocked)
                {
                    a.AutoShapeLock.AspectRatioLocked = false;
                }
            }

            // For picture frames only the lock is cleared. Shapes that are neither auto shapes nor
            // picture frames pass through unchanged.
            IPictureFrame p = s as IPictureFrame;
            if (p != null)
            {
                if (p.PictureFrameLock.AspectRatioLocked)
                {
                    p.PictureFrameLock.AspectRatioLocked = false;
                }
            }
        }

        /// <summary>
        /// Turn off PositionLocked.
        /// </summary>
        /// <param name="s">Shape.</param>
        private static void DisablePositionLocked(IShape s)
        {
            // Handles the same two shape kinds as DisableAspectRatioLocked. The lock is written
            // only when it is set, so an already unlocked shape is not modified.
            IAutoShape a = s as IAutoShape;
            if (a != null)
            {
                if (a.AutoShapeLock.PositionLocked)
                {
                    a.AutoShapeLock.PositionLocked = false;
                }
            }

            IPictureFrame p = s as IPictureFrame;
            if (p != null)
            {
                if (p.PictureFrameLock.PositionLocked)
                {
                    p.PictureFrameLock.PositionLocked = false;
                }
            }
        }
    }
}
