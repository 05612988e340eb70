/// <summary>
/// Wraps an ExecutionPlan that holds the tag, role and layout. The constructor that takes no layout
/// marks the element as spanning; the one that takes a layout never does.
/// </summary>
internal abstract class TaggedElementBase
{
    private bool hidden;
    private bool spanning;
    private ExecutionPlan element;

    protected TaggedElementBase(string name, Url tag)
    {
        SetElement(new ExecutionPlan(name, tag));
        SetSpanning(true);
    }

    protected TaggedElementBase(string name, Url tag, MediaType layout)
    {
        SetElement(new ExecutionPlan(name, tag));
        SetLayout(layout);
    }

    public Url GetTag()
    {
        return GetElement().GetTarget();
    }

    public MediaType GetLayout()
    {
        return GetElement().GetPayload();
    }

    public void SetLayout(MediaType layout)
    {
        GetElement().SetPayload(layout);
    }

    public Url GetRole()
    {
        return GetElement().GetFallback();
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    public bool IsSpanning()
    {
        return spanning;
    }

    private void SetSpanning(bool value)
    {
        spanning = value;
    }

    public ExecutionPlan GetElement()
    {
        return element;
    }

    private void SetElement(ExecutionPlan value)
    {
        element = value;
    }

    /// <summary>
    /// Copies the hidden flag and the element's data, but not spanning, which stays fixed from
    /// construction.
    /// </summary>
    public void CopyFrom(TaggedElementBase other)
    {
        SetHidden(other.IsHidden());
        GetElement().CopyFrom(other.GetElement());
    }
}
