/*
 * Exposes the values stored in the inherited _hashTable as a lazily enumerated sequence of
 * Descriptor objects.
 */
using System.Collections;
using System.Collections.Generic;

using System.Security.Cryptography;

using DraneZo.Text;

using Aspose.JavaScript.Aspose.JavaScript7199891;


#region DescriptorCollection implementation
internal sealed partial class DescriptorCollection : DescriptorMapBase, IEnumerable<KeyValuePair<string, Descriptor>>, IEnumerable
{
    internal IEnumerable<Descriptor> GetDescriptors()
    {
        foreach (DictionaryEntry entry in _hashTable)
        {
            // The as cast gives null for any entry whose value is not a Descriptor, so callers can
            // receive null items.
            yield return entry.Value as Descriptor;
        }
    }
}
#endregion
