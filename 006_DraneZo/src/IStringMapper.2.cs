/// <summary>
/// Single-method mapping from one string value to another.
/// </summary>
internal interface IStringMapper
{
    string Map(string value);
}
