/*
 * Tree node that gathers character data in a StringBuilder and turns it into a TextRunRenderer
 * child whenever another child is added or the node finishes, so the text keeps its place among
 * the children. ApplyChildren then runs Process on the children from ChildIndex onward.
 */
using DraneZo;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class BufferedTextNode : ActionBase3
{
    private StringBuilder pendingText;
    public LayoutOptions2 Origin;
    public BufferedTextNode(ActionBase3 parent, AttributeMap attributes, string name) : base(parent, attributes, name)
    {
        Origin = cqmw(parent);
    }

    public void AppendChars(char[] source, int start, int count)
    {
        if (pendingText == null)
        {
            pendingText = new StringBuilder();
        }

        pendingText.Append(source, start, count);
    }

    public override void AddChild(TreeNode2 child)
    {
        // Pending text is emitted first so that it stays ahead of the new child.
        FlushPendingText();
        base.AddChild(child);
    }

    public override void Finish()
    {
        // Dropping the builder after the final flush means a later AppendChars starts a fresh one.
        FlushPendingText();
        pendingText = null;
    }

    private void FlushPendingText()
    {
        if (pendingText != null && pendingText.Length > 0)
        {
            var textRun = new TextRunRenderer(pendingText, this);
            textRun.__nc2f525224167e8bc179cf44f(Origin);
            // base.AddChild is used rather than the override, which would flush again.
            base.AddChild(textRun);
            pendingText.Remove(0, pendingText.Length);
        }
    }

    public virtual LayoutOptions2 GetMarker()
    {
        return Origin;
    }

    public override void ApplyChildren(ChangeArgs s)
    {
        if (cqmi != null)
        {
            // When cqmi's entry for this key converts to a positive number, a ChildIndex of -1
            // becomes 0, so processing starts at the first child.
            int m_uTableCellsSizeVal = Convert.ToInt32(cqmi[StringTable5.Lookup(-844728622)]);
            if (m_uTableCellsSizeVal > 0)
            {
                if (ChildIndex == -1)
                {
                    ChildIndex = 0;
                }
            }
        }

        // The count is read once, so children added during processing are not visited.
        for (int i = bney.Count, j = ChildIndex; j < i; j++)
        {
            var child = (TreeNode2)bney[j];
            child.Process(s);
        }
    }
}
