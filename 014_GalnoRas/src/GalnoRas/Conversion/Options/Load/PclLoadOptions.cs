using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for Hewlett-Packard Printer Control Language file types
    /// </summary>
    [Serializable]
    public sealed class PclLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PclLoadOptions"></see> class.
        /// </summary>
        public PclLoadOptions()
        {
            // The format is fixed to Pcl at construction. The public Format property has no
            // setter.
            SetPclFormat(PageDescriptionLanguageFileType.Pcl);
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new PageDescriptionLanguageFileType Format
        {
            get { return (PageDescriptionLanguageFileType)base.Format; }
        }

        /// <summary>
        /// This is the only path that writes base.Format for this class.
        /// </summary>
        private void SetPclFormat(PageDescriptionLanguageFileType format)
        {
            base.Format = format;
        }

        /// <summary>
        /// Gets or sets a value indicating whether a font folder should be cleared.
        /// </summary>
        public bool ResetFontFolders { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return ResetFontFolders;
        }
    }
}
