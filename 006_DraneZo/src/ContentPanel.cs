/*
 * DOM element holding a document fragment created from its owner document at construction; only
 * this class can replace the fragment.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Element)]
internal sealed class ContentPanel : DomElement, IContentHolder
{
	private DocumentFragmentNode content;

	public DocumentFragmentNode Content
	{
		get
		{
			return content;
		}
		private set
		{
			content = value;
		}
	}

	internal ContentPanel(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		Content = document.CreateDocumentFragment();
	}
}
