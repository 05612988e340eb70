/// <summary>
/// Names and describes a result. Its kind starts as the default ContentMode unless it is set later.
/// </summary>
internal sealed class ResultDescriptor
{
    private ResultKind target;
    private string name;
    private string description;
    private ContentMode kind;

    public ResultDescriptor()
    {
        SetKind(default(ContentMode));
    }

    /// <summary>
    /// Chains to the parameterless constructor so the kind is set before the other fields.
    /// </summary>
    public ResultDescriptor(ResultKind target, string name, string description) : this()
    {
        SetTarget(target);
        SetName(name);
        SetDescription(description);
    }

    public ResultKind GetTarget()
    {
        return target;
    }

    public void SetTarget(ResultKind value)
    {
        target = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public ContentMode GetKind()
    {
        return kind;
    }

    public void SetKind(ContentMode value)
    {
        kind = value;
    }
}
