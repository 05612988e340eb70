/// <summary>
/// Finds a shape builder by its string name.
/// </summary>
internal interface INameLookup
{
    IShapeBuilder Find(string name);
}
