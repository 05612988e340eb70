/*
 * Holds a list of integer identifiers as a component whose Run releases the list, after which it
 * reports itself renderable and matches nothing.
 */
using System.Collections.Generic;

internal sealed class IdentifierSet : ComponentBase3
{
    private List<int> items;

    internal IdentifierSet(TokenKind3 kind, List<int> items) : base(ComponentKind.IdentifierList, kind)
    {
        this.items = items;
    }

    internal IdentifierSet(TokenKind3 kind, byte flags, List<int> items) : base(ComponentKind.IdentifierList, kind, flags)
    {
        this.items = items;
    }

    internal List<int> GetItems()
    {
        return items;
    }

    internal void SetItems(List<int> value)
    {
        items = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool CanRender()
    {
        // True only once the list is null, after Run or SetItems(null).
        return items == null;
    }

    /// <summary>
    /// A second Run throws because the list is already null.
    /// </summary>
    internal override void Run()
    {
        items.Clear();
        items = null;
    }

    internal override bool Matches(ComponentBase3 other, bool strict = true)
    {
        bool result;
        bool differs = !base.Matches(other, strict);
        if (differs) {
            result = false;
        } else {
            bool empty = items == null;
            if (empty) {
                result = false;
            } else {
                IdentifierSet set = other as IdentifierSet;
                // Compares list references, not contents: two sets match only when they share the
                // same List instance, so equal elements in separate lists do not match.
                result = set != null && (object)items == (object)set.items;
            }
        }
        return result;
    }
}
