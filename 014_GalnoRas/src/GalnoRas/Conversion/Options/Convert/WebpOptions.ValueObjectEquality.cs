/*
 * Supplies WebpOptions' ValueObject components: the lossless flag and then the quality value.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class WebpOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Lossless;
            // Quality is yielded whether or not Lossless is set.
            yield return Quality;
        }

        #endregion
    }
}
