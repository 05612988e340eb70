/*
 * Holds one DocumentModel, starting with a new instance that SetDocument can later replace.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class DocumentHolder
{
	private DocumentModel document;

	public DocumentHolder()
	{
		SetDocument(new DocumentModel());
	}

	public DocumentModel GetDocument()
	{
		return document;
	}

	public void SetDocument(DocumentModel value)
	{
		document = value;
	}
}
