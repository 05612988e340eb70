/// <summary>
/// Line cap shapes: flat, round, square and triangle, valued 0 to 3.
/// </summary>
internal enum LineCap2
{
	Flat = 0x0,
	Round = 0x1,
	Square = 0x2,
	Triangle = 0x3
}
