/*
 * Adapts one diagram shape for watermark search and editing. Position, size and rotation are read
 * and written through the shape's XForm, converted by the owning page's scale and unit helpers.
 * Text goes through a fragment collection that is built lazily, and Image exposes a foreign-data
 * picture when the shape holds one. The Fetch and Apply overrides let the search base class read
 * and replace text and images through these same properties.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramShape : ShapeSearchAdapter, IRotatableTwoDObject
    {
        /// <summary>
        /// Foreign types that may hold a picture; the Image getter also requires a Foreign shape
        /// with non-null ImageData and Value.
        /// </summary>
        private readonly List<Aspose.Diagram.ForeignType> ImageContainingForeignTypes =
            new List<Aspose.Diagram.ForeignType>()
            {Aspose.Diagram.ForeignType.Ico, Aspose.Diagram.ForeignType.Bmp, Aspose.Diagram.ForeignType.Unknown};
        #region Fields

        private DiagramWatermarkableImage image;
        private DiagramFormattedTextFragmentCollection formattedTextFragments;
        private DiagramHyperlinkCollection hyperlinks;
        private DiagramPage page;
        private Aspose.Diagram.Shape aspDiagramShape;

        #endregion

        #region Properties

        public DiagramPage Page
        {
            get { return page; }
        }

        public double Width
        {
            // Reads go through DiagramPage.ToPageUnits and writes through FromPageUnits, so the
            // page's current scale factor applies in both directions.
            get { return Page.ToPageUnits(GetShape().XForm.Width); }
            set { GetShape().XForm.Width = Page.FromPageUnits(value); }
        }

        public double Height
        {
            get { return Page.ToPageUnits(GetShape().XForm.Height); }
            set { GetShape().XForm.Height = Page.FromPageUnits(value); }
        }

        /// <summary>
        /// X and Y are the shape's pin point in XForm, not a corner.
        /// </summary>
        public double X
        {
            get { return Page.ToPageUnits(GetShape().XForm.PinX); }
            set { GetShape().XForm.PinX = Page.FromPageUnits(value); }
        }

        public double Y
        {
            get { return Page.ToPageUnits(GetShape().XForm.PinY); }
            set { GetShape().XForm.PinY = Page.FromPageUnits(value); }
        }

        public double RotateAngle
        {
            // The sign is flipped in both directions, so the angle reported here has the opposite
            // sign to the stored XForm.Angle, after the AngleConverter calls.
            get { return -AngleConverter.bbg(GetShape().XForm.Angle.Value); }
            set { GetShape().XForm.Angle.Value = -AngleConverter.bbf(value); }
        }

        /// <summary>
        /// Both directions go through FormattedTextFragments, so reading or writing Text builds
        /// that collection if needed.
        /// </summary>
        public string Text
        {
            get { return FormattedTextFragments.__n6dbeeb2aab680ed4dec9501b(); }
            set { FormattedTextFragments.__n6dbeeb2aab680ed4dec9501b(value); }
        }

        public FormattedTextFragmentCollection FormattedTextFragments
        {
            get
            {
                if (formattedTextFragments == null)
                {
                    formattedTextFragments = new DiagramFormattedTextFragmentCollection(Page, this);
                }

                return formattedTextFragments;
            }
        }

        public DiagramWatermarkableImage Image
        {
            get
            {
                // Once created, the image is cached. While it is null, every read checks the shape
                // again and returns null if any condition fails.
                if (image == null
                    && ImageContainingForeignTypes.Contains(GetShape().ForeignData.ForeignType)
                    && GetShape().Type == Aspose.Diagram.TypeValue.Foreign
                    && GetShape().ForeignData.ImageData != null
                    && GetShape().ForeignData.Value != null)
                {
                    // The image is bound to the page's DiagramContent.
                    image = new DiagramWatermarkableImage(GetShape().ForeignData, Page.GetContent2());
                }

                return image;
            }

            set
            {
                // ContentWatermarkRegistry.ani runs before any check, including for shapes that
                // are not Foreign.
                ContentWatermarkRegistry.ani();
                if (GetShape().Type == Aspose.Diagram.TypeValue.Foreign)
                {
                    if (image != null)
                    {
                        // The old image stops tracking this foreign data, so its later writes no
                        // longer reach this shape.
                        image.DetachForeignData(GetShape().ForeignData);
                    }

                    if (value == null)
                    {
                        // Setting the image to null clears the picture bytes in the document.
                        GetShape().ForeignData.Value = null;
                    }
                    else
                    {
                        value.BindContent(Page.GetContent2());
                        // Attaching writes the new image's bytes into the shape's foreign data as
                        // RLE-compressed Bmp, unless that foreign data was already attached.
                        value.AttachForeignData(GetShape().ForeignData);
                    }

                    image = value;
                }
                else
                {
                    // For a shape that is not Foreign, the cached image field is left unchanged.
                    ArgumentChecker.bzh();
                }
            }
        }

        public long Id
        {
            get { return GetShape().ID; }
        }

        public string Name
        {
            get { return GetShape().Name; }
        }
        
        public DiagramHyperlinkCollection Hyperlinks
        {
            get
            {
                if (hyperlinks == null)
                {
                    // Wraps the shape's hyperlinks once; later reads reuse this wrapper.
                    hyperlinks = new DiagramHyperlinkCollection(GetShape().Hyperlinks);
                }

                return hyperlinks;
            }
        }

        #endregion

        #region ctor

        internal DiagramShape(Aspose.Diagram.Shape aspDiagramShape, DiagramPage page)
        {
            SetShape(aspDiagramShape);
            SetPage(page);
        }

        #endregion

        #region Helper Methods

        private void SetPage(DiagramPage page)
        {
            this.page = page;
        }

        internal Aspose.Diagram.Shape GetShape()
        {
            return aspDiagramShape;
        }

        private void SetShape(Aspose.Diagram.Shape shape)
        {
            aspDiagramShape = shape;
        }

        internal override FormattedTextFragmentCollection FetchFormattedTextFragments()
        {
            return FormattedTextFragments;
        }

        internal override WatermarkableImage FetchImage()
        {
            return Image;
        }

        internal override void ApplyImage(byte[] value)
        {
            // Null bytes become a null image, which clears the picture through the Image setter.
            var watermarkableImage = value != null ? new DiagramWatermarkableImage(value) : null;
            this.Image = watermarkableImage;
        }

        internal override string FetchText()
        {
            return Text;
        }

        internal override void ApplyText(string value)
        {
            Text = value;
        }

        #endregion
    }
}
