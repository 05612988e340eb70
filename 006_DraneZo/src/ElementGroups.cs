/// <summary>
/// Pairs two GeometryBase arrays given to the constructor; the getters return the stored arrays
/// themselves, not copies, so edits through either one are shared.
/// </summary>
internal sealed class ElementGroups
{
    internal GeometryBase[] SecondSet;
    internal GeometryBase[] FirstSet;

    public ElementGroups(GeometryBase[] first, GeometryBase[] second)
    {
        FirstSet = first;
        SecondSet = second;
    }

    internal GeometryBase[] GetFirst()
    {
        return FirstSet;
    }

    internal GeometryBase[] GetSecond()
    {
        return SecondSet;
    }
}
