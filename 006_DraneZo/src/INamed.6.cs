/// <summary>
/// Gives an object a string name through one getter.
/// </summary>
internal interface INamed
{
    string GetName();
}
