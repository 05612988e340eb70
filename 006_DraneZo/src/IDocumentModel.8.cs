/// <summary>
/// Gives access to a document's catalog, pages, resources, outlines, object collection and info.
/// </summary>
internal interface IDocumentModel
{
	atz GetCatalog();
	ebj GetPages();
	gfw GetResources();
	ezj GetOutlines();
	skb<ato> GetObjects();
	xxg GetInfo();
}
