/// <summary>
/// Value resolver whose resource name is looked up through StringDecoder2 with a fixed number.
/// </summary>
internal sealed class TypeLabel : ValueResolver5
{
    protected override string GetResourceName()
    {
        return StringDecoder2.GetString(1580692085);
    }
}
