/// <summary>
/// Holds a numeric id and a text label, each stored and read through its own get and set method.
/// </summary>
internal sealed class IdentifierInfo
{
    private long _id;
    private string _label;

    public long GetId()
    {
        return _id;
    }

    public void SetId(long id)
    {
        _id = id;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string label)
    {
        _label = label;
    }
}
