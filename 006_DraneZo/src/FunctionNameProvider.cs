/// <summary>
/// Supplies its base class's type name from the string table.
/// </summary>
internal sealed class FunctionNameProvider : NamedObjectBase
{
    protected override string GetTypeName()
    {
        return StringTable2.GetString2(2122254435);
    }
}
