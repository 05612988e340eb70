/// <summary>
/// A text node preset with a fixed first argument, name and code.
/// </summary>
internal sealed class ElementRecord : TextNodeBase
{
    public ElementRecord()
        : base(1, StringTable.GetString2(-231421805), 16509)
    {
    }
}
