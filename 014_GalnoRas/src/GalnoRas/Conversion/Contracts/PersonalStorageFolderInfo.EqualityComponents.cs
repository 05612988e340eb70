/*
 * Builds folder equality from the name, the item count, the item list and the subfolder list, so
 * nested contents are compared as well as the counts.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class PersonalStorageFolderInfo : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Name;
            yield return ItemsCount;
            yield return Items;
            yield return SubFolders;
        }
    }
}
