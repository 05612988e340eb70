/*
 * Splits the tokens of an argument expression into two named groups. A registry fetched from the
 * context under kind 287 decides where tokens of kind 0x23 go, and the other accepted kinds have
 * fixed places. GetGroupNames returns the same two keys, in the same order, that PartitionItems
 * uses for its dictionary.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemClassifier : ArgumentListBase
{

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844951727);
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return (ValueKind3) 284;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        return true;
    }


    protected override Dictionary<string, IList<Token4>> PartitionItems(ParseContext context, Token4 expression)
    {
        // The object registered under kind 287 must be a ColorKeywordBase, or this cast throws
        // InvalidCastException.
        Registry2<CssValue> registry = ((ColorKeywordBase) context.eafu((ValueKind3) 287)).GetMap();
        List<Token4> list = new List<Token4>();
        List<Token4> list3 = new List<Token4>();
        foreach (Token4 item in ExpressionParser3.expr(expression))
        {
            switch (item.__n8122039cc8f56f8135d1af73())
            {
                // Kinds 12 and 0x33 go into both groups, so the same token object appears in each
                // list.
                case 12:
                case 0x33:
                    list.Add(item);
                    list3.Add(item);
                    break;

                case 0x23:
                    {
                        // The key is lowercased with invariant culture before the guzg check, so
                        // matching ignores case. A token for which guzg returns true goes to list,
                        // and any other goes to list3.
                        string key = item.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
                        if (registry.guzg(key))
                        {
                            list.Add(item);
                        }
                        else
                        {
                            list3.Add(item);
                        }
                        break;
                    }

                case 0x24:
                    list.Add(item);
                    break;

                // Any other token kind stops the whole partition with the exception built by
                // ErrorFactory.dwyj.
                default:
                    throw ErrorFactory.dwyj(item.__n8122039cc8f56f8135d1af73());
            }
        }
        // The first key maps to list3 and the second to list, and GetGroupNames repeats that key
        // order.
        return new Dictionary<string, IList<Token4>>
        {
            { StringTable5.Lookup(-844951912), (IList<Token4>) list3 },
            { StringTable5.Lookup(-844951699), (IList<Token4>) list }
        };
    }

    public override List<string> GetGroupNames()
    {
        return new List<string> { StringTable5.Lookup(-844951912), StringTable5.Lookup(-844951699) };
    }
}
