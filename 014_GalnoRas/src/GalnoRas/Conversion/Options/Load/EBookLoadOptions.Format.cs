using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading e-book documents.
    /// </summary>
    [Serializable]
    public partial class EBookLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets e-book format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public EBookLoadFormat Format { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format is yielded. This class is not sealed, so a subclass that adds settings
            // has to override this method again to include them.
            yield return Format;
        }
    }
}
