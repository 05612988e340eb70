/*
 * Supplies PsdOptions' ValueObject components: bits per channel, channel count, color mode and
 * compression, in that order.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class PsdOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            // The two channel settings are yielded separately, so each is its own component.
            yield return ChannelBitsCount;
            yield return ChannelsCount;
            yield return ColorMode;
            yield return Compression;
        }

        #endregion
    }
}
