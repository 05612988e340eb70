/*
 * Binds one selector entry to a declaration collection. The constructor rejects null for either
 * argument and wraps the entry in a one-element SelectorList.
 */
using System;
using GalnoRas.Editor;

internal sealed partial class BoundValueSet : RuleDefinitionBase, IComponent, IKeywordValue, System.IEquatable<BoundValueSet>
{
    private SelectorList selectors;
    private DeclarationCollection declarations;

    public BoundValueSet(EntryRecord entry, DeclarationCollection declarations)
    {
        if (entry == null) { throw new System.ArgumentNullException(StringTable.Lookup(2080291951)); }
        if (declarations == null) { throw new System.ArgumentNullException(StringTable.Lookup(2080291962)); }
        selectors = new SelectorList(new EntryRecord[] { entry });
        this.declarations = declarations;
    }

    public bool Equals(BoundValueSet other) { return AreEqual(this, other); }
    public override bool Equals(object obj)
    {
        if (obj == null) { return false; }
        // The same instance returns true at once. Any other BoundValueSet falls through to the
        // typed Equals and then AreEqual.
        if (object.ReferenceEquals(this, obj)) { return true; }

        return (obj is BoundValueSet) && Equals((BoundValueSet)obj);
    }
}
