/// <summary>
/// Bit flags for box edges, where Location, Size and All combine the single bits, so Location is X
/// plus Y.
/// </summary>
[System.Flags]
internal enum BoxEdges : byte
{
	None = 0,
	X = 1,
	Y = 2,
	Location = 3,
	Width = 4,
	Height = 8,
	Size = 12,
	All = 15
}
