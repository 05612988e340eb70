using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Webp options.
    /// </summary>
    [Serializable]
    public sealed partial class WebpOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets whether WebP output should be lossless.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? Lossless { get; set; }
        /// <summary>
        /// Gets or sets a quality for the output Image.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Quality { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Lossless and Quality are compared independently, so a Quality value that is set
            // still counts when Lossless is true.
            yield return Lossless;
            yield return Quality;
        }
    }
}
