/*
 * TiffOptions has one ValueObject component, its Compression setting, so that setting alone makes
 * up the yielded sequence.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class TiffOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Compression;
        }

        #endregion
    }
}
