/*
 * Holds open and close string pairs read from a CSS Quotes value in a read-only collection.
 * Equality compares the pairs in order, so the same pairs in another order are not equal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

internal struct NameValueList : IEquatable<NameValueList>
{
    private ReadOnlyCollection<ngi> items;

    public NameValueList(CssStyleDeclaration declaration)
    {
        List<ngi> pairs = new List<ngi>();
        CssValueList values = declaration.GetValueByKey(ValueKind2.Quotes) as CssValueList;
        // A missing value, or one that is not a CssValueList, gives an empty collection rather
        // than null.
        if (values != null)
        {
            // Values are read two at a time: the first of each pair is the opening string and the
            // next is the closing one. For example, four values give two pairs.
            IEnumerator<CssValue3> enumerator = values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string open = ((CssPrimitiveValue)enumerator.Current).GetStringValue();
                enumerator.MoveNext();
                string close = ((CssPrimitiveValue)enumerator.Current).GetStringValue();
                pairs.Add(new ngi(open, close));
            }
        }
        items = new ReadOnlyCollection<ngi>(pairs.ToArray());
    }

    internal ReadOnlyCollection<ngi> GetItems()
    {
        return items;
    }

    internal void SetItems(ReadOnlyCollection<ngi> value)
    {
        items = value;
    }

    public override int GetHashCode()
    {
        return HashCombiner2.GetSequenceHash(items);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj is NameValueList)
        {
            return Equals((NameValueList)obj);
        }

        return false;
    }

    public bool Equals(NameValueList other)
    {
        return items.SequenceEqual(other.items);
    }
}
