/*
 * Supplies family name, size and the bold, italic and underline flags as the components
 * ValueObject equality compares for a Font.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Font settings.
    /// </summary>
    [Serializable]
    public partial class Font : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return FamilyName;
            yield return Size;
            yield return Bold;
            yield return Italic;
            yield return Underline;
        }
    }
}
