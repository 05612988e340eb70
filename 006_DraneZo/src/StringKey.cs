/// <summary>
/// Wraps a string so hashing and equality follow its value; Equals accepts either another StringKey
/// or a plain string holding the same characters.
/// </summary>
internal sealed class StringKey
{
    private string value;

    public StringKey(string value)
    {
        this.value = value;
    }

    public override int GetHashCode()
    {
        int result = value.GetHashCode();
        return result;
    }

    public override bool Equals(object obj)
    {
        StringKey other = obj as StringKey;
        bool result = value.Equals(other != null ? other.value : obj as string);
        return result;
    }

    public override string ToString()
    {
        string result = value;
        return result;
    }
}
