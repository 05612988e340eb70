/// <summary>
/// Font description giving short flags, integer weight, float size, family, style and full names,
/// and bold, italic, upper and lower variants returned as further IFontDescriptor instances.
/// </summary>
internal interface IFontDescriptor
{
	short GetFlags();
	IFontDescriptor GetBoldVariant();
	IFontDescriptor GetItalicVariant();
	IFontDescriptor GetUpperVariant();
	int GetWeight();
	float GetSize();
	string GetFamily();
	string GetStyleName();
	IFontDescriptor GetLowerVariant();
	string GetFullName();
}
