using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Psd options.
    /// </summary>
    [Serializable]
    public sealed partial class PsdOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets the PSD channel bit count, supported value:
        /// 1, 8, 16 and 32.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? ChannelBitsCount { get; set; }
        /// <summary>
        /// Gets or sets the PSD channel count, supported value:
        /// 1, 2, 3 and 4.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? ChannelsCount { get; set; }
        /// <summary>
        /// Gets or sets the PSD ColorMode, supported value:
        /// Grayscale, Indexed and RGB.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PsdColorMode ColorMode { get; set; }
        /// <summary>
        /// Gets or sets the PSD compression, supported value:
        /// Raw and RLE.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PsdCompression Compression { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // All four PSD settings take part in equality in declaration order. The supported
            // value lists are not enforced here, so an unsupported count still compares like any
            // other number.
            yield return ChannelBitsCount;
            yield return ChannelsCount;
            yield return ColorMode;
            // Compression is the last setting compared. A new setting added to this class has to
            // be yielded here too.
            yield return Compression;
        }
    }
}
