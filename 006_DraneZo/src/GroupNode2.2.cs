/// <summary>
/// Accepts only ColumnWidth children and throws ArgumentException for anything else. WriteTo opens
/// with the stored width and dxvy(), writes each child in order, and ends with Clear4. Process
/// passes the same reader and attributes through every child in turn.
/// </summary>
internal sealed class GroupNode2 : ContentNode
{
    readonly float width;

    internal GroupNode2(float width)
    {
        this.width = width;
    }

    internal override void AddChild(ContentNode child)
    {
        if (!(child is ColumnWidth))
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844711353));
        }

        base.AddChild(child);
    }

    internal override void WriteTo(IPathWriter writer)
    {
        writer.__n45fc4c274bdbd6323acff12e(width, dxvy());
        foreach (ContentNode child in this)
        {
            child.WriteTo(writer);
        }

        writer.Clear4();
    }

    internal override void Process(ref ActionReader reader, ref AttributeSet attributes)
    {
        foreach (ContentNode child in this)
        {
            child.Process(ref reader, ref attributes);
        }
    }
}
