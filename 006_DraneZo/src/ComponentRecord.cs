/// <summary>
/// Holds an owner, a label, a tag and a content format.
/// </summary>
internal sealed class ComponentRecord
{
    private SeparatorKind owner;

    private string label;

    private string tag;

    private ContentFormat kind;

    public ComponentRecord()
    {
        // Sets the format to its default value; the three-argument constructor runs this first.
        SetKind(default(ContentFormat));
    }

    public ComponentRecord(SeparatorKind owner, string label, string tag) : this()
    {
        SetOwner(owner);
        SetLabel(label);
        SetTag(tag);
    }

    public SeparatorKind GetOwner()
    {
        return owner;
    }

    public void SetOwner(SeparatorKind value)
    {
        owner = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetTag()
    {
        return tag;
    }

    public void SetTag(string value)
    {
        tag = value;
    }

    public ContentFormat GetKind()
    {
        return kind;
    }

    public void SetKind(ContentFormat value)
    {
        kind = value;
    }
}
