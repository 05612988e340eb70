/*
 * Table built on ObjectTableBase; every constructor fills the base's eeqw list of Reference
 * entries and its eeqx map from int to Reference.
 */
using System.Collections.Generic;

internal sealed class ObjectTable : ObjectTableBase
{
    public ObjectTable(ObjectSource source, int id)
        : base(source, id)
    {
        InitializeCollections();
    }

    public ObjectTable(ObjectSource source, string name)
        : base(source, name)
    {
        InitializeCollections();
    }

    public ObjectTable(ObjectSource source, string name, int capacity)
        : base(source, name, capacity)
    {
        // A capacity of zero takes the same default-sized collections as the other constructors.
        // Any other value presizes both, e.g. 16 gives room for 16 entries in each before they
        // grow. A negative value makes the List constructor throw ArgumentOutOfRangeException.
        if (capacity == 0)
        {
            InitializeCollections();
            return;
        }

        eeqw  = new List<Reference>(capacity);
        eeqx = new Dictionary<int, Reference>(capacity);
    }

    private void InitializeCollections()
    {
        eeqw = new List<Reference>();
        eeqx = new Dictionary<int, Reference>();
    }
}
