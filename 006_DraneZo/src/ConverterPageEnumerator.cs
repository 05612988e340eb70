/*
 * Presents the pages of several PdfConverters as one sequence, creating each converter when
 * enumeration first reaches it unless it is already loaded. pageIndex counts pages across all
 * converters, and pageOffsets holds each converter's first global index. Reset must run before the
 * first MoveNext so that both indices start at -1. A bound viewer is told whenever enumeration
 * moves to another converter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Printing;

internal abstract class ConverterPageEnumerator : IPageEnumerator, IEnumerable<Page>, IEnumerable, IEnumerator<Page>, IEnumerator, IDisposable, IViewerBinder
{
	private readonly PdfConverter[] converters;

	private readonly int[] pageOffsets;

	private int pageIndex;

	private int converterIndex;

	private int? totalPages;

	private PdfViewer viewer;

	public Page Current
	{
		get
		{
			Document document = converters[converterIndex].Document;
			// Local pages are one-based: with offsets {0, 5}, global index 6 in converter 1 gives
			// 6 - 5 + 1 = 2.
			int arg = pageIndex - pageOffsets[converterIndex] + 1;
			return document.Pages.hkcb(arg);
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}

	protected ConverterPageEnumerator(int count)
	{
		converters = new PdfConverter[count];
		pageOffsets = new int[count];
	}

	protected abstract PdfConverter CreateConverter(int index);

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
		pageIndex++;
		// A converter covers global indices from its offset to offset + PageCount - 1. With three
		// pages at offset 0, index 3 moves on to the next converter.
		if (converterIndex < 0 || pageIndex > converters[converterIndex].PageCount + pageOffsets[converterIndex] - 1)
		{
			converterIndex++;
			if (converterIndex >= converters.Length)
			{
				return false;
			}
			if (converters[converterIndex] == null)
			{
				LoadConverter(converterIndex);
			}
			viewer?.hhht(converters[converterIndex]);
		}
		return true;
	}

	public void Reset()
	{
		pageIndex = -1;
		converterIndex = -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetPageCount()
	{
		return pageIndex + 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCurrentIndex()
	{
		return totalPages.GetValueOrDefault();
	}

	public void PrintPages(PrintRange range, int fromPage, int toPage)
	{
		Reset();
	}

	protected void LoadConverter(int index)
	{
		PdfConverter pdfConverter = CreateConverter(index);
		converters[index] = pdfConverter;
		// Offsets build on the previous converter, so loading must go in index order: offset 0
		// plus five pages gives 5.
		pageOffsets[index] = ((index > 0) ? (pageOffsets[index - 1] + converters[index - 1].PageCount) : 0);
		totalPages = totalPages.GetValueOrDefault() + pdfConverter.PageCount;
	}

	public void BindViewer(PdfViewer pdfViewer)
	{
		viewer = pdfViewer;
	}

	public void Dispose()
	{
		PdfConverter[] array = converters;
		for (int i = 0; i < array.Length; i++)
		{
			array[i]?.Dispose();
		}
	}
}
