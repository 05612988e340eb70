/// <summary>
/// Contract that returns a string name.
/// </summary>
internal interface INamedItem2
{
    string GetName();
}
