internal sealed class ShapeNode : global::BoundsBase, global::IValueHolder
{
    internal float width;
    internal float height;
    internal global::RenderSettings6 transform;
    private global::ClipPath style;
    private global::System.Collections.Generic.List<global::IEquatableClone> items = new global::System.Collections.Generic.List<global::IEquatableClone>();
    private global::System.Collections.Generic.List<global::TextBlockBuilder2> attachments = new global::System.Collections.Generic.List<global::TextBlockBuilder2>();

    public ShapeNode()
    {
        Initialize();
    }

    public ShapeNode(float width, float height)
    {
        Initialize();
        // The sizes are stored in the right and bottom bounds; the width and height fields stay 0.
        right = width;
        bottom = height;
    }

    private void Initialize()
    {
        transform = new global::RenderSettings6();
    }

    public float GetWidth() => width;
    public void SetWidth(float value) => width = value;
    public float GetHeight() => height;
    public void SetHeight(float value) => height = value;
    public global::RenderSettings6 GetTransform() => transform;
    public void SetTransform(global::RenderSettings6 value) => transform = value;
    public global::ClipPath GetStyle() => style;
    public void SetStyle(global::ClipPath value) => style = value;

    /// <summary>
    /// Returns a new copy built by GetDefault, so callers never receive this instance.
    /// </summary>
    public override object GetValue() => GetDefault();

    public override object GetDefault()
    {
        // The copy starts from right and bottom, which the two-argument constructor stores again
        // as bounds.
        var result = new ShapeNode(right, bottom);

        if (GetTransform() != null)
        {
            // The transform is cloned so that changes to the copy never affect this node.
            result.SetTransform((global::RenderSettings6)GetTransform().Clone());
        }

        if (attachments != null)
        {
            foreach (var item in attachments)
            {
                // Each attachment is cloned, so the copy owns its own attachment objects.
                result.GetAttachments().Add((global::TextBlockBuilder2)item.Clone());
            }
        }

        result.left = left;
        result.top = top;
        result.width = width;
        result.height = height;
        result.style = style != null ? (global::ClipPath)style.GetValue() : null;
        if (items != null)
        {
            // Every item must be a StoreHolder2; any other IEquatableClone throws
            // InvalidCastException here.
            foreach (global::StoreHolder2 subform in items)
            {
                result.GetItems().Add((global::IEquatableClone)(global::StoreHolder2)subform.Clone());
            }
        }

        return result;
    }

    public System.Collections.Generic.IList<global::IEquatableClone> GetItems() => items;

    public void SetItems(global::System.Collections.Generic.IList<global::IEquatableClone> value)
    {
        // The list is cleared before copying, so passing the list from GetItems empties it and
        // leaves nothing to copy.
        items.Clear();
        // Every element must be a StoreHolder2 or the loop throws, possibly after some items were
        // added.
        foreach (global::StoreHolder2 item in value)
        {
            items.Add((global::IEquatableClone)item);
        }
    }

    public System.Collections.Generic.IList<global::TextBlockBuilder2> GetAttachments() => attachments;

    public void SetAttachments(global::System.Collections.Generic.IList<global::TextBlockBuilder2> value)
    {
        // The attachments are added by reference and not cloned; passing this node's own list
        // leaves it empty.
        attachments.Clear();
        foreach (var item in value)
        {
            attachments.Add(item);
        }
    }
}
