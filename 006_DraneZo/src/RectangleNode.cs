internal sealed partial class RectangleNode : BlockElement2, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    /// <summary>
    /// Passes first and second to the two-argument constructor, then adds one child block. That
    /// block holds a block for third, plus an array of three blocks for fourth, fifth and sixth,
    /// with each value wrapped in IntCondition.
    /// </summary>
    public RectangleNode(int first, int second, int third, int fourth, int
     fifth, int sixth) : this(first, second)
    {
        AddChildren(new IDescribable[]
        {new BlockElement2(StringTable5.Lookup(-844213185), new BlockElement2(StringTable5.Lookup(
        -844213033), new IntCondition(third), new IXmlNamed[0]), new IXmlNamed[]{new BlockElement2(
        StringTable5.Lookup(-844213023), new IntCondition(fourth), new IXmlNamed[0]), new BlockElement2(StringTable5.Lookup(
        -844212998), new IntCondition(fifth), new IXmlNamed[0]), new BlockElement2(StringTable5.Lookup(-844213100),
        new IntCondition(sixth), new IXmlNamed[0])})});
    }
}
