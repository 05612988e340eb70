/*
 * Holds five collections of aei items: angle, side, corner and extra lists, plus a string-keyed
 * dictionary, each with its own getter and setter. The constructor creates none of them, so each
 * stays null until its setter is called. Getters return the stored instance itself.
 */
using System.Collections.Generic;

internal sealed class StyleSelectorGroups
{
    public StyleSelectorGroups()
    {
    }
    private List<aei> angleItems;

    private List<aei> sideItems;

    private Dictionary<string, aei> namedItems;

    private List<aei> cornerItems;

    private List<aei> extraItems;

    internal List<aei> GetAngleItems()
    {
        return angleItems;
    }

    internal void SetAngleItems(List<aei> value)
    {
        angleItems = value;
    }

    internal List<aei> GetSideItems()
    {
        return sideItems;
    }

    internal void SetSideItems(List<aei> value)
    {
        sideItems = value;
    }

    internal Dictionary<string, aei> GetNamedItems()
    {
        return namedItems;
    }

    internal void SetNamedItems(Dictionary<string, aei> value)
    {
        namedItems = value;
    }

    internal List<aei> GetCornerItems()
    {
        return cornerItems;
    }

    internal void SetCornerItems(List<aei> value)
    {
        cornerItems = value;
    }

    internal List<aei> GetExtraItems()
    {
        return extraItems;
    }

    internal void SetExtraItems(List<aei> value)
    {
        extraItems = value;
    }
}
