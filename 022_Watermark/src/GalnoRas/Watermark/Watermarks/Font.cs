namespace GalnoRas.Watermark.Watermarks
{
    /// <summary>
    /// Provides properties and methods for working with fonts. 
    /// </summary>
    public sealed class Font
    {
        /// <summary>
        /// Values can't be changed from outside: every field is set only through private setters
        /// that only the constructors call. FolderPath stays null unless a constructor taking
        /// folderPath is used. Style keeps the enum's default value unless a style is passed.
        /// </summary>
        private string fontFamilyName;
        private string folderPath;
        private float fontSize;
        private FontStyle fontStyle;

        /// <summary>
        /// Initializes a new instance of the Font class with the specified attributes. The folder path of the font is set to null.
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="size">The em-size of this GalnoRas.Watermark.Watermarks.Font object.</param>
        public Font(string fontFamilyName, float size)
        {
            // The family name is rejected if null or empty before anything is stored, so a failed
            // check throws before any field is set.
            ArgumentChecker.ValidateEmptyOrNullString(StringLookup.Get(1145186013), fontFamilyName);
            SetFontFamilyName(fontFamilyName);
            // Only a lower bound of 0 is passed for the size; no upper limit is applied here.
            ArgumentChecker.ValidateInRange(StringLookup.Get(1145184560), size, 0);
            SetFontSize(size);
        }

        /// <summary>
        /// Initializes a new instance of the Font class with the specified attributes. The folder path of the font is set to null.
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="size">The em-size of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="style">The GalnoRas.Watermark.Watermarks.FontStyle enumeration that indicates the style information applied to this GalnoRas.Watermark.Watermarks.Font object.</param>
        public Font(string fontFamilyName, float size, FontStyle style) : this(fontFamilyName, size)
        {
            // Runs only after the chained constructor has validated and stored the family name and
            // size, so an invalid argument fails before the style is applied.
            SetFontStyle(style);
        }

        /// <summary>
        /// Initializes a new instance of the Font class with the specified attributes.
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="folderPath">The full folder path of of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="size">The em-size of this GalnoRas.Watermark.Watermarks.Font object.</param>
        public Font(string fontFamilyName, string folderPath, float size) : this(fontFamilyName, size)
        {
            // Runs after the chained constructor has checked the family name and size, so a bad
            // family name or size is reported ahead of a bad folder path. This null-or-empty check
            // applies only to these overloads; the others leave FolderPath null.
            ArgumentChecker.ValidateEmptyOrNullString("folderPath", folderPath);
            SetFolderPath(folderPath);
        }

        /// <summary>
        /// Initializes a new instance of the Font class with the specified attributes
        /// </summary>
        /// <param name="fontFamilyName">The name of the font family of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="folderPath">The full folder path of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="size">The em-size of this GalnoRas.Watermark.Watermarks.Font object.</param>
        /// <param name="style">The GalnoRas.Watermark.Watermarks.FontStyle enumeration that indicates the style information applied to this GalnoRas.Watermark.Watermarks.Font object.</param>
        public Font(string fontFamilyName, string folderPath, float size, FontStyle style) : this(fontFamilyName, folderPath, size)
        {
            // Chains through the three-argument constructor, so the family name, size and folder
            // path are all validated before the style is set.
            SetFontStyle(style);
        }

        /// <summary>
        /// Gets the font family name.
        /// </summary>
        public string FamilyName
        {
            get { return fontFamilyName; }
        }

        private void SetFontFamilyName(string value)
        {
            fontFamilyName = value;
        }

        /// <summary>
        /// Gets folder path of the font
        /// </summary>
        public string FolderPath
        {
            get { return folderPath; }
        }

        private void SetFolderPath(string value)
        {
            folderPath = value;
        }

        /// <summary>
        /// Gets the em-size of this GalnoRas.Watermark.Watermarks.Font object.
        /// </summary>        
        public float Size
        {
            get { return fontSize; }
        }

        private void SetFontSize(float value)
        {
            fontSize = value;
        }

        /// <summary>
        /// Gets a GalnoRas.Watermark.Watermarks.FontStyle enumeration that contains style information for this GalnoRas.Watermark.Watermarks.Font object.
        /// </summary>
        public FontStyle Style
        {
            get { return fontStyle; }
        }

        private void SetFontStyle(FontStyle value)
        {
            fontStyle = value;
        }

        /// <summary>
        /// Determines whether the GalnoRas.Watermark.Watermarks.Font.Style property of this GalnoRas.Watermark.Watermarks.Font object has the GalnoRas.Watermark.Watermarks.FontStyle.Bold style property set.
        /// </summary>        
        public bool Bold
        {
            // Tests only the Bold bits, so other flags combined into Style do not change the
            // result. Italic, Strikeout and Underline below work the same way for their own flags.
            get { return (Style & FontStyle.Bold) != 0; }
        }

        /// <summary>
        /// Determines whether the GalnoRas.Watermark.Watermarks.Font.Style property of this GalnoRas.Watermark.Watermarks.Font object has the GalnoRas.Watermark.Watermarks.FontStyle.Italic style property set.
        /// </summary>        
        public bool Italic
        {
            get { return (Style & FontStyle.Italic) != 0; }
        }

        /// <summary>
        /// Determines whether the GalnoRas.Watermark.Watermarks.Font.Style property of this GalnoRas.Watermark.Watermarks.Font object has the GalnoRas.Watermark.Watermarks.FontStyle.Strikeout style property set.
        /// </summary>        
        public bool Strikeout
        {
            get { return (Style & FontStyle.Strikeout) != 0; }
        }

        /// <summary>
        /// Determines whether the GalnoRas.Watermark.Watermarks.Font.Style property of this GalnoRas.Watermark.Watermarks.Font object has the GalnoRas.Watermark.Watermarks.FontStyle.Underline style property set.
        /// </summary>        
        public bool Underline
        {
            get { return (Style & FontStyle.Underline) != 0; }
        }
    }
}
