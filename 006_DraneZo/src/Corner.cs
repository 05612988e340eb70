/// <summary>
/// Names the four corners with values 0 to 3. In those values, 1 marks top and 2 marks right, so
/// TopRight is 3.
/// </summary>
internal enum Corner : int
{
	BottomLeft = 0,
	TopLeft = 1,
	BottomRight = 2,
	TopRight = 3,
}
