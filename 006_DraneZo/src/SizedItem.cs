/*
 * A serializable node with a size in points, a fixed slot and a mutable priority and enabled flag.
 * The Accept overloads wrap the base traversal in enter and leave calls on the visitor or
 * renderer.
 */
using System;

[Serializable]
internal class SizedItem : CompositeNode4
{
    private int priority;
    private readonly int slot;
    private bool enabled;
    /// <summary>
    /// This initial value is always replaced, since the only constructor assigns size.
    /// </summary>
    private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;

    public SizedItem(System.Drawing.SizeF size, int slot)
    {
        this.size = size;
        this.slot = slot;
    }

    public System.Drawing.SizeF GetSize()
    {
        return size;
    }

    public void SetSize(System.Drawing.SizeF value)
    {
        size = value;
    }

    /// <summary>
    /// Gets current item width
    /// </summary>
    public float GetWidth()
    {
        return size.Width;
    }

    /// <summary>
    /// Gets current item height
    /// </summary>
    public float GetHeight()
    {
        return size.Height;
    }

    /// <summary>
    /// Converts the width from points to a whole number of pixels through UnitConversion;
    /// GetRoundedHeight does the same for the height.
    /// </summary>
    public int GetRoundedWidth()
    {
        return UnitConversion.PointsToRoundedPixels(GetWidth());
    }

    public int GetRoundedHeight()
    {
        return UnitConversion.PointsToRoundedPixels(GetHeight());
    }

    public int GetSlot()
    {
        return slot;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// LeaveEos runs both after a normal return and before a ValidationError is rethrown, keeping
    /// enter and leave paired. Exceptions of any other type skip LeaveEos.
    /// </summary>
    public override void Accept(NodeVisitor8 visitor)
    {
        visitor.EnterEos(this);
        try
        {
            base.Accept(visitor);
        }
        catch (ValidationError)
        {
            visitor.LeaveEos(this);
            throw;
        }

        visitor.LeaveEos(this);
    }

    public override void Accept(ElementRenderer4 renderer)
    {
        renderer.EnterEos(this);
        try
        {
            base.Accept(renderer);
        }
        catch (ValidationError)
        {
            renderer.LeaveEos(this);
            throw;
        }

        renderer.LeaveEos(this);
    }

    /// <summary>
    /// Completing the item just releases its resources through the base class.
    /// </summary>
    public void Complete()
    {
        ReleaseResources();
    }
}
