/*
 * Builds a node of a name tree and links it into its document's tree, then sorts and validates its
 * children. The constructor fetches an entry list from the document's root dictionary, creating
 * and storing it if absent, and appends this node to it. It then seeds its own dictionary with
 * empty entry lists. The flag selects which pair of keys it seeds. GetSortedChildren resolves each
 * source to a program and orders the programs by name. ValidateChild accepts only string keys
 * paired with dictionary values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class FieldCollection : ChildListBase
{
    private sealed partial class FieldNameComparer : IComparer<FontProgram>
    {
        static FieldNameComparer()
        {
            // A culture-invariant comparer with case sensitivity kept, because ignoreCase is
            // false.
            InvariantComparer = StringComparer.Create(CultureInfo.InvariantCulture, false);
        }

        public int Compare(FontProgram first, FontProgram second)
        {
            return InvariantComparer.Compare(first.GetName(), second.GetName());
        }
    }

    private FieldCollection(FieldParent document, bool canCreateApInArray)
        : base((FormContext)document)
    {
        // The flag requires a document because the lists it adds below are created for that
        // document.
        if (canCreateApInArray && document == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-320269714), StringTable.GetString(-320269709));
        }
        if (document != null)
        {
            PdfDictionary namesDictionary = document.GetRootDictionary();
            EntryList entries = null;
            // This is a get-or-create step: an existing list under this key is reused, otherwise a
            // new one is stored under the same key before this node is appended.
            if (namesDictionary.ContainsKey(StringTable.GetString(-319946182)))
            {
                entries = namesDictionary.GetValue(StringTable.GetString(-319946182)).AsEntryList();
            }
            if (entries == null)
            {
                entries = CurveFactory.CreateEntryList((FormContext)document);
                namesDictionary.Add(StringTable.GetString(-319946182), (IPdfValue)entries);
            }
            entries.Add((IPdfValue)this);
        }
        if (canCreateApInArray)
        {
            // This key is the same string TypeName returns.
            GetDictionary().Add(StringTable.GetString(-319932883), (IPdfValue)CurveFactory.CreateEntryList((FormContext)document));
            GetDictionary().Add(StringTable.GetString(-320272165), (IPdfValue)CurveFactory.CreateEntryList((FormContext)document));
        }
        else if (document != null)
        {
            GetDictionary().Add(StringTable.GetString(-320272165), (IPdfValue)CurveFactory.CreateEntryList((FormContext)document));
            // In this branch the second list goes under the same key that the root dictionary uses
            // for its node list.
            GetDictionary().Add(StringTable.GetString(-319946182), (IPdfValue)CurveFactory.CreateEntryList((FormContext)document));
        }
    }

    protected override FieldParent Create(FieldParent document, bool canCreateApInArray)
    {
        return new FieldCollection(document, canCreateApInArray);
    }

    protected override string TypeName()
    {
        return StringTable.GetString(-319932883);
    }

    protected override IPdfValue[] GetSortedChildren()
    {
        // The programs are resolved from the sources in their current order, and the sort below
        // then reorders only the new array.
        FieldSource[] sources = GetSources();
        FontProgram[] programs = new FontProgram[GetSources().Length];
        for (int i = 0; i < sources.Length; i++)
        {
            programs[i] = sources[i].GetObject().Resolve();
        }
        IComparer<FontProgram> comparer = new FieldNameComparer();
        System.Array.Sort(programs, comparer);
        // Array covariance lets the FontProgram array be returned as IPdfValue[] without copying.
        IPdfValue[] children = programs;
        return children;
    }

    protected override void ValidateChild(IPdfValue key, IPdfValue onValue)
    {
        // Both failures throw with the same message, so a caller cannot tell from it whether the
        // key or the value was rejected.
        if (!key.IsString())
        {
            throw new ArgumentException(StringTable.GetString(-320269791));
        }
        if (!onValue.IsDictionary())
        {
            throw new ArgumentException(StringTable.GetString(-320269791));
        }
    }

    protected override FieldParent Create(Host document)
    {
        return CurveFactory.CreateParent(document);
    }
}
