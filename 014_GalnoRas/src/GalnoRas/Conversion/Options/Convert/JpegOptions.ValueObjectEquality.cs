/*
 * Gives JpegOptions its ValueObject component list: quality, color mode and compression, yielded
 * lazily in that order.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class JpegOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Quality;
            yield return ColorMode;
            yield return Compression;
        }

        #endregion
    }
}
