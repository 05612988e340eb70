/// <summary>
/// COM-visible metadata provider with a title, an author, a kind, a ushort version and a validity
/// check.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ApiVersion(ApiVersionKind.Level1)]

internal interface IMetadataProvider

{
	string GetTitle();

	ContentContext2 GetKind();

	string GetAuthor();

	ushort GetVersion();

	bool IsValid();

}
