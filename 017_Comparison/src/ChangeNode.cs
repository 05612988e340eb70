/*
 * Abstract, comparable change node that keeps an id, a containing box, a change type and a set of
 * style changes. Subclasses must implement setters for the last three, Attach for comparable
 * lists, and Assign overloads for comparable lists, text, string lists, an integer and a
 * comparison style.
 */
using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Comparison.Options;
using GalnoRas.Comparison.Result;
internal abstract class ChangeNode : IComparable
{
    private int id;
    private RectangleF containingBox;
    private ChangeType changeType;
    private StyleChangeInfo[] styleChanges;
    public abstract void set_ChangeType(ChangeType p0);
    public abstract void set_ContainingBox(RectangleF p0);
    public abstract void set_StyleChanges(StyleChangeInfo[] p0);
    internal abstract void Assign(List<IComparable> items);
    internal abstract void Attach(List<IComparable> items);
    internal abstract void Assign(string text);
    internal abstract void Assign(List<string> texts);
    internal abstract void Assign(int value);
    internal abstract void Assign(ComparisonStyleBase style);
    protected ChangeNode()
    {
    }
}
