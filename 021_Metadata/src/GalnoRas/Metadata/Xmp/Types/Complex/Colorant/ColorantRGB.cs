using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Colorant
{
    /// <summary>
    /// Represents RGB colorant type.
    /// </summary>
    public sealed partial class ColorantRGB : ColorantBase
    {
        #region Private fields

        /// <summary>
        /// The byte type already limits each component to 0–255, so no range checks are needed
        /// here.
        /// </summary>
        private byte mRed;
        private byte mGreen;
        private byte mBlue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorantRGB"/> class.
        /// </summary>
        /// <param name="red">Red component (out of 255).</param>
        /// <param name="green">Green component (out of 255).</param>
        /// <param name="blue">Blue component (out of 255).</param>
        public ColorantRGB(byte red, byte green, byte blue)
            : this()
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the red component.
        /// </summary>
        public byte Red { get { return this.mRed; } set { this.mRed = value; } }

        /// <summary>
        /// Gets or sets the green component.
        /// </summary>
        public byte Green { get { return this.mGreen; } set { this.mGreen = value; } }

        /// <summary>
        /// Gets or sets the blue component.
        /// </summary>
        public byte Blue { get { return this.mBlue; } set { this.mBlue = value; } }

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
            // Struct-field lines first, then red, green and blue as plain decimal numbers, for
            // example 255 as "255".
            sb.Append(base.GetXmpRepresentation());
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_red, this.Red.ToString(), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_green, this.Green.ToString(), '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_tpg_blue, this.Blue.ToString(), '\n');
            return sb.ToString();
        }

        #endregion
    }
}
