/// <summary>
/// Immutable pair of byte arrays that holds the references exactly as they are passed in.
/// </summary>
internal sealed class BytePair
{
	internal readonly byte[] First;

	internal readonly byte[] Second;

	internal BytePair(byte[] first, byte[] second)
	{
		First = first;
		Second = second;
	}
}
