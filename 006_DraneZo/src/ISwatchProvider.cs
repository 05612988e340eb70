/// <summary>
/// Supplies one swz swatch.
/// </summary>
internal interface ISwatchProvider
{
	swz GetSwatch();
}
