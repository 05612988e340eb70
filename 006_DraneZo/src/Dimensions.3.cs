/// <summary>
/// Mutable pair of public integer Width and Height fields, both zero until set.
/// </summary>
internal sealed class Dimensions
{
	public int Width;

	public int Height;
}
