/// <summary>
/// Mutable holder that pairs a long id with a string name through plain getters and setters, with
/// no validation.
/// </summary>
internal sealed class IdNameHolder
{
    private long _id;
    private string _name;

    public long GetId()
    {
        return _id;
    }

    public void SetId(long id)
    {
        _id = id;
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string name)
    {
        _name = name;
    }
}
