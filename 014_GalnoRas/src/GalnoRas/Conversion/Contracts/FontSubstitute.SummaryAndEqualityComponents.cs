/*
 * Gives font substitutions value equality: two substitutes are equal when their original font
 * names and their substitute font names both match.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Describes font substituion specification.
    /// </summary>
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
