using System;
using System.Collections.ObjectModel;
using Aspose;

internal sealed partial class DeclarationCollection : KeyedCollection<string, IKeywordValue2>, IEquatable<DeclarationCollection>, IKeywordValue, ICloneable
{
    protected override void InsertItem(int index, IKeywordValue2 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080193053));
        }
        base.InsertItem(index, item);
    }

    internal DeclarationCollection()
    {
    }

    internal DeclarationCollection(IKeywordValue2 declaration)
    {
        if (declaration == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080193532));
        }
        base.Add(declaration);
    }

    internal DeclarationCollection(DeclarationCollection other)
    {
        if (other == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080193035));
        }
        foreach (IKeywordValue2 item in other)
        {
            base.Add(item);
        }
    }

    public bool Equals(DeclarationCollection other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (other == null)
        {
            return false;
        }
        if (base.Count != other.Count)
        {
            return false;
        }
        foreach (IKeywordValue2 item in (KeyedCollection<string, IKeywordValue2>)this)
        {
            if (!((Collection<IKeywordValue2>)other).Contains(item))
            {
                return false;
            }
        }
        return true;
    }

    protected override void SetItem(int index, IKeywordValue2 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080193064));
        }
        base.SetItem(index, item);
    }

    protected override string GetKeyForItem(IKeywordValue2 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080193046));
        }
        return item.__n3349d510ca4b4f584fdbb76c();
    }
}
