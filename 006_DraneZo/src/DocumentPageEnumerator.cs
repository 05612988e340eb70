/*
 * Enumerates pages across the given documents, wrapping each in a PdfConverter that is loaded
 * eagerly at construction; null yields an empty sequence.
 */
using System;
using DraneZo;
using DraneZo.Facades;

internal sealed class DocumentPageEnumerator : ConverterPageEnumerator
{
	private readonly Document[] documents;

	public DocumentPageEnumerator(params Document[] docs)
		: base((docs != null) ? docs.Length : 0)
	{
		documents = ((docs != null) ? docs : Array.Empty<Document>());
		// Loading in order keeps each offset based on its predecessor.
		for (int i = 0; i < documents.Length; i++)
		{
			LoadConverter(i);
		}
	}

	protected override PdfConverter CreateConverter(int index)
	{
		return new PdfConverter(documents[index]);
	}
}
