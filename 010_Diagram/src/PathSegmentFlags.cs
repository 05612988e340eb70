/*
 * Path segment flags: Mask covers the low three bits holding Start, Line or Bezier, and Bezier3
 * equals Bezier.
 */
using System; 

[Flags]
internal enum PathSegmentFlags
{
	Start = 0,
	Line = 1,
	Bezier = 3,
	Mask = 7,
	DashMode = 16,
	Marker = 32,
	CloseSubpath = 128,
	Bezier3 = 3,
	Invalid = -1
}
