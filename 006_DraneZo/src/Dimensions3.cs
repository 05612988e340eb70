/// <summary>
/// Mutable struct pairing an integer width with an integer height.
/// </summary>
internal struct Dimensions3
{
	public int Width;

	public int Height;
}
