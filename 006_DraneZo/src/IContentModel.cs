/*
 * A document builder that exposes its root node, resources and content streams, with settable root
 * and resources.
 */
using System.Collections.Generic;

internal interface IContentModel : IDocumentBuilder
{
	IStyleMap GetResources();

	IPdfNode GetRoot();

	List<IContentStream> GetStreams();

	void SetRoot(IPdfNode p0);

	void SetResources(IStyleMap p0);
}
