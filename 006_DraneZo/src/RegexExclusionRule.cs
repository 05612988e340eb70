/*
 * Reports elements that fail a regex test. GetItems reads cells under the name the constructor
 * also registers as the alias, and keeps those carrying a certain attribute. It adds one
 * ElementBinding with this rule's descriptor for each element whose attribute value the pattern
 * does not match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

internal sealed class RegexExclusionRule : NamedProvider, IItemProvider
{
    public RegexExclusionRule()
        : base(StringTable5.Lookup(-844762275), StringTable5.Lookup(-844762269))
    {
        AddKey(StringTable5.Lookup(-844762256));
        SetAliases(new string[] { StringTable5.Lookup(-844711672) });
    }

    #region Overrides of NamedProvider

    internal override IList<ElementBinding> GetItems(Context4 a)
    {
        var list = new List<ElementBinding>();
        CellList annots = a.GetCells(StringTable5.Lookup(-844711672));
        foreach (HtmlElement an in annots.Where(cf => cf.GetAttribute(StringTable5.Lookup(-844762292)) != null).Select(cf => cf as HtmlElement))
        {
            var reftxt = an.GetAttribute(StringTable5.Lookup(-844762292));
            // Matching ignores case, and a match excludes the element, so no cells or all-matching
            // values give an empty list.
            Regex regex = new Regex(StringTable5.Lookup(-844762357), RegexOptions.IgnoreCase | RegexOptions.Compiled);
            if (!regex.IsMatch(reftxt))
            {
                list.Add(new ElementBinding(this, GetDescriptor(), new ObjectKindWrapper(an)));
            }
        }
        return list;
    }

    #endregion
}
