/*
 * Base class for expression tree nodes that evaluate against an `EvalContext` and a
 * `NamedItemRegistry` and keep one parent link each. Subclasses should call `ValidateChild` before
 * attaching a node, so that each node has at most one parent and the tree holds no cycles.
 * `CollectNames` and `AppendText` walk the tree by runtime type. `BinaryOperation` recurses into
 * both sides, `NegatableValue` supplies variable names, and `ShapeGroup` supplies its own name as
 * a function and recurses into its shapes.
 */
using System;

internal abstract class FunctionArgument
{
    /// <summary>
    /// Null when the node is a root or has not been attached yet.
    /// </summary>
    private FunctionArgument parent;

    public abstract double Evaluate(EvalContext p1, NamedItemRegistry p2);

    protected FunctionArgument() {
    }

    public FunctionArgument GetParent()
    {
        return this.parent;
    }

    public void SetParent(FunctionArgument p1)
    {
        this.parent = p1;
    }

    /// <summary>
    /// True when `p1` is this node itself or any node on the parent chain above it. The casts to
    /// `object` force a reference comparison.
    /// </summary>
    public bool HasAncestor(FunctionArgument p1)
    {
        for (FunctionArgument node = this; node != null; node = node.GetParent())
        {
            if ((object)node == (object)p1)
            {
                return true;
            }
        }
        return false;
    }

    public FunctionArgument FindParent()
    {
        return this.GetParent();
    }

    protected void ValidateChild(FunctionArgument p1)
    {
        if (p1 == null)
        {
            throw new ArgumentException(StringTable.GetString2(-231453653));
        }
        if (p1.GetParent() != null)
        {
            throw new ArgumentException(StringTable.GetString2(-231453685));
        }
        // If `p1` is this node or one of its ancestors, attaching it here would create a loop in
        // the parent chain.
        if (this.HasAncestor(p1))
        {
            throw new ArgumentException(StringTable.GetString2(-231453469));
        }
    }

    public string[] GetVariables()
    {
        return this.CollectNames(true);
    }

    public string[] GetFunctions()
    {
        return this.CollectNames(false);
    }

    /// <summary>
    /// A `p1` of true gathers variable names and false gathers function names. The `Contains`
    /// checks keep each name only once, in depth-first, first-seen order.
    /// </summary>
    private string[] CollectNames(bool p1)
    {
        ObjectList list = new ObjectList();
        FunctionArgument.CollectNames(this, list, p1);
        string[] array = new string[list.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (string)list.GetAt(i);
        }
        return array;
    }

    private static void CollectNames(FunctionArgument p0, ObjectList p1, bool p2)
    {
        if (p0 is BinaryOperation)
        {
            BinaryOperation operation = (BinaryOperation)p0;
            FunctionArgument.CollectNames(operation.GetLeft(), p1, p2);
            FunctionArgument.CollectNames(operation.GetRight(), p1, p2);
            return;
        }
        if (p0 is NegatableValue)
        {
            if (!p2)
            {
                return;
            }
            NegatableValue value = (NegatableValue)p0;
            if (p1.Contains(value.GetText()))
            {
                return;
            }
            p1.Add(value.GetText());
            return;
        }
        else
        {
            // Any other node type, such as `ConstantNumberNode`, adds nothing and ends the
            // recursion.
            if (!(p0 is ShapeGroup))
            {
                return;
            }
            ShapeGroup group = (ShapeGroup)p0;
            if (!p2 && !p1.Contains(group.GetText()))
            {
                p1.Add(group.GetText());
            }
            // The shapes are searched in both modes, so variables used inside function arguments
            // are still found.
            for (int i = 0; i < group.ShapeCount(); i++)
            {
                FunctionArgument.CollectNames(group.ShapeAt(i), p1, p2);
            }
            return;
        }
    }

    public string ToText()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        FunctionArgument.AppendText(this, stringBuilder);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Each `BinaryOperation` is fully parenthesised, for example "(" + left + operator text +
    /// right + ")". A locked `TextElement` is wrapped as "(-" … ")", and node types not matched
    /// here append nothing.
    /// </summary>
    private static void AppendText(FunctionArgument p0, System.Text.StringBuilder p1)
    {
        if (p0 is BinaryOperation)
        {
            BinaryOperation operation = (BinaryOperation)p0;
            p1.Append('(');
            FunctionArgument.AppendText(operation.GetLeft(), p1);
            p1.Append(operation.GetOperatorText());
            FunctionArgument.AppendText(operation.GetRight(), p1);
            p1.Append(')');
            return;
        }
        if (p0 is TextElement)
        {
            TextElement element = (TextElement)p0;
            if (element.GetLocked())
            {
                p1.Append('(');
                p1.Append('-');
            }
            p1.Append(element.GetText());
            if (element is ShapeGroup)
            {
                ShapeGroup group = (ShapeGroup)element;
                p1.Append('(');
                // A group with no shapes prints "()". Because the loop starts at 1, the separator
                // appears only between shapes, never before the first.
                if (group.ShapeCount() > 0)
                {
                    FunctionArgument.AppendText(group.ShapeAt(0), p1);
                }
                for (int i = 1; i < group.ShapeCount(); i++)
                {
                    p1.Append(StringTable.GetString2(-231417499));
                    FunctionArgument.AppendText(group.ShapeAt(i), p1);
                }
                p1.Append(')');
            }
            if (element.GetLocked())
            {
                p1.Append(')');
                return;
            }
        }
        else if (p0 is ConstantNumberNode)
        {
            p1.Append(((ConstantNumberNode)p0).Value2());
        }
    }
}
