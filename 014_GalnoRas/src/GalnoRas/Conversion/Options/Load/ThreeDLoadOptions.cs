using System;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for 3D file types
    /// </summary>
    [Serializable]
    public class ThreeDLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThreeDLoadOptions"></see> class.
        /// </summary>
        public ThreeDLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new ThreeDFileType Format
        {
            // Format stays Unknown until a ThreeDFileType is assigned, and until then the getter
            // casts Unknown to ThreeDFileType.
            get { return (ThreeDFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
