using System;

namespace Aspose.Presentation.Graphics.Visual
{
    using System.Globalization;

    /// <summary>
    /// Represents a font.
    /// </summary>
    [Serializable]
    internal sealed class Font
    {
        #region Field

        /// <summary>
        /// Font define the script support of the text.
        /// </summary>
        private CharacterSet characterSet;

        /// <summary>
        /// The font size or em size.
        /// </summary>
        private float fontSize;

        /// <summary>
        /// Font define the style of the text.
        /// </summary>
        private FontStyle fontStyle;

        /// <summary>
        /// The graphic unit which is used to measure.
        /// </summary>
        private GraphicsUnit fontUnit;

        /// <summary>
        /// The family name of the font.
        /// </summary>
        private string fontName;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="font">The prototype font.</param>
        /// <param name="style">The font style.</param>
        public Font(Font font, FontStyle style)
        {
            if (font == null)
                throw new ArgumentNullException(nameof(font));
            // Everything but the style is taken from the prototype, whose name and size were
            // already validated when it was built. The null check must come first because the
            // prototype's fields are read in this call.
            this.Initialize(font.fontName, font.fontSize, font.characterSet, font.ekda(), style);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="familyName">The family name of the font.</param>
        /// <param name="size">The font size.</param>
        public Font(string familyName, float size)
        {
            // Defaults are CharacterSet.Default, a size in points and the regular style.
            this.Initialize(familyName, size, CharacterSet.Default, GraphicsUnit.Point, FontStyle.Regular);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="familyName">The family name of the font.</param>
        /// <param name="size">The font size.</param>
        /// <param name="style">The font style.</param>
        public Font(string familyName, float size, FontStyle style)
        {
            this.Initialize(familyName, size, CharacterSet.Default, GraphicsUnit.Point, style);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="familyName">The family name of the font.</param>
        /// <param name="size">The font size.</param>
        /// <param name="unit">The graphics unit of the font.</param>
        public Font(string familyName, float size, GraphicsUnit unit)
        {
            this.Initialize(familyName, size, CharacterSet.Default, unit, FontStyle.Regular);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="familyName">The family name of the font.</param>
        /// <param name="size">The font size.</param>
        /// <param name="style">The font style.</param>
        /// <param name="unit">The graphics unit of the font.</param>
        /// <param name="charset">The gdi character set.</param>
        public Font(string familyName, float size, FontStyle style, GraphicsUnit unit, CharacterSet charset)
        {
            this.Initialize(familyName, size, charset, unit, style);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class.
        /// </summary>
        /// <param name="familyName">The family name of the font.</param>
        /// <param name="size">The font size.</param>
        /// <param name="style">The font style.</param>
        /// <param name="unit">The graphics unit of the font.</param>
        public Font(string familyName, float size, FontStyle style, GraphicsUnit unit)
        {
            this.Initialize(familyName, size, CharacterSet.Default, unit, style);
        }
        #endregion

        #region Property

        /// <summary>
        /// Indicates whether this <see cref="Font"/> is bold.
        /// </summary>
        public bool drsx()
        {
            // FontStyle is treated as flags, so a font can be bold and italic at once; each of
            // these getters tests a single bit.
            return (ekcy() & FontStyle.Bold) != 0;
        }

        /// <summary>
        /// Indicates the character set of a font.
        /// </summary>
        public CharacterSet ekcw()
        {
            return this.characterSet;
        }

        /// <summary>
        /// Indicates whether this <see cref="Font"/> is italic.
        /// </summary>
        public bool drsy()
        {
            return (ekcy() & FontStyle.Italic) != 0;
        }

        /// <summary>
        /// The family name of a font.
        /// </summary>
        public string ekcx()
        {
            return this.fontName;
        }

        /// <summary>
        /// Indicates whether this <see cref="Font"/> is strikeout.
        /// </summary>
        public bool drsz()
        {
            return (ekcy() & FontStyle.Strikeout) != 0;
        }

        /// <summary>
        /// Indicates whether this <see cref="Font"/> is underlined.
        /// </summary>
        public bool drta()
        {
            return (ekcy() & FontStyle.Underline) != 0;
        }

        /// <summary>
        /// Indicates the style of the <see cref="Font"/>.
        /// </summary>
        public FontStyle ekcy()
        {
            return this.fontStyle;
        }

        /// <summary>
        /// The em-size of this <see cref="Font"/> measured in the units specified by the Unit property.
        /// </summary>
        public float ekcz()
        {
            return this.fontSize;
        }

        /// <summary>
        /// Indicates the <see cref="GraphicsUnit"/> of this <see cref="Font"/>.
        /// </summary>
        public GraphicsUnit ekda()
        {
            return this.fontUnit;
        }
        #endregion

        /// <summary>
        /// Creates an exact copy of this Font.
        /// </summary>
        public Font ekdb()
        {
            // The constructor resets the character set to Default through Initialize. The object
            // initializer runs after it and restores the original, so the copy equals this font.
            return new Font(this.fontName, this.fontSize, this.fontStyle, this.fontUnit)  { characterSet = this.characterSet };
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj == (object)this)
                return true;
            Font b = obj as Font;
            // The size is compared with exact float equality, so 12 and 12.0001 are different
            // fonts. The name comparison is ordinal and case-sensitive.
            return b != null && b.characterSet == this.characterSet && b.fontName == this.fontName && b.fontSize == this.fontSize && b.fontStyle == this.fontStyle && b.fontUnit == this.fontUnit;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Every field compared in Equals goes into the hash, so equal fonts hash equal. Sizes
            // are finite and positive, so no NaN or signed-zero case can split equal values.
            return ((int)this.characterSet) * 16843009 ^
                   (int)this.fontStyle * 268435455 ^
                   (int)this.fontUnit * 536870911 ^
                   this.fontSize.GetHashCode() ^
                   this.fontName.GetHashCode();
        }

        /// <summary>
        /// Converts this <see cref="T:System.Object"/> to a human readable string.
        /// </summary>
        /// <returns>
        /// A string that represents this <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // Formatted with the current culture, so the decimal separator of the size depends on
            // the machine's culture settings.
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}, and {4}", this.fontName, this.fontSize, this.fontUnit, this.characterSet, this.fontStyle);
        }

        #region 工具
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="name">A <see cref="T:System.String"/> that represents the name of the new font.</param>
        /// <param name="size">A <see cref="T:System.Single"/> that represents the em-size, in the units specified by the <paramref name="unit"/> parameter, of the new font.</param>
        /// <param name="charset">A <see cref="T:Aspose.Presentation.Graphics.Visual.CharacterSet"/> that represents the used character set.</param>
        /// <param name="unit">The <see cref="T:Aspose.Presentation.Graphics.Visual.GraphicsUnit"/> of the new font.</param>
        /// <param name="style">A combination of <see cref="T:Aspose.Presentation.Graphics.Visual.FontStyle"/> values that is applied to the new font.</param>
        private void Initialize(string name, float size, CharacterSet charset, GraphicsUnit unit, FontStyle style)
        {
            // Only null is checked for the name. This guarantee is what lets Equals and
            // GetHashCode use fontName without a null check.
            if (name == null)
                throw new ArgumentNullException("value");
            // NaN, infinity, zero and negative sizes are all rejected; any finite positive size is
            // accepted, whatever the unit.
            if (float.IsNaN(size) || float.IsInfinity(size) || size <= 0.0f)
                throw new ArgumentOutOfRangeException("value", "The value is not equal to a finite number.");
            // The fields are assigned only after both checks pass.
            this.characterSet = charset;
            this.fontUnit = unit;
            this.fontStyle = style;
            this.fontSize = size;
            this.fontName = name;
        }
        #endregion
    }
}
