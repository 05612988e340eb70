/// <summary>
/// Plain value type with four edges plus a separate Width and Height; no code here keeps the six
/// values consistent.
/// </summary>
internal struct Bounds
{
	public double Left;

	public double Top;

	public double Right;

	public double Bottom;

	public double Width;

	public double Height;
}
