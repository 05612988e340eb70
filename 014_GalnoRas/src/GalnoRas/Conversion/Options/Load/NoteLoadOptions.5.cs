using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// The format load options for Note farmat document.
    /// <para>Possible values are:</para>
    /// <para><see cref="Note"/></para>
    /// <para><see cref="Pdf"/></para>
    /// <para><see cref="Doc"/></para>
    /// <para><see cref="Docx"/></para>
    /// </summary>
    public sealed class NoteLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets the default font to be used if a font is missing.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets the font substitutes.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets the source document password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The FontSubstitutes list is compared as one value, so two separate lists with the same
        /// entries may not count as equal unless the base comparison looks inside them.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            // Password is part of equality, so settings that differ only by password are never
            // equal.
            yield return Password;
        }
    }
}
