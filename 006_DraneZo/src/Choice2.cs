/// <summary>
/// Four options that pair any or all with an on or off state, valued zero to three.
/// </summary>
internal enum Choice2
{
	AnyOn,
	AllOn,
	AnyOff,
	AllOff
}
