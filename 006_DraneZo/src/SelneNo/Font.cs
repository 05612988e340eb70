/*
 * Describes a font by family name, size, unit, style flags and character set. Every constructor
 * funnels into InitializeFont, which rejects a null name and a size that is NaN, infinite or not
 * positive. Overloads that omit a value default to CharacterSet.Default, GraphicsUnit.Point and
 * FontStyle.Regular. Fields are written only in InitializeFont, so the accessors report fixed
 * values after construction, and the prototype constructor copies a font while swapping its style.
 * Equality and hashing use all five fields.
 */
using System;

namespace SelneNo
{
    using System;
    using System.Globalization;

    [Serializable]
    internal sealed class Font
    {
        #region Private Fields
        private CharacterSet characterSet;

        private float fontSize;


        private FontStyle fontStyle;

        private GraphicsUnit fontUnit;

        private string fontName;
        #endregion
        #region Constructors
        public Font(Font prototype, FontStyle newStyle)
        {
            if (prototype == null)
            {
                throw new ArgumentNullException("prototype");
            }

            // Copies name, size, character set and unit from the prototype and replaces only the
            // style; InitializeFont validates the values again.
            InitializeFont(prototype.fontName, prototype.fontSize, prototype.characterSet, prototype.Unit(), newStyle);
        }

        public Font(string fontFamilyName, float emSize)
        {
            this.InitializeFont(fontFamilyName, emSize, CharacterSet.Default, GraphicsUnit.Point, FontStyle.Regular);
        }

        public Font(string fontFamilyName, float emSize, FontStyle style)
        {
            this.InitializeFont(fontFamilyName, emSize, CharacterSet.Default, GraphicsUnit.Point, style);
        }

        public Font(string fontFamilyName, float emSize, GraphicsUnit unit)
        {
            this.InitializeFont(fontFamilyName, emSize, CharacterSet.Default, unit, FontStyle.Regular);
        }
        public Font(string fontFamilyName, float emSize, FontStyle style, GraphicsUnit unit, CharacterSet charSet)
        {
            this.InitializeFont(fontFamilyName, emSize, charSet, unit, style);
        }

        public Font(string fontFamilyName, float emSize, FontStyle style, GraphicsUnit unit)
        {
            this.InitializeFont(fontFamilyName, emSize, CharacterSet.Default, unit, style);
        }
        #endregion

        #region Public Methods
        public bool Bold()
        {
            // Tests one flag bit of the style, so a style combining Bold and Italic makes both
            // this and Italic() return true.
            return ((this.Style() & FontStyle.Bold) != 0);
        }

        public CharacterSet GetCharacterSet()
        {
            return this.characterSet;
        }

        public bool Italic()
        {
            return ((this.Style() & FontStyle.Italic) != 0);
        }

        public string Name()
        {
            return this.fontName;
        }

        public bool Strikethrough()
        {
            return ((this.Style() & FontStyle.Strikeout) != 0);
        }

        public bool Underline()
        {
            return ((this.Style() & FontStyle.Underline) != 0);
        }

        public FontStyle Style()
        {
            return this.fontStyle;
        }

        public float Size()
        {
            return this.fontSize;
        }

        public GraphicsUnit Unit()
        {
            return this.fontUnit;
        }

        public Font Clone()
        {
            // Delegates the copy to CloneHelper and casts the result back to Font.
            return (Font)CloneHelper.Clone(this);
        }
        #endregion
        #region Object Methods
        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            Font font = obj as Font;
            if (font == null)
            {
                return false;
            }

            // Sizes compare as exact floats and names by ordinal, case-sensitive string equality,
            // so "Arial" and "arial" are different fonts.
            return ((((font.characterSet == this.characterSet) && (font.fontName == this.fontName)) && ((font.fontSize == this.fontSize) && (font.fontStyle == this.fontStyle))) && (font.fontUnit == this.fontUnit));
        }

        public override int GetHashCode()
        {
            // fontName is never null after construction, so hashing it cannot throw; the
            // multiplications wrap in the default unchecked context.
            return ((((((int)this.characterSet) * 0x1010101) ^ (((int)this.fontStyle) * 0xfffffff)) ^ (((int)this.fontUnit) * 0x1fffffff)) ^ this.fontSize.GetHashCode()) ^ this.fontName.GetHashCode();
        }

        public override string ToString()
        {
            const string str = "[Font: Name={0}, Size={1}, Units={2}, CharacterSet={3}, Style={4}]";
            // Formats with the current culture, so the size's decimal separator follows it.
            return string.Format(CultureInfo.CurrentCulture, str, new object[] { this.fontName, this.fontSize, this.fontUnit, this.characterSet, this.fontStyle });

        }
        #endregion
        #region Non-Public Methods

        private void InitializeFont(string familyName, float emSize, CharacterSet charSet, GraphicsUnit unit, FontStyle style)
        {
            if (familyName == null)
            {
                throw new ArgumentNullException("familyName");
            }

            // Zero, negative, NaN and infinite sizes throw ArgumentOutOfRangeException before any
            // field is set.
            if (float.IsNaN(emSize) || float.IsInfinity(emSize) || emSize <= 0)
            {
                throw new ArgumentOutOfRangeException("emSize", "Invalid font size value.");
            }

            this.characterSet = charSet;
            this.fontUnit = unit;
            this.fontStyle = style;
            this.fontSize = emSize;
            this.fontName = familyName;
        }
        #endregion
    }
}
