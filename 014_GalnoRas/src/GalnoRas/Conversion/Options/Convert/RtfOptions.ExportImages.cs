using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Rtf option.
    /// </summary>
    [Serializable]
    public sealed partial class RtfOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets whether to export RTF images to PNG format for old Word readers.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ExportImagesForOldReaders { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // This single flag is the whole identity of the options. A null value differs from
            // false.
            yield return ExportImagesForOldReaders;
        }
    }
}
