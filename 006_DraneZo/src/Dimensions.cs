/// <summary>
/// Mutable value type holding a width and a height as integers.
/// </summary>
internal struct Dimensions {
	public int Width;
	public int Height;
}
