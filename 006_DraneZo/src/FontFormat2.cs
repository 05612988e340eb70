/// <summary>
/// Four font formats. TTF is the first member, so it is 0 and is what default(FontFormat2) gives.
/// </summary>
internal enum FontFormat2
{
	TTF,
	Type1,
	CFF,
	OTF
}
