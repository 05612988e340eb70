/// <summary>
/// Resolves a FontInfo from an IShapeProvider.
/// </summary>
internal interface IResolver2
{
	FontInfo Resolve(IShapeProvider provider);
}
