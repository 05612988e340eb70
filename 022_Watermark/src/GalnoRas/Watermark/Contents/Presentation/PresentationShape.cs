/*
 * Gives the watermark code access to one slide shape's rotation, text, geometry type and picture.
 * Text work goes through a fragment collection that is created on first use. Picture work goes
 * through the shape's picture frame when the shape is one, and through the image fill format
 * otherwise. The internal Fetch and Apply methods route the generic watermark calls to these
 * properties.
 */
using Aspose.Slides;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Provides accsess to autoshape watermark properties.
    /// </summary>
    public class PresentationShape : PresentationBaseShape, IRotatableTwoDObject, ITwoDObject
    {
        /// <summary>
        /// Built lazily by FormattedTextFragments and kept for the life of this object.
        /// </summary>
        FormattedTextFragmentCollection fragments;

        /// <summary>
        /// Gets or sets the angle of shape rotation.
        /// </summary>
        /// <returns>The angle of shape rotation.</returns>
        public double RotateAngle
        {
            get { return Shape.Rotation; }
            // The shape stores rotation as a float, so the double is narrowed.
            set { Shape.Rotation = (float)value; }
        }

        /// <summary>
        /// Gets or sets text of the shape.
        /// </summary>
        /// <returns>The text of the shape.</returns>
        public string Text
        {
            get { return FormattedTextFragments.GetText(); }
            set { FormattedTextFragments.SetText(value); }
        }


        /// <summary>
        /// Gets collection of formatted text fragments of the shape.
        /// </summary>
        /// <returns>The collection of formatted text fragments in the shape.</returns>
        public FormattedTextFragmentCollection FormattedTextFragments
        {
            get
            {
                // Auto shapes with a text frame get a collection that edits their portions; any
                // other shape gets a collection with no formatted text.
                if (fragments == null)
                {
                    var shape = Shape as IAutoShape;
                    if (shape != null && shape.TextFrame != null)
                        fragments = new PresentationFormattedTextFragmentCollection(shape);
                    else
                        fragments = new FormattedTextFragmentCollection(FormattedTextFragmentCollectionType.NoFormattedText);
                }
                return fragments;
            }
        }

        /// <summary>
        /// Gets shape type.
        /// </summary>
        /// <returns>The shape type.</returns>
        public PresentationShapeType ShapeType
        {
            get
            {
                var shape = Shape as IGeometryShape;
                return shape == null? PresentationShapeType.NotDefined : shape.ShapeType;
            }
        }


        /// <summary>
        /// Gets or sets image that is currently used as picture.
        /// </summary>
        /// <returns>Current watermark image.</returns>
        public PresentationWatermarkableImage Image
        {
            get
            {
                var pictureFrame = Shape as IPictureFrame;
                // Shapes that are not picture frames return null; for a picture frame, the frame's
                // image is passed through the content's AddWatermarkableImage.
                return pictureFrame != null ? Presentation.GetContent().AddWatermarkableImage(pictureFrame.PictureFormat.Picture.Image) : null;
            }
            set
            {
                ContentWatermarkRegistry.ThrowIfNotLicensed();
                var pictureFrame = Shape as IPictureFrame;
                // On a shape that is not a picture frame, the setter calls ThrowIfLicenseNotSet
                // and then returns without changing the shape.
                if (pictureFrame == null)
                {
                    ArgumentChecker.ThrowIfLicenseNotSet();
                    return;
                }
                
                if (value == null)
                {
                    pictureFrame.PictureFormat.Picture.Image = null;
                }
                else
                {
                    // The image is bound to this presentation's content and is registered there
                    // from its bytes only when it has no presentation image yet; otherwise the
                    // image it already holds is used.
                    value.BindContent(Presentation.GetContent());
                    if (value.GetPptImage() == null)
                        value.SetPptImage(Presentation.GetContent().AddWatermarkableImage(value.GetImageBytes()));
                    pictureFrame.PictureFormat.Picture.Image = value.GetPptImage();
                }
            }
        }

        internal override WatermarkableImage FetchImage()
        {
            // The picture frame's own image comes first; the fill background image is the
            // fallback.
            var image = Image;
            if (image == null)
                image = ImageFillFormat.BackgroundImage;
            return image;
        }

        internal override void ApplyImage(byte[] value)
        {
            var image = value == null? null: new PresentationWatermarkableImage(value);
            // For picture frames the fill background is cleared first and the picture is set;
            // other shapes take the image as their fill. A null value clears the image in both
            // cases.
            if (Shape is IPictureFrame)
            {
                ImageFillFormat.BackgroundImage = null;
                Image = image;
            }
            else
                ImageFillFormat.BackgroundImage = image;
        }

        internal override FormattedTextFragmentCollection FetchFormattedTextFragments()
        {
            return FormattedTextFragments;
        }

        internal override string FetchText()
        {
            return Text;
        }

        internal override void ApplyText(string value)
        {
            Text = value;
        }
    }
}
