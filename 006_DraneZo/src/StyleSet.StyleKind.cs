/*
 * Declares two shared StyleKind instances, Primary and Secondary, each built from a lookup string.
 * The StyleSet constructor passes a lookup name and no filter blocks to the base, then inserts
 * pwq.edco at position 0.
 */
using System.Linq;

internal sealed partial class StyleSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class StyleKind : XmlElementRule
    {
        public static StyleKind Primary = new StyleKind(StringTable5.Lookup(-844216136));
        public static StyleKind Secondary = new StyleKind(StringTable5.Lookup(-844219110));
    }

    public StyleSet(params StyleKind[] font) : base(StringTable5.Lookup(-844215981), new FilterBlock[0])
    {
        InsertChild(0, pwq.edco);
    }
}
