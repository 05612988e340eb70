/// <summary>
/// Reads an attribute set, its context, an enabled flag and several descriptive strings.
/// </summary>
internal interface IAttributeSource2

{
	AttributeSet GetAttributes();

	bool IsEnabled();

	string GetTitle();

	AttributeContext GetContext();

	string GetName();

	string GetLabel();

	string GetKind();

}
