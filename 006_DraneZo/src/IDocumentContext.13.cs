/// <summary>
/// Getter-only access to resources, settings, the page list, metadata, state and an integer
/// version.
/// </summary>
internal interface IDocumentContext
{DocumentNode GetResources();
	aaml GetSettings();
	System.Collections.Generic.List<vti> GetPages();
	AnchorRef GetMetadata();
	GeometryInfo GetState();
	int GetVersion();
}
