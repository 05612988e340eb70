using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Colorant
{
    /// <summary>
    /// Represents base class for XMP single colorant.
    /// </summary>
    public abstract class ColorantBase : XmpComplexType
    {
        #region Private fields

        private string mSwatchName;
        private ColorType mColorType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorantBase"/> class.
        /// </summary>
        /// <param name="mode">The mode.</param>
        internal ColorantBase(ColorMode mode)
            : base(GalnoRasMetadataXmpConstants.ns_xmp_tpg, GalnoRasMetadataXmpConstants.st_colorant)
        {
            // Mode is kept as an int in the struct field map; the Mode getter reads it back from
            // there.
            this.SetMode(mode);
            // Runs before any derived constructor body, so swatch name and type are stored with
            // their defaults. Later property changes update these entries through the setters.
            this.SetProperty(GalnoRasMetadataXmpConstants.xmp_tpg_swatchName, this.SwatchName);
            this.SetProperty(GalnoRasMetadataXmpConstants.xmp_tpg_type, (int)this.ColorType);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the mode of the color space
        /// </summary>
        public ColorMode Mode
        {
            get
            {
                int? mode = this.GetIntProperty(GalnoRasMetadataXmpConstants.xmp_tpg_mode);
                // A missing mode entry is reported as CMYK.
                return mode == null ? ColorMode.CMYK : (ColorMode)mode;
            }
        }

        /// <summary>
        /// Sets the color's mode type.
        /// </summary>
        /// <param name="mode">The mode.</param>
        private void SetMode(ColorMode mode)
        {
            this.SetProperty(GalnoRasMetadataXmpConstants.xmp_tpg_mode, (int)mode);
        }

        /// <summary>
        /// Gets or sets the textual name of the color
        /// </summary>
        public string SwatchName { get { return this.mSwatchName; } set { this.mSwatchName = value; this.SetProperty(GalnoRasMetadataXmpConstants.xmp_tpg_swatchName, value); } }

        /// <summary>
        /// Gets or sets the type of the color.
        /// </summary>
        public ColorType ColorType { get { return this.mColorType; } set { this.mColorType = value; this.SetProperty(GalnoRasMetadataXmpConstants.xmp_tpg_type, (int)value); } }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the XMP representation of the value.
        /// </summary>
        /// <returns>
        /// Metadata representation.
        /// </returns>
        public override string GetXmpRepresentation()
        {
            var sb = new StringBuilder();
            // One "key: value" line per struct field, each ending in '\n'. Derived classes append
            // their own lines after these.
            foreach (var kv in this.mStructFields)
            {
                sb.AppendFormat("{0}: {1}{2}", kv.Key, kv.Value, '\n');
            }

            return sb.ToString();
        }

        #endregion
    }
}
