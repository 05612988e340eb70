/*
 * Serializable value object pairing an original font name with a substitute name; two instances
 * are equal when both names match.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts;

[System.Serializable]
public class FontSubstitute : ValueObject
{
    public string OriginalFontName { get; init; } = null!;

    public string SubstituteFontName { get; init; } = null!;

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.OriginalFontName;

        yield return this.SubstituteFontName;
    }
}
