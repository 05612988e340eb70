/// <summary>
/// Three marker shapes, Ball, Rectangle and Ellipse, with implicit values 0 to 2.
/// </summary>
internal enum MarkerShape
{
	Ball,
	Rectangle,
	Ellipse
}
