/*
 * Builds font equality from the family name, the size and the bold, italic and underline flags, so
 * a difference in a single style flag makes fonts unequal.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public partial class Font : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return FamilyName;
            yield return Size;
            yield return Bold;
            yield return Italic;
            yield return Underline;
        }
    }
}
