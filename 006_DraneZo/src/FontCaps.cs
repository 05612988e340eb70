/// <summary>
/// Letter-case styles for text; Normal is 1 and SmallCaps is 2.
/// </summary>
internal enum FontCaps
{
	Normal = 1,
	SmallCaps
}
