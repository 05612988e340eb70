/// <summary>
/// Single-method contract for anything that reports its name as a string.
/// </summary>
internal interface INamedItem
{
    string GetName();
}
