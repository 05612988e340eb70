/// <summary>
/// Finds an IImageSource2 by its string name.
/// </summary>
internal interface ILookup
{
    IImageSource2 FindByName(string p0);
}
