//Defines a custom internal collection of text options.
internal sealed class ShapeCollection5 : Aspose.Diagram.Collection<TextOptions>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    //Holds the owner context of the collection.
    private ParentContext owner;

    //Internal constructor.
    //
    //  The parent context.
    internal ShapeCollection5(ParentContext parent)
    {
        // The owner context takes its prefix from this collection and is created once, so every
        // item shares the same owner.
        owner = new ShapeCollection5.CollectionOwner(this, parent);
    }

    //Returns the owner context.
    //
    //  The owner context.
    internal ParentContext Owner()
    {
        return owner;
    }

    //Returns the prefix of the collection.
    //
    //  The prefix.
    internal string Prefix()
    {
        return StringTable.GetString2(-231413905);
    }

    //Adds a new element to the collection.
    //
    //  A new element to add.
    //  The index of the element added.
    public int AddItem(TextOptions item)
    {
        // The item is linked to this collection's owner before it is added, and the index returned
        // is the last position in the list.
        item.GetParent().wok(Owner());

        InnerList.Add(item);
        int index = InnerList.Count - 1;

        return index;
    }

    //Removes a element from the list.
    //
    //  The element to remove.
    public void RemoveItem(TextOptions item)
    {
        InnerList.Remove(item);
    }

    //Searches for an element by identifier, and returns the result.
    //
    //  The element identifier.
    //  The element with the given identifier if found, else null.
    public TextOptions FindById(int id)
    {
        // Items are matched by their Angle value, and the first match wins.
        foreach (TextOptions item in InnerList)
        {
            if (item.Angle() == id)
            {
                return item;
            }
        }

        return null;
    }

    //Defines the owner context of the collection.
    internal sealed class CollectionOwner : ParentContext
    {
        private ShapeCollection5 collection;

        //Internal constructor.
        //
        //  The parent collection.
        //  The parent context.
        internal CollectionOwner(ShapeCollection5 collection, ParentContext parent) : base(collection.Prefix(), parent)
        {
            this.collection = collection;
        }

        //Internal constructor.
        //
        //  The parent collection.
        internal CollectionOwner(ShapeCollection5 collection) : this(collection, null)
        {
        }
    }
}
