using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Dimensions
{
    /// <summary>
    /// XMP dimensions type
    /// </summary>
    public sealed partial class Dimensions : XmpComplexType
    {
        #region Private fields

        /// <summary>
        /// Width and height must not be negative, and zero is allowed. Units is free text and may
        /// be null.
        /// </summary>
        private float mWidth;
        private float mHeight;
        private string mUnits;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Dimensions"/> class.
        /// </summary>
        /// <param name="width">The width value.</param>
        /// <param name="height">The height value.</param>
        public Dimensions(float width, float height)
            : this()
        {
            // Only negative values are rejected; 0 is accepted.
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException("width", "X should be positive.");
            }

            if (height < 0)
            {
                throw new ArgumentOutOfRangeException("height", "X should be positive.");
            }

            // The setters repeat the non-negative check, so later assignments keep the same rule.
            this.Width = width;
            this.Height = height;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width { get { return this.mWidth; } set { if (value < 0) { throw new ArgumentOutOfRangeException("mWidth", "X should be positive."); } this.mWidth = value; } }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public float Height { get { return this.mHeight; } set { if (value < 0) { throw new ArgumentOutOfRangeException("Height", "X should be positive."); } this.mHeight = value; } }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        public string Units { get { return this.mUnits; } set { this.mUnits = value; } }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the XMP representation of the value.
        /// </summary>
        /// <returns>Metadata representation.</returns>
        public override string GetXmpRepresentation()
        {
            var sb = new StringBuilder();
            // Wrapping in XmpReal gives the same culture-dependent formatting as other real
            // values.
            var w = new XmpReal(this.Width);
            var h = new XmpReal(this.Height);
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_dimensions_w, w.GetXmpRepresentation(), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_dimensions_h, h.GetXmpRepresentation(), '\n');
            // Null Units leaves nothing after the colon.
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_dimensions_unit, this.Units, '\n');
            return sb.ToString();
        }

        #endregion
    }
}
