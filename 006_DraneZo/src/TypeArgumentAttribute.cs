/*
 * Defines three small types. TypeArgumentAttribute pairs a Type with an argument object, and both
 * can be set after construction. PointTracker keeps x and y values that start at zero; only y has
 * a setter, and PointAt returns a default PointF. ContextHolderBase keeps a tree node context and
 * a ValueProvider, forwards ComputeCode to the provider's GetPriority, and clears both references
 * on Dispose.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Members)]
internal sealed class TypeArgumentAttribute : Attribute
{
    private Type targetType;
    private object argument;

    public TypeArgumentAttribute(Type type_, object value_) { TargetType = type_; Argument = value_; }

    public Type TargetType
    {
        get { return targetType; }

        set { targetType = value; }
    }
    public Object Argument
    {
        get { return argument; }

        set { argument = value; }
    }
}

internal sealed class PointTracker
{
    public float GetXAt(float offsetValue)
    {
        return x;
    }

    public float GetX()
    {
        return x;
    }

    public PointF PointAt(float offsetValue)
    {
        PointF result = new PointF();

        return result;
    }

    public PointTracker(System.Drawing.Drawing2D.GraphicsPath path)
    {
        x = 0;
        y = 0;
    }

    public void SetY(float offsetValue)
    {
        y = offsetValue;
    }

    public float GetY()
    {
        return y;
    }

    private float x;
    private float y;
}

[ComVisible(true)]
[ScopeAttribute(ElementKind.Type)]
internal abstract class ContextHolderBase : IDisposable
{
    private TreeNode18 context;
    private ValueProvider evaluator;

    protected ContextHolderBase(TreeNode18 node, ValueProvider provider)
    {
        SetContext(node);
        // A null provider is replaced by ValueProvider.bhad, so Evaluator is non-null until
        // disposal.
        SetEvaluator(provider != null ? provider : ValueProvider.bhad);
    }

    public TreeNode18 Context()
    {
        return context;
    }
    private void SetContext(TreeNode18 value)
    {
        context = value;
    }

    public ValueProvider Evaluator()
    {
        return evaluator;
    }
    private void SetEvaluator(ValueProvider value)
    {
        evaluator = value;
    }

    // Dispose resources
    public void Dispose()
    {
        this.ReleaseResources(true);
    }

    protected short ComputeCode(TreeNode18 node)
    {
        return Evaluator().GetPriority(node);
    }

    /// <summary>
    /// Dispose always passes true, so both references are cleared. Overrides receive the same flag
    /// for releasing their own resources.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        // Free resources held by this object
        if (disposing)
        {
            SetContext(null);
            SetEvaluator(null);
        }
    }
}
