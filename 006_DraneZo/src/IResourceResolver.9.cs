/// <summary>
/// Resolves references to a ResolvedItem for seven kinds: resources, images, fonts, forms, actions,
/// links and notes. Each kind has a from-page method taking a PageNode and a name, and a
/// from-stream method taking a StreamNode and a name. Resources, forms, actions and notes also have
/// a WithOptions method that takes an IResourceStore in place of the name, which gives eighteen
/// methods in all.
/// </summary>
internal interface IResourceResolver
{
	ResolvedItem ResolveFromPage(PageNode page, ResourceRef resource, string name);

	ResolvedItem ResolveFromStream(StreamNode stream, ResourceRef resource, string name);

	ResolvedItem ResolveWithOptions(StreamNode stream, ResourceRef resource, IResourceStore store);

	ResolvedItem ResolveFromPageImage(PageNode page, ImageRef image, string name);

	ResolvedItem ResolveImageFromStream(StreamNode stream, ImageRef image, string name);

	ResolvedItem ResolveFromPageFont(PageNode page, FontRef font, string name);

	ResolvedItem ResolveFontFromStream(StreamNode stream, FontRef font, string name);

	ResolvedItem ResolveFromPageForm(PageNode page, FormRef form, string name);

	ResolvedItem ResolveFormFromStream(StreamNode stream, FormRef form, string name);

	ResolvedItem ResolveFormWithOptions(StreamNode stream, FormRef form, IResourceStore store);

	ResolvedItem ResolveFromPageAction(PageNode page, ActionRef action, string name);

	ResolvedItem ResolveActionFromStream(StreamNode stream, ActionRef action, string name);

	ResolvedItem ResolveActionWithOptions(StreamNode stream, ActionRef action, IResourceStore store);

	ResolvedItem ResolveFromPageLink(PageNode page, LinkRef link, string name);

	ResolvedItem ResolveLinkFromStream(StreamNode stream, LinkRef link, string name);

	ResolvedItem ResolveFromPageNote(PageNode page, NoteRef note, string name);

	ResolvedItem ResolveNoteFromStream(StreamNode stream, NoteRef note, string name);

	ResolvedItem ResolveNoteWithOptions(StreamNode stream, NoteRef note, IResourceStore store);
}
