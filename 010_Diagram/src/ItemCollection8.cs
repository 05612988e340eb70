/*
 * Keeps an ordered list of shape style sets tied to a parent context through a nested binding,
 * which the constructor creates. Add passes that binding to each item's style source before
 * storing the item and returns its position. FindById scans in order for a matching style index.
 */
using System.Diagnostics;
using Aspose.Diagram;

internal sealed class ItemCollection8 : Collection<ShapeStyleSet>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ParentContext binding;

    internal ItemCollection8(ParentContext parent)
    {
        binding = new CollectionBinding(this, parent);
    }

    internal ParentContext GetBinding()
    {
        return binding;
    }

    internal string GetLabel()
    {
        return StringTable.GetString2(-231282369);
    }

    public int Add(ShapeStyleSet item)
    {
        // Runs before the insert, so if this call throws, the item is not added.
        item.GetStyleSource().wok(GetBinding());

        this.InnerList.Add(item);
        var index = this.InnerList.Count - 1;

        return index;
    }

    public void Remove(ShapeStyleSet item)
    {
        // Remove the item from the collection
        this.InnerList.Remove(item);
    }

    public ShapeStyleSet FindById(int id)
    {
        foreach (ShapeStyleSet item in InnerList)
        {
            // The first match in insertion order wins; null is returned when nothing matches.
            if (item.GetStyleIndex() == id)
            {
                return item;
            }
        }

        return null;
    }

    internal sealed class CollectionBinding : ParentContext
    {
        private ItemCollection8 owner;

        /// <summary>
        /// The binding's label comes from the owning collection's GetLabel.
        /// </summary>
        internal CollectionBinding(ItemCollection8 owner, ParentContext parent) : base(owner.GetLabel(), parent)
        {
            this.owner = owner;
        }

        internal CollectionBinding(ItemCollection8 owner) : this(owner, null)
        {
        }
    }
}
