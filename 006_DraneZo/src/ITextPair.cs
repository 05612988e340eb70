/// <summary>
/// Returns a pair of font descriptors, first and second.
/// </summary>
internal interface ITextPair
{
	IFontDescriptor3 GetFirst();
	IFontDescriptor3 GetSecond();
}
