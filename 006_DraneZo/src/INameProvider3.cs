/// <summary>
/// Supplies one string name through a parameterless GetName call.
/// </summary>
internal interface INameProvider3
{
    string GetName();
}
