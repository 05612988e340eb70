/*
 * Supplies the original and substitute font names as the two values that equality between font
 * substitutions is built from.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    [Serializable]
    public partial class FontSubstitute : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return OriginalFontName;
            yield return SubstituteFontName;
        }
    }
}
