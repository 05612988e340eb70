/// <summary>
/// Reports its name as a string fetched from the shared string table by a fixed key.
/// </summary>
internal sealed class ClassExpressionDescriptor : NamedBase2
{
    public override string GetName() { return StringTable2.GetString2(2120948058); }
}
