using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading archives.
    /// </summary>
    [Serializable]
    public sealed partial class CompressionLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets or sets depth.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Depth { get; set; }

        /// <summary>
        /// Gets or sets convertOwner.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ConvertOwner { get; set; }

        /// <summary>
        /// Gets or sets convertOwned.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ConvertOwned { get; set; }
        /// <summary>
        /// Gets or sets password.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public string Password { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The order here differs from the declaration order, but every property is still
            // listed. Base is not called, so only these four values decide equality.
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            // The password takes part in equality, so two archives loaded with different passwords
            // have different options.
            yield return Password;
        }
    }
}
