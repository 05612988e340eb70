/*
 * Gives RtfOptions a single ValueObject component, the flag ExportImagesForOldReaders.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class RtfOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return ExportImagesForOldReaders;
        }

        #endregion
    }
}
