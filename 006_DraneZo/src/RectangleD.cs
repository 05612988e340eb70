/// <summary>
/// Mutable rectangle of doubles where Left and Top are independent fields, not derived from X and
/// Y.
/// </summary>
internal struct RectangleD
{
	public double X;
	public double Y;
	public double Width;
	public double Height;
	public double Left;
	public double Top;
}
