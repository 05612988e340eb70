/// <summary>
/// Plain record holding an offset, a size and an array of integer items.
/// </summary>
internal sealed class Bucket : FontTableRecord
{
	public int Offset2;

	public int Size;

	public int[] Items;
}
