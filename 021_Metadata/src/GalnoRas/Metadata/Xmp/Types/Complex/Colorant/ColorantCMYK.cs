using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Colorant
{
    /// <summary>
    /// Represents CMYK colors type
    /// </summary>
    public sealed partial class ColorantCMYK : ColorantBase
    {
        #region Constants

        /// <summary>
        /// CMYK colors Maximum value
        /// </summary>
        public const float COLOR_VALUE_MAX = 100f;
        /// <summary>
        /// CMYK colors Minimum value
        /// </summary>
        public const float COLOR_VALUE_MIN = 0f;

        #endregion

        #region Private fields

        /// <summary>
        /// Each component is a percentage in [0,100], enforced by the constructor and every setter.
        /// </summary>
        private float mBlack;
        private float mCyan;
        private float mMagenta;
        private float mYellow;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorantCMYK"/> class.
        /// </summary>
        /// <param name="black">Black component (percentage).</param>
        /// <param name="cyan">Cyan component (percentage).</param>
        /// <param name="magenta">Magenta component (percentage).</param>
        /// <param name="yellow">Yellow component (percentage).</param>
        public ColorantCMYK(float black, float cyan, float magenta, float yellow)
            : this()
        {
            // All four are checked before any is assigned, so a bad argument throws before
            // anything is stored. The order decides which name is reported when several are out of
            // range.
            this.ValidateColorValue(black, "black");
            this.ValidateColorValue(cyan, "cyan");
            this.ValidateColorValue(magenta, "magenta");
            this.ValidateColorValue(yellow, "yellow");

            this.Black = black;
            this.Cyan = cyan;
            this.Magenta = magenta;
            this.Yellow = yellow;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the Black component (percentage).
        /// </summary>
        public float Black { get { return this.mBlack; } set { this.ValidateColorValue(value, "black"); this.mBlack = value;} }

        /// <summary>
        /// Gets or sets the Cyan component (percentage).
        /// </summary>
        public float Cyan { get { return this.mCyan; } set { this.ValidateColorValue(value, "cyan"); this.mCyan = value;} }

        /// <summary>
        /// Gets or sets the Magenta component (percentage).
        /// </summary>
        public float Magenta { get { return this.mMagenta; } set { this.ValidateColorValue(value, "magenta"); this.mMagenta = value;} }

        /// <summary>
        /// Gets or sets the Yellow component (percentage).
        /// </summary>
        public float Yellow { get { return this.mYellow; } set { this.ValidateColorValue(value, "yellow"); this.mYellow = value;} }

        #endregion

        #region Private methods

        /// <summary>
        /// Validates the color value.
        /// </summary>
        /// <param name="val">The value to validate.</param>
        /// <param name="paramName">Name of the param.</param>
        private void ValidateColorValue(float val, string paramName)
        {
            // Bounds are inclusive: 0 and 100 pass, 100.5 fails.
            if (val < COLOR_VALUE_MIN || val > COLOR_VALUE_MAX)
            {
                // Produces, for example, "cyan must be in the range [0,100]".
                throw new ArgumentOutOfRangeException(paramName, string.Format("{0} must be in the range [{1},{2}]", paramName, COLOR_VALUE_MIN, COLOR_VALUE_MAX));
            }
        }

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
            // Struct-field lines come first, then the four components in the fixed order black,
            // cyan, magenta, yellow. The components are not struct fields, so they are written
            // only here.
            sb.Append(base.GetXmpRepresentation());
            // float.ToString uses the invariant culture, so 12.5 appears as "12.5".
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_black, this.Black.ToString(System.Globalization.CultureInfo.InvariantCulture), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_cyan, this.Cyan.ToString(System.Globalization.CultureInfo.InvariantCulture), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_magenta, this.Magenta.ToString(System.Globalization.CultureInfo.InvariantCulture), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_yellow, this.Yellow.ToString(System.Globalization.CultureInfo.InvariantCulture), '\n');

            return sb.ToString();
        }

        #endregion
    }
}
