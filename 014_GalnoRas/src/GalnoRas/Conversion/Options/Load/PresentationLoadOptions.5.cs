using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// PresentationLoadOptions options for the presentation document
    /// <para>Presentation format Possible values are:</para>
    /// <para><see cref="Ppt"/></para>
    /// <para><see cref="Pptx"/></para>
    /// <para><see cref="Pps"/></para>
    /// <para><see cref="Diagram"/></para>
    /// <para><see cref="Potx"/></para>
    /// <para><see cref="Potm"/></para>
    /// <para><see cref="Pptm"/></para>
    /// <para><see cref="Ppsx"/></para>
    /// <para><see cref="Ppsm"/></para>
    /// <para><see cref="Txt"/></para>
    /// <para><see cref="Mpp"/></para>
    /// </summary>
    public class PresentationLoadOptions : LoadOptions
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
        /// Gets or sets a value indicating whether comments are hidden. Default value is <c>true</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to hide comments; otherwise, <c>false</c>.
        /// </value>
        public new bool? HideComments { get; set; } = true;

		/// <summary>
		/// Gets or sets a value indicating whether to show hidden slides or not. Default value is <c>true</c>.
		/// </summary>
		/// <value>
		///   <c>true</c> if to show hidden slides; otherwise, <c>false</c>.
		/// </value>
		public bool? ShowHiddenSlides { get; set; } = true;

        /// <summary>
        /// HideComments here hides the base member with new, so this list reads this class's value,
        /// which starts at true.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return Password;
            yield return HideComments;
            // ShowHiddenSlides starts at true, so only an explicit false or null changes equality
            // against a fresh object.
            yield return ShowHiddenSlides;
        }
    }
}
