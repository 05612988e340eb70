using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    [System.Serializable]
    internal sealed class NullConvertOptions : ConvertOptions<FileType>
    {
        #region Public Methods

        /// <summary>
        /// Like the e-mail options, equality depends only on Format; this type is internal and
        /// takes the base FileType.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
        }

        #endregion
    }
}
