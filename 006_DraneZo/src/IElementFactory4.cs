/// <summary>
/// Builds a zgp instance from a string name.
/// </summary>
internal interface IElementFactory4
{
    zgp Create(string name);
}
