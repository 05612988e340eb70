using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for EPUB/EPub file types
    /// </summary>
    [Serializable]
    public sealed class EpubLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EpubLoadOptions"></see> class.
        /// </summary>    
        public EpubLoadOptions()
        {
            // The format is set through a private helper because the public Format property below
            // is get-only. The type is therefore fixed to Epub when the object is built.
            SetEpubFormat(EBookFileType.Epub);
        }

        /// <summary>
        /// Gets the file format for loading.
        /// </summary>
        public new EBookFileType Format
        {
            // There is no setter, so callers cannot change the format after construction.
            get { return (EBookFileType)base.Format; }
        }

        private void SetEpubFormat(EBookFileType format)
        {
            base.Format = format;
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
