/// <summary>
/// Supplies a fixed name, decoded from one constant on each call.
/// </summary>
internal sealed class NameProvider9 : Presets
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1579438481);
    }
}
