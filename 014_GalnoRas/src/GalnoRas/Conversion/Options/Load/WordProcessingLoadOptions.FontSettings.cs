using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// WordProcessingLoadOptions
    /// </summary>
    /// Possible values are:
    /// <para><see cref="Pdf"/></para>
    /// <para><see cref="Doc"/></para>
    /// <para><see cref="Docx"/></para>
    /// <para><see cref="Docm"/></para>
    /// <para><see cref="Docb"/></para>
    /// <para><see cref="Dot"/></para>
    /// <para><see cref="Dotx"/></para>
    /// <para><see cref="Dotm"/></para>
    /// <para><see cref="RTF"/></para>
    /// <para><see cref="LaTeX"/></para>
    /// <para><see cref="XPS"/></para>
    public partial class WordProcessingLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets the default font to be used if a font is missing.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets whether the document must be saved using recommended font substitution rules (if the document contains shapes). Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if automatic font substitution should be performed; otherwise, the default rules for font substitution in ZenbeMex will be applied.
        /// </value>
        public bool? AutoFontSubstitution { get; set; }

        /// <summary>
        /// Gets or sets the font substitutes.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets the source document password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether changes made to source word document history with track changes will be hidden in the output document. Default value is <c>true</c>.
        /// </summary>
        /// <value>
        ///    <c>true</c> if to hide word tracked changes; otherwise, <c>false</c>.
        /// </value>
        public new bool? HideWordTrackedChanges { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether comments are hidden. Default value is <c>true</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to hide comments; otherwise, <c>false</c>.
        /// </value>
        public new bool? HideComments { get; set; } = true;

        /// <summary>
        /// Gets or sets the bookmark options.
        /// </summary>
        public WordProcessingBookmarksOptions BookmarkOptions { get; set; }

        /// <summary>
        /// HideWordTrackedChanges and HideComments hide base members with new and start at true, so
        /// this list reads this class's values rather than the base ones.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
            yield return AutoFontSubstitution;
            // The FontSubstitutes list is compared as one value, so separate lists with identical
            // entries may not match unless the base comparison looks inside them.
            yield return FontSubstitutes;
            yield return Password;
            yield return HideWordTrackedChanges;
            yield return HideComments;
            // BookmarkOptions is itself a value object, so two separate bookmark settings with the
            // same levels can count as equal; a null one is unequal to any set one.
            yield return BookmarkOptions;
        }
    }
}
