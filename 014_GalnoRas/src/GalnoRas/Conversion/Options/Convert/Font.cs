using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents the font.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.ValueObject" />
    [Serializable]
    public class Font : ValueObject
    {
        public Font(string fontFamilyName, float size)
        {
            this.FamilyName = fontFamilyName;
            this.Size = size;
        }

        /// <summary>
        /// Gets the name of the font family.
        /// </summary>
        /// <value>
        /// The name of the font family.
        /// </value>
        public string FamilyName { get; }

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public float Size { get; }

        /// <summary>
        /// Gets a value indicating whether the font is bold.
        /// </summary>
        /// <value>
        /// <c>true</c> if this font is bold; otherwise, <c>false</c>.
        /// </value>
        public bool Bold { get; set; }

        /// <summary>
        /// Gets a value indicating whether the font is italicized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this font is italic; otherwise, <c>false</c>.
        /// </value>
        public bool Italic { get; set; }

        /// <summary>
        /// Gets a value indicating whether the font has underline formatting.
        /// </summary>
        /// <value>
        /// <c>true</c> if the font is underline formatting; otherwise, <c>false</c>.
        /// </value>
        public bool Underline { get; set; }

        internal static Font CreateDefault() => new Font("Arial", 20);

        internal Font WithSize(float size) => new Font(FamilyName, size) { Bold = Bold, Italic = Italic, Underline = Underline };

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return FamilyName;
            yield return Size;
            yield return Bold;
            yield return Italic;
            yield return Underline;
        }
    }
}
