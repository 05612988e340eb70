/*
 * A CategoryLabel node that starts with an empty child list. It can test whether its text value
 * equals one of two fixed strings, and it can clone itself with the same parent and value.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ChildNode2 : CategoryLabel
{
    internal ChildNode2(CategoryLabel parent, object value) : base(parent, value)
    {
        this.children = new List<CategoryLabel>();
    }

    /// <summary>
    /// True only when the value code is Text and the value's string matches exactly. A non-text
    /// value never matches, even if its string form would.
    /// </summary>
    internal bool IsFirstPart()
    {
        if (this.GetValueCode() == CellValueCode.Text && this.GetValue() != null && this.GetValue().ToString() == StringTable.GetString(-301372023))
        {
            return true;
        }
        return false;
    }

    internal bool IsSecondPart()
    {
        if (this.GetValueCode() == CellValueCode.Text && this.GetValue() != null && this.GetValue().ToString() == StringTable.GetString(-301395481))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The copy shares this node's parent and value. The constructor gives it a fresh child list,
    /// and base.CopyTo then copies the remaining state.
    /// </summary>
    internal ChildNode2 CloneNode()
    {
        ChildNode2 copy = new ChildNode2(this.parent, this.GetValue());
        base.CopyTo(copy);
        return copy;
    }
}
