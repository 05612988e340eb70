/// <summary>
/// Passes its arguments to ValueNode unchanged, except that a null name is replaced by a fixed
/// decoded string.
/// </summary>
internal sealed class NamedValue : ValueNode
{
    public NamedValue(string name, WrappedException error, object value)
      : base(name == null ? StringDecoder2.GetString(1579547952) : name, error == null ? null : error, value == null ? null : value)
    {
    }
}
