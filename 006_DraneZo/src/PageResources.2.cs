/// <summary>
/// An array of mff items, an lii source and a count.
/// </summary>
internal sealed class PageResources
{
	public mff[] Items;

	public lii Source;

	public int Count;
}
