using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for PUB file types
    /// </summary>
    [Serializable]
    public class PublisherLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublisherLoadOptions"></see> class.
        /// </summary>
        public PublisherLoadOptions() {
            SetPublisherFormat(PublisherFileType.Pub);
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new PublisherFileType Format
        {
            get { return (PublisherFileType)base.Format; }
        }

        private void SetPublisherFormat(PublisherFileType format)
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
