using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading <see cref="GalnoRas.Conversion.FileTypes.DiagramFileType.Diagram" /> documents.
    /// </summary>
    [Serializable]
    public sealed partial class DiagramLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets visio format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public DiagramLoadFormat Format { get; set; }

        /// <summary>
        /// Gets or sets visio default font
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Format and DefaultFont together form the identity, and base is not called.
            yield return Format;
            // DefaultFont is compared as a string, so font names differing only in letter case are
            // unequal.
            yield return DefaultFont;
        }
    }
}
