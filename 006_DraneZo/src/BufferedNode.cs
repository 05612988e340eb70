/*
 * Runs layout over this container's child elements, emitting each child into a layout obtained
 * from the allocator. Visit resumes at SelectedChild, and whenever the allocator reports it can
 * append the current child, it rolls back to the last checkpoint and replays from there. A
 * checkpoint, meaning the saved child index plus the SaveState snapshot in _results, is taken each
 * time the allocator reports itself dirty after creating a child layout. EmitBegin enters through
 * Visit with no owner.
 */
using System;
using System.Collections;

internal abstract class BufferedNode : ReportElement
{
    private ArrayList _results;

    public RoutingStep Context2;

    private int _resultCode;

    private int _depth;

    public string Label = string.Empty;

    public BufferedNode(ReportElement parent, StringTable10 strings, string name) :
        base(parent, strings, name)
    {
        // Visit returns this code, and nothing here changes it after the constructor sets it to 2.
        _resultCode = 2;

        string.Equals(parent.ElementName(), StringDecoder2.GetString(1580716590));
    }

    public virtual int Visit(LayoutNode6 layout, NamedObject owner)
    {
        // -1 means no checkpoint yet, so the first pass starts at the first child.
        if (SelectedChild == -1)
        {
            SelectedChild = 0;
        }

        int num;
        var allocator = (SegmentAllocator) layout;

        var count = _treeNodes.Count;
        num = SelectedChild;

        while (num < count)
        {
            var element = (ReportElement) _treeNodes[num];
            if (allocator.CanAppendItem(element))
            {
                // Rolls back to the checkpoint by resetting the allocator and restoring the saved
                // child state. The following increment then makes the loop continue at
                // SelectedChild itself.
                allocator.Reset();
                RestoreState(_results);
                num = SelectedChild - 1;
            }
            else
            {
                var childLayout = allocator.CreateLayout(element);
                if (allocator.GetIsDirty())
                {
                    // Records this child as the resume point and snapshots the current state, so
                    // that a later rollback replays from here.
                    SelectedChild = num;
                    _results = SaveState(new ArrayList());
                }

                // The depth reported by Depth2 follows the initial X of the most recently created
                // child layout.
                SetDepth(childLayout.GetInitialX());
                element.EmitBegin(childLayout);
            }

            num++;
        }

        return _resultCode;
    }

    public virtual void SetDepth(int depth)
    {
        _depth = depth;
    }

    public override bool IsContainer()
    {
        return true;
    }

    public override int Depth2()
    {
        return _depth;
    }

    public virtual string GetLabel()
    {
        var label = Label;

        return label;
    }

    public virtual int GetResultCode()
    {
        return _resultCode;
    }

    public override void EmitBegin(LayoutNode6 layout)
    {
        Visit(layout, null);
    }
}
