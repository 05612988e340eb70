using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Font
{
    /// <summary>
    /// Represents the font type.
    /// </summary>
    public sealed partial class Font : XmpComplexType
    {
        #region Private fields

        /// <summary>
        /// Every field is optional and none is validated.
        /// </summary>
        private string[] mChildFontFiles;
        private bool mIsComposite;
        private string mFace;
        private string mFamily;
        private string mFileName;
        private string mName;
        private string mType;
        private string mVersion;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        public Font(string fontFamily)
            : this()
        {
            // Only the family is set; the other strings stay null and IsComposite stays false
            // until assigned.
            this.FontFamily = fontFamily;
        }

        #region Public properties

        /// <summary>
        /// Gets or sets the child font files.
        /// </summary>
        public string[] ChildFontFiles { get { return this.mChildFontFiles; } set { this.mChildFontFiles = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is composite.
        /// </summary>
        public bool IsComposite { get { return this.mIsComposite; } set { this.mIsComposite = value; } }

        /// <summary>
        /// Gets or sets the font face.
        /// </summary>
        public string FontFace { get { return this.mFace; } set { this.mFace = value; } }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily { get { return this.mFamily; } set { this.mFamily = value; } }

        /// <summary>
        /// Gets or sets the name of the font file.
        /// </summary>
        public string FontFileName { get { return this.mFileName; } set { this.mFileName = value; } }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        public string FontName { get { return this.mName; } set { this.mName = value; } }

        /// <summary>
        /// Gets or sets the type of the font.
        /// </summary>
        public string FontType { get { return this.mType; } set { this.mType = value; } }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public string Version { get { return this.mVersion; } set { this.mVersion = value; } }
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
            // The child font files line is omitted only when the array is null; an empty array
            // still writes a line.
            if (this.ChildFontFiles != null)
			{
                sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_childFontFiles, string.Join(", ", this.ChildFontFiles), '\n');
			}
            // bool.ToString gives "True" or "False".
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_composite, this.IsComposite.ToString(), '\n');
            // From here every line is always written in this fixed order, with nothing after the
            // colon when the string is null.
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_face, this.FontFace, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_family, this.FontFamily, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_fileName, this.FontFileName, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_name, this.FontName, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_type, this.FontType, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_font_versionString, this.Version, '\n');
            return sb.ToString();
        }

        #endregion
    }
}
