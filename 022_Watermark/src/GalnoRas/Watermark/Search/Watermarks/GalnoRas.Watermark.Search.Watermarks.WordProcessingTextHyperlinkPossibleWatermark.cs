/*
 * Exposes a hyperlink field of a word-processing document as a candidate watermark whose text is
 * the field's address. Geometry comes from an associated drawing shape when one is present.
 * Without a shape, every position, size and rotation value is 0. The owning part is held in a
 * fixed field instead of being derived from the link, and removal unlinks the field.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;

    public class WordProcessingTextHyperlinkPossibleWatermark : HyperlinkPossibleWatermark
    {
        private readonly ZenbeMex.Fields.FieldHyperlink hyperlinkField;

        private readonly ZenbeMex.Drawing.Shape shape;

        private readonly ContentPart parent;

        public override ContentPart Parent
        {
            get { return this.parent; }
        }


        #region Protected, Internal and Private Members

        #region Fields and Properties

        public override double Width
        {
            get
            {
                // Without a shape, the link reports a zero-size box at the origin instead of
                // dereferencing null. The same guard is repeated in every geometry property below.
                if (this.shape == null)
                {
                    return 0;
                }
                // ZenbeMex reports shape sizes and offsets in points, which matches the Point
                // unit below.
                return this.shape.Width;
            }
        }

        public override double Height
        {
            get
            {
                if (this.shape == null)
                {
                    return 0;
                }
                return this.shape.Height;
            }
        }

        public override double X
        {
            get
            {
                if (this.shape == null)
                {
                    return 0;
                }
                return this.shape.Left;
            }
        }

        public override double Y
        {
            get
            {
                if (this.shape == null)
                {
                    return 0;
                }
                return this.shape.Top;
            }
        }

        public override double RotateAngle
        {
            get
            {
                if (this.shape == null)
                {
                    return 0;
                }
                // Rotation is passed through unchanged, unlike the spreadsheet cell watermark,
                // which negates its angle.
                return this.shape.Rotation;
            }
        }

        public override string Text
        {
            get { return this.hyperlinkField.Address; }
            set { this.hyperlinkField.Address = value; }
        }

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        #endregion
        internal override void RemoveWatermark()
        {
            // Removal acts only on the hyperlink field; the shape, if there is one, is not touched
            // here.
            this.hyperlinkField.Unlink();
        }

        #endregion

    }
}
