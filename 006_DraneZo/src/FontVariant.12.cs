/// <summary>
/// Font variants numbered 1 and 2, so a zero default names neither Normal nor SmallCaps.
/// </summary>
internal enum FontVariant
{
	Normal = 1,
	SmallCaps = 2
}
