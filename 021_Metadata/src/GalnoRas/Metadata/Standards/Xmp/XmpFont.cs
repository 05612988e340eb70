using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Describes the metadata for an embeddable font.
    /// </summary>
    public sealed partial class XmpFont : XmpComplexType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpFont"/> class.
        /// </summary>
        /// <param name="fontFamily">
        /// The display name of the typeface.
        /// Do not include the style (bold, italic) in this name.
        /// </param>
        public XmpFont(string fontFamily)
            : this()
        {
            // Only the family is set here; every other font field stays unset until assigned.
            this.FontFamily = fontFamily;
        }

        /// <summary>
        /// Gets or sets the composite font descendants.
        /// </summary>
        public string[] ChildFontFiles
        {
            get { return this.GetArrayValue(StringTable.GetTagName(-510156254)); }
            // Stored as an ordered array, so the sequence of child font files is kept as given.
            set { this.SetValue(StringTable.GetTagName(-510156254), value, XmpArrayType.Ordered); }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the font is a composite font.
        /// </summary>
        /// <value>
        ///   <c>True</c> if this font is a composite font; otherwise, <c>false</c>.
        /// </value>
        public bool? IsComposite
        {
            // The getter returns null when the flag is absent, so callers can tell
            // an absent flag from an explicit false. The setter still accepts null.
            get { return this.GetBoolValue(StringTable.GetTagName(-510156225)); }
            set { this.SetValue(StringTable.GetTagName(-510156225), value); }
        }

        /// <summary>
        /// Gets or sets the font face, indicating style and weight.
        /// </summary>
        public string FontFace
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156271)); }
            set { this.SetText(StringTable.GetTagName(-510156271), value); }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156316)); }
            // The family name should not carry style; bold or italic belongs in FontFace.
            set { this.SetText(StringTable.GetTagName(-510156316), value); }
        }

        /// <summary>
        /// Gets or sets the font file name.
        /// </summary>
        public string FontFileName
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156291)); }
            set { this.SetText(StringTable.GetTagName(-510156291), value); }
        }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        public string FontName
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156332)); }
            set { this.SetText(StringTable.GetTagName(-510156332), value); }
        }

        /// <summary>
        /// Gets or sets the font type.
        /// </summary>
        public string FontType
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156369)); }
            set { this.SetText(StringTable.GetTagName(-510156369), value); }
        }

        /// <summary>
        /// Gets or sets the font version.
        /// </summary>
        public string Version
        {
            get { return this.GetValue2(StringTable.GetTagName(-510156414)); }
            set { this.SetText(StringTable.GetTagName(-510156414), value); }
        }

        internal override IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            // A fresh descriptor set is built on every call, so callers may enumerate it without
            // affecting other callers.
            return new XmpFont.FontDescriptors(-2);
        }
    }
}
