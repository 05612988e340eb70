/// <summary>
/// Contract that returns a string name.
/// </summary>
internal interface INameProvider
{
    string GetName();
}
