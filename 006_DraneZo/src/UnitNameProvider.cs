/// <summary>
/// Supplies ValueResolver5 with a resource name decoded by StringDecoder2.
/// </summary>
internal sealed class UnitNameProvider : ValueResolver5
{
    protected override string GetResourceName() => StringDecoder2.GetString(1580692217);
}
