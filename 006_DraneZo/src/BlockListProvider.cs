/*
 * Supplies a named provider whose items are built from a RatioCalculator over the context, each
 * paired with the predefined default value the constructor sets.
 */
using System.Collections.Generic;

internal sealed class BlockListProvider : NamedProvider, IBlockSource, IValidationRule
{
  public BlockListProvider() : base(StringTable5.Lookup(-844763151), StringTable5.Lookup(-844763257))
  {
    SetPredefinedDefaultValue(StringTable5.Lookup(-844763234));
  }

  internal override IList<ElementBinding> GetItems(Context4 context)
  {
    List<ElementBinding> childrenStates = new List<ElementBinding>();
    RatioCalculator xslFoSpans = new RatioCalculator(context, 7d);
    // Iterate(false) on a calculator created with 7 yields the states; each one gets its own
    // binding, and none gives an empty list.
    foreach (ObjectKindWrapper fragState in xslFoSpans.Iterate(false))
    {
      childrenStates.Add(new ElementBinding(this, GetPredefinedDefaultValue(), fragState));
    }
    return childrenStates;
  }
}
