/// <summary>
/// Pairs a name with a CharFormat payload through plain getters and setters. Both start null until
/// they are set.
/// </summary>
internal sealed class NamedPayload
{
    private string name;
    private CharFormat payload;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public CharFormat GetPayload()
    {
        return payload;
    }

    public void SetPayload(CharFormat value)
    {
        payload = value;
    }
}
