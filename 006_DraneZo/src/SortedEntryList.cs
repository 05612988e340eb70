/*
 * Child-list nodes that add themselves to their parent's entries array, creating that array when
 * it is missing. A parent node gets two empty arrays, and a child with a parent gets two arrays
 * under different keys. GetSortedChildren orders the children by the numeric value each one
 * reports, using EntryComparer. ValidateRelation accepts only one ordering of a pair.
 */
using System;
using System.Collections.Generic;

internal sealed class SortedEntryList : ChildListBase
{
    private SortedEntryList(FieldParent parent, bool isParent) : base((FormContext)parent)
    {
        // A parent node needs a parent to build its arrays against.
        if (isParent && parent == null)
            throw new ArgumentNullException(StringTable.xlq(-320269436), StringTable.xlq(-320269709));
        if (parent != null)
        {
            PdfDictionary dictionary = (PdfDictionary)(object)parent.ResolvedValue();
            EntryList entries = null;
            if (dictionary.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319946182)))
            {
                entries = dictionary.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319946182)).GetArray();
            }
            if (entries == null)
            {
                entries = CurveFactory.dvxs((FormContext)parent);
                dictionary.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319946182), (IPdfValue)entries);
            }
            // Registration happens before this node's own arrays exist, so the parent lists it
            // immediately.
            entries.__nc1d6208d51180600bbebe22f((IPdfValue)this);
        }
        if (isParent)
        {
            // The first key matches GetKeyName, so parent nodes keep their children's array under
            // the key name.
            dhzu().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320269431), (IPdfValue)CurveFactory.dvxs((FormContext)parent));
            dhzu().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320272165), (IPdfValue)CurveFactory.dvxs((FormContext)parent));
            return;
        }
        if (parent != null)
        {
            dhzu().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320272165), (IPdfValue)CurveFactory.dvxs((FormContext)parent));
            dhzu().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319946182), (IPdfValue)CurveFactory.dvxs((FormContext)parent));
        }
    }

    protected override FieldParent __n3cb4b67bdde7f958bb08c95f(Host host)
    {
        return CurveFactory.dvyc(host);
    }

    protected override FieldParent __n3cb4b67bdde7f958bb08c95f(FieldParent parent, bool isParent)
    {
        return new SortedEntryList(parent, isParent);
    }

    protected override string GetKeyName()
    {
        return StringTable.xlq(-320269431);
    }

    protected override IPdfValue[] GetSortedChildren()
    {
        FieldSource[] sources = __n41a8bc4f150b3247d203a66a();
        IContentValue[] values = new IContentValue[__n41a8bc4f150b3247d203a66a().Length];
        for (int i = 0; i < sources.Length; i++)
        {
            values[i] = sources[i].feyy().GetBaseValue();
        }
        IComparer<IContentValue> comparer = new SortedEntryList.EntryComparer();
        // Array.Sort is not stable, so children with equal values can come back in any order.
        Array.Sort<IContentValue>(values, comparer);
        IPdfValue[] result = values;
        return result;
    }

    protected override void ValidateRelation(IPdfValue first, IPdfValue second)
    {
        // Only a pair whose first value passes __n1731… and whose second passes __n9329… is
        // accepted; every other pair throws.
        if (first.__n1731c8f4b99ad66915b28018() && second.__n93292ebbfe9a4378fbd20121())
            return;
        throw new ArgumentException(StringTable.xlq(-320269410));
    }

    private sealed class EntryComparer : IComparer<IContentValue>
    {
        public int Compare(IContentValue x, IContentValue y)
        {
            double left = x.__n8ad9a31f7667473f2653b84b();
            double right = y.__n8ad9a31f7667473f2653b84b();
            // Sorting is ascending, so a child reporting 1.5 comes before one reporting 2.0.
            if (left < right)
                return -1;
            if (left == right)
                return 0;
            return 1;
        }
    }
}
