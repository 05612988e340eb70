/*
 * Holds three shared, sealed XML element rules for the node; only the Extended rule gains a filter
 * group with one nested element item.
 */
using DraneZo.Operators;

internal sealed class ColorSchemeNode : ChainBase, IColorScheme, ConfigItemBase, IDescribable
{
  public sealed class NodeRule : XmlElementRule
  {
    private NodeRule(string name, bool extended = false)
      : base(name, new FilterRule[0])
    {
      // Only Extended passes true; Standard and Alternate keep their empty rule array.
      if (extended)
        this.AddRules(new FilterRule[1]
        {
          (FilterRule) new NodeGroup(StringTable5.Lookup(-844219046), new XmlElementItem(StringTable5.Lookup(-844217699)))
        });
      this.Seal();
    }

    public static readonly NodeRule Standard = new NodeRule(StringTable5.Lookup(-844219110));
    public static readonly NodeRule Alternate = new NodeRule(StringTable5.Lookup(-844219093));
    public static readonly NodeRule Extended = new NodeRule(StringTable5.Lookup(-844219080), true);
  }
}
