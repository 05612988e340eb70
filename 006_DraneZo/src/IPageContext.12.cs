/// <summary>
/// Gives page resources and settings, and flags for root and embedded.
/// </summary>
internal interface IPageContext
{
	PageResources GetResources();

	ContextSettings GetSettings();

	bool IsRoot();

	bool IsEmbedded();
}
