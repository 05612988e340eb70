using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public sealed class ImageLoadOptions : BaseImageLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageLoadOptions"></see> class.
        /// </summary>
        public ImageLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new ImageFileType Format
        {
            // The base Format is returned without a cast, which means BaseImageLoadOptions already
            // exposes it as ImageFileType.
            get { return base.Format; }
            set { base.Format = value; }
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
