/// <summary>
/// Function whose name is fetched from a string table by numeric key.
/// </summary>
internal sealed class FunctionNameLookup : FunctionBase
{
    public override string GetName() => StringTable.bjbg(390245493);
}
