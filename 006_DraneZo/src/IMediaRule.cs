/// <summary>
/// COM-visible style sheet details, giving the owner node, parent sheet, location, title and media
/// list, plus a disabled flag that can be toggled.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Full)]
internal interface IMediaRule
{
	string Type { get; }

	bool Disabled { get; set; }

	DomNodeBase OwnerNode { get; }

	IMediaRule GetParentStyleSheet();

	string GetHref();

	string Title { get; }

	IStringList Media { get; }
}
