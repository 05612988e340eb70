/*
 * Gives the folder name and item count as the values that equality between these folder records is
 * built from.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class OlmFolderInfo : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Name;
            yield return ItemsCount;
        }
    }
}
