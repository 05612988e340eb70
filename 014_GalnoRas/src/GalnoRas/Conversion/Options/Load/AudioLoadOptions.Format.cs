using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading <see cref="GalnoRas.Conversion.FileType.Audio" /> documents.
    /// </summary>
    [Serializable]
    public sealed partial class AudioLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets audio format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public AudioLoadFormat Format { get; set; }


        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format is yielded and no base components are included, so inherited load
            // settings do not affect equality.
            yield return Format;
        }
    }
}
