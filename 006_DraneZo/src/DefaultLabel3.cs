/// <summary>
/// A QueryFactory whose label is one fixed string taken from StringDecoder2.
/// </summary>
internal sealed class DefaultLabel3
    : QueryFactory
{
    public override string GetLabel() => StringDecoder2.GetString(1579380951);
}
