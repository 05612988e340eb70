/*
 * CompositeNode passes a visitor on to its child visitors in insertion order, and KeyedBinding
 * picks a Binding2 out of a dictionary, using the decimal text of its index as the key.
 */
using System.Collections.Generic;

internal sealed class CompositeNode : IStyleVisitor
{
    public void AddChild(IStyleVisitor child)
    {
        children.Add(child);
    }

    public void RemoveChild(IStyleVisitor child)
    {
        children.Remove(child);
    }

    private int GetChildCount()
    {
        return children.Count;
    }

    public bool HasChildren()
    {
        return GetChildCount() > 0;
    }

    private List<IStyleVisitor> children = new List<IStyleVisitor>();

    public void Accept(Visitor2 visitor)
    {
        // The count is read once, so children added during a visit are skipped on this pass.
        for (int i = 0, n = GetChildCount(); i < n; i++)
        {
            var child = children[i];
            child.Accept(visitor);
        }
    }
}

internal sealed class KeyedBinding : BindingBase
{
    private readonly int index;

    public KeyedBinding(int index)
    {
        this.index = index;
    }

    internal override void __nbeb08a8f1045dfee201eb2ad(System.Collections.Generic.IDictionary<string, Binding2> bindings)
    {
        // A missing key leaves cdcx unchanged.
        if (bindings.ContainsKey(this.index.ToString()))
        {
            this.cdcx = bindings[this.index.ToString()];
        }
    }
}
