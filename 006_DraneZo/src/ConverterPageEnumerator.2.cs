/*
 * Walks the pages of several converters as one zero-based global page sequence, loading each
 * converter through the abstract factory only when the walk first reaches it. pageOffsets holds
 * the global index of each converter's first page. The object is its own enumerator, so
 * GetEnumerator hands out this shared position. Reset, which PrepareForPrint calls, must set both
 * indices to -1 before the first MoveNext, because the constructor leaves them at 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Printing;

internal abstract class ConverterPageEnumerator : abnm, IEnumerable<Page>, IEnumerator<Page>, IDisposable, IEnumerator, IViewerBinder
{
	private readonly PdfConverter[] converters;

	private readonly int[] pageOffsets;

	private int currentPage;

	private int currentConverter;

	private int? totalPages;

	private PdfViewer viewer;

	protected abstract PdfConverter __ne60825c9feb9debfe470d2a0(int index);

	public IEnumerator<Page> GetEnumerator()
	{
		return this;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public bool MoveNext()
	{
		if (converters.Length == 0)
		{
			return false;
		}

		currentPage++;
		// Moves to the next converter once the index passes the current one's last page. For
		// example, with 3 pages at offset 0 the last index is 2, so currentPage 3 moves on. A
		// negative currentConverter covers the first call after Reset.
		if (currentConverter < 0 || currentPage > converters[currentConverter].PageCount + pageOffsets[currentConverter] - 1)
		{
			currentConverter++;
			if (currentConverter >= converters.Length)
			{
				return false;
			}

			if (converters[currentConverter] == null)
			{
				LoadConverter(currentConverter);
			}

			if (viewer != null)
			{
				viewer.hfog(converters[currentConverter]);
			}
		}

		return true;
	}

	public void Reset()
	{
		currentPage = -1;
		currentConverter = -1;
	}

	public Page Current
	{
		get
		{
			Document document = converters[currentConverter].Document;
			int offset = pageOffsets[currentConverter];
			// Turns the global index into a 1-based page number: offset 3 and currentPage 4 give
			// page 2.
			int pageNumber = currentPage - offset + 1;
			return document.Pages.hihi(pageNumber);
		}
	}

	object IEnumerator.Current => Current;

	[System.Runtime.CompilerServices.SpecialName]
	public int GetNextPageIndex()
	{
		return currentPage + 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int __nb26effd7cf9e8c7d853c82a8()
	{
		return totalPages ?? 0;
	}

	public void PrepareForPrint(PrintRange range, int fromPage, int toPage)
	{
		Reset();
	}

	protected ConverterPageEnumerator(int count)
	{
		converters = new PdfConverter[count];
		pageOffsets = new int[count];
	}

	protected void LoadConverter(int index)
	{
		PdfConverter pdfConverter = (converters[index] = __ne60825c9feb9debfe470d2a0(index));
		// Needs converter index-1 to be loaded already, which the in-order walk ensures.
		pageOffsets[index] = ((index <= 0) ? 0 : (pageOffsets[index - 1] + converters[index - 1].PageCount));
		totalPages = totalPages.GetValueOrDefault() + pdfConverter.PageCount;
	}

	public void SetViewer(PdfViewer value)
	{
		viewer = value;
	}

	public void Dispose()
	{
		PdfConverter[] array = converters;
		foreach (PdfConverter pdfConverter in array)
		{
			pdfConverter?.Dispose();
		}
	}
}
