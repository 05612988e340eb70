/*
 * Keeps three lists of NamedProvider items under a display name and exposes them as IDisplayNames.
 * The getters hand out freshly converted copies, so changes to a returned list do not touch the
 * stored ones. The setters replace a whole list, and GetAllItems joins all three lists for the
 * base NamedObject.
 */
using System.Collections.Generic;
using System.Linq;

[PriorityAttribute(PriorityLevel.Normal)]
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class NamedItemSet : NamedObject
{
    internal NamedItemSet(string name, string value) : base(name)
    {
        // name goes to the base type, while GetName returns value, the second argument.
        SetName(value);
        primaryItems = new List<NamedProvider>();
        secondaryItems = new List<NamedProvider>();
        tertiaryItems = new List<NamedProvider>();
    }

    private List<NamedProvider> primaryItems;
    private List<NamedProvider> secondaryItems;
    private List<NamedProvider> tertiaryItems;

    private string name;
    public string GetName()
    {
        return this.name;
    }
    
    private void SetName(string value)
    {
        this.name = value;
    }
    public IList<IDisplayNames> GetPrimaryItems()
    {
        return primaryItems.ConvertAll((NamedProvider item) => (IDisplayNames)item);
    }

    internal void SetPrimaryItems(IList<IDisplayNames> value)
    {
        if (value != null)
        {
            // The list is copied, and each element is cast to NamedProvider when ToList enumerates
            // it, so an element of another type throws InvalidCastException. A null argument
            // resets the list to empty.
            this.primaryItems = value.Select(x => (NamedProvider)x).ToList();
        }
        else
        {
            this.primaryItems = new List<NamedProvider>();
        }
    }
    public IList<IDisplayNames> GetSecondaryItems()
    {
        return secondaryItems.ConvertAll((NamedProvider item) => (IDisplayNames)item);
    }

    internal void SetSecondaryItems(IList<IDisplayNames> value)
    {
        if (value != null)
        {
            this.secondaryItems = value.Select(x => (NamedProvider)x).ToList();
        }
        else
        {
            this.secondaryItems = new List<NamedProvider>();
        }
    }
    public IList<IDisplayNames> GetTertiaryItems()
    {
        return tertiaryItems.ConvertAll((NamedProvider item) => (IDisplayNames)item);
    }

    internal void SetTertiaryItems(IList<IDisplayNames> value)
    {
        if (value != null)
        {
            this.tertiaryItems = value.Select(x => (NamedProvider)x).ToList();
        }
        else
        {
            this.tertiaryItems = new List<NamedProvider>();
        }
    }



    internal override IList<NamedObject> GetAllItems()
    {
        // The result lists primary items first, then secondary, then tertiary, as an array.
        return System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(this.primaryItems, this.secondaryItems), this.tertiaryItems).Cast<NamedObject>().ToArray();
    }
}
