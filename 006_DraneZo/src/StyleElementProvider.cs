/*
 * Finds elements for two bindings in a parsed page. GetItems first takes every element of one tag
 * that has at least one child of a second tag, and binds it unless its parent has the tag used in
 * the second pass. Then, only when more than one element of that third tag exists, it binds each
 * one that carries neither of two attributes. The constructor sets the provider's names, an init
 * value and three aliases from the string table; the aliases are the three tag names GetItems
 * matches.
 */
using System.Linq;
using System.Collections.Generic;

internal sealed class StyleElementProvider : NamedProvider, IItemProvider
{
    #region Constructors
    public StyleElementProvider() : base (StringTable5.Lookup(-845020779), StringTable5.Lookup(-845020773))
    {
        Init(StringTable5.Lookup(-845020756));
        SetAliases(new string[] { StringTable5.Lookup(-844710168),  StringTable5.Lookup(-845019937),  StringTable5.Lookup(-844883722) });
    }
    #endregion

    internal override IList<ElementBinding> GetItems(Context4 oListToGetElementsFrom)
    {
        List<ElementBinding> ret = new List<ElementBinding>();
        {
            CellList elementsChildrenList = oListToGetElementsFrom.GetElements(StringTable5.Lookup(-845019937));
            foreach (var el in elementsChildrenList.Where(_ => _.GetChildren(StringTable5.Lookup(-844883722)).Any()).Select(_ => (HtmlElement)_))
            {
                if (el.ParentElement == null)
                {
                    ret.Add(new ElementBinding(this, StringTable5.Lookup(-845020773), new ObjectKindWrapper(el)));
                    continue;
                }
                if (el.ParentElement.TagName.ToLower() != StringTable5.Lookup(-844710168))
                {
                    ret.Add(new ElementBinding(this, StringTable5.Lookup(-845020773), new ObjectKindWrapper(el)));
                }

            }
        }


        {

            CellList elementsStyleList = oListToGetElementsFrom.GetElements(StringTable5.Lookup(-844710168));
            // Because the test is more than one, a single such element yields no bindings.
            if (elementsStyleList.Count() > 1)
            {
                IEnumerable<HtmlElement> expectedElementsList = elementsStyleList.Where(_ => !_.HasAttribute(StringTable5.Lookup(-844762730)) && !_.HasAttribute(StringTable5.Lookup(-844762745))).Select(_ => _ as HtmlElement);
                if (expectedElementsList.Any())
                {
                    foreach (var xelem in expectedElementsList)
                    {
                        ret.Add(new ElementBinding(this, StringTable5.Lookup(-845020583), new ObjectKindWrapper(xelem)));
                    }
                }

            }
        }
        return ret;
    }

}
