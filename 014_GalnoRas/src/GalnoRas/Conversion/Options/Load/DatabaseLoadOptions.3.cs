using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading <see cref="GalnoRas.Conversion.FileTypes.DatabaseFileType.Database" /> documents.
    /// </summary>
    [Serializable]
    public sealed class DatabaseLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets database format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public DatabaseLoadFormat Format { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format identifies these options. No base components are included.
            yield return Format;
        }
    }
}
