/// <summary>
/// Stream segment that carries red and green integers and an int palette.
/// </summary>
internal sealed class IndexedColorData : StreamSegment
{
	public int Red;

	public int Green;

	public int[] Palette;
}
