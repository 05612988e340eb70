/*
 * Holds a content response, a document stream and an element so they can be released together.
 * Dispose disposes the response and the stream, then nulls all three fields, so calling Dispose
 * again does nothing. The accessors read through the document, so they are only usable before
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority((PriorityLevel)1)]
internal sealed class ElementScope : IDisposable
{
	private ContentResponse response;
	private DocumentStream2 document;
	private ElementRef2 element;

	internal ElementScope(ContentResponse response, DocumentStream2 document, ElementRef2 element)
	{
		this.response = response;
		this.document = document;
		this.element = element;
	}

	public DocumentStream2 GetDocument()
	{
		return document;
	}

	public Part GetRoot()
	{
		return document.edbn();
	}

	public bool HasContent()
	{
		return document.edbv();
	}

	public DocumentContext ResolveLayout()
	{
		// The owner document's Context must be a CreationContext, or this cast throws.
		return ((CreationContext)element.OwnerDocument.Context).gqxj().gqyb(this.document);
	}

	public void Dispose()
	{
		if (response != null)
		{
			response.Dispose();
			response = null;
		}

		if (document != null)
		{
			document.Dispose();
			document = null;
		}

		element = null;
	}
}
