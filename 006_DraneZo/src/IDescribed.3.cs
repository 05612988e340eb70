/// <summary>
/// Supplies a type name, a description, and an ITextPair for the implementing object.
/// </summary>
internal interface IDescribed
{
	string GetTypeName();

	string GetDescription();

	ITextPair GetTextPair();
}
