/// <summary>
/// Immutable pair of width and height doubles, set once by the constructor.
/// </summary>
internal struct Extent
{
    internal readonly double Width;

    internal readonly double Height;

    internal Extent(double w, double h)
	{
		Width = w;
		Height = h;
	}
}
