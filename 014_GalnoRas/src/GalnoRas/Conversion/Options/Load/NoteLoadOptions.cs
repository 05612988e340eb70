using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for NOTE file types
    /// </summary>
    [Serializable]
    public sealed class NoteLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoteLoadOptions"></see> class.
        /// </summary>        
        public NoteLoadOptions()
        {
            // The substitutes list starts empty rather than null. A new instance falls back to
            // Arial for its default font.
            FontSubstitutes = new List<FontSubstitute>();
            // The format is fixed to One through a private helper because the public Format
            // property is get-only.
            SetNoteFormat(NoteFileType.One);
            DefaultFont = "Arial";
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new NoteFileType Format
        {
            get { return (NoteFileType)base.Format; }
        }

        private void SetNoteFormat(NoteFileType format)
        {
            base.Format = format;
        }

        /// <summary>
        /// Gets or sets default font
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets font substitutions.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return Password;
        }
    }
}
