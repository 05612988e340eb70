/// <summary>
/// A name with a one-byte code
/// </summary>
sealed class TaggedName
{
    private string _name;
    private byte _code;

    /// <summary>
    /// Without a code argument, the code keeps the byte default of zero.
    /// </summary>
    internal TaggedName(string name)
    {
        _name = name;
    }

    internal TaggedName(string name, byte b): this(name)
    {
        _code = b;
    }

    internal string GetText()
    {
        return _name;
    }

    internal byte GetCode()
    {
        return _code;
    }
}
