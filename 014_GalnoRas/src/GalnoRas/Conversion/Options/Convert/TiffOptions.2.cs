using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// TIFF options
    /// </summary>
    [Serializable]
    public sealed class TiffOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets compression.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public TiffCompression Compression { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Compression is the only value compared, so two TiffOptions are equal exactly when
            // their compression values are equal.
            yield return Compression;
        }
    }
}
