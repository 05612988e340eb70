/*
 * Typed accessors over the slot storage inherited from Declarator: slot 1 holds a PrimaryItem list
 * and slot 2 a SecondaryItem list, and each getter casts whatever is stored there.
 */
using System.Collections.Generic;

internal abstract class AstNode : Declarator, IStyleNode
{
    public List<PrimaryItem> TabStops()
    {
        return (List<PrimaryItem>)this.GetValue(1);
    }

    public void TabStops(List<PrimaryItem> a)
    {
        this.SetValue(1, a);
    }

    public List<SecondaryItem> Borders()
    {
        return (List<SecondaryItem>)this.GetValue(2);
    }

    public void Borders(List<SecondaryItem> a)
    {
        this.SetValue(2, a);
    }
}
