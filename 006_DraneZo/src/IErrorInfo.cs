/// <summary>
/// Exposes text, title and description strings plus a text catalog of details.
/// </summary>
internal interface IErrorInfo
{
	string GetText();
	string GetTitle();
	string GetDescription();
	ITextCatalog GetDetails();
}
