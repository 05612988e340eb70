/*
 * Holds a box's fill style, line color, four margins and gap, plus a parent context. The
 * constructor wraps the given parent in a nested LayoutBoxItem named by GetName. GetParent returns
 * that wrapper, not the parent that was passed in.
 */
using System.Drawing;

internal sealed class LayoutBox
{
    private ParentContext parent;
    private ColorKind fillStyle;
    private Color lineColor;
    private int leftMargin;
    private int topMargin;
    private int rightMargin;
    private int bottomMargin;
    private int gap;

    public LayoutBox(ParentContext parent)
    {
        // GetName reads no field, so calling it here during construction yields the same fixed
        // name as any later call.
        this.parent = new LayoutBox.LayoutBoxItem(this, parent);
    }

    public ColorKind GetFillStyle()
    {
        return fillStyle;
    }

    public void SetFillStyle(ColorKind value)
    {
        fillStyle = value;
    }

    public Color GetLineColor()
    {
        return lineColor;
    }

    public void SetLineColor(Color value)
    {
        lineColor = value;
    }

    public int GetLeftMargin()
    {
        return leftMargin;
    }

    public void SetLeftMargin(int value)
    {
        leftMargin = value;
    }

    public int GetTopMargin()
    {
        return topMargin;
    }

    public void SetTopMargin(int value)
    {
        topMargin = value;
    }

    public int GetRightMargin()
    {
        return rightMargin;
    }

    public void SetRightMargin(int value)
    {
        rightMargin = value;
    }

    public int GetBottomMargin()
    {
        return bottomMargin;
    }

    public void SetBottomMargin(int value)
    {
        bottomMargin = value;
    }

    public int GetGap()
    {
        return gap;
    }

    public void SetGap(int value)
    {
        gap = value;
    }

    internal bool IsHidden()
    {
        // Always false; nothing in this class can hide a box.
        return false;
    }

    internal ParentContext GetParent()
    {
        return parent;
    }

    internal string GetName()
    {
        return StringTable.GetString2(-231446119);
    }

    internal sealed class LayoutBoxItem : ParentContext
    {
        private LayoutBox owner;

        internal LayoutBoxItem(LayoutBox wrapper, ParentContext parent)
            : base(wrapper.GetName(), parent)
        {
            this.owner = wrapper;
        }

        /// <summary>
        /// Builds an item with no parent context.
        /// </summary>
        internal LayoutBoxItem(LayoutBox wrapper)
            : this(wrapper, (ParentContext)null)
        {
        }
    }
}
