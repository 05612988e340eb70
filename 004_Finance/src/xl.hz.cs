/*
 * A sealed collection of EntryInfo2 items that adds nothing to the default Collection behaviour.
 */
using System.Collections.ObjectModel;

internal sealed class EntryCollection : Collection<EntryInfo2>
{
    public EntryCollection()
    {
    }
}
