/*
 * Merges a PDF stream according to MergeOptions and builds page-range boundary arrays from split
 * pages. Merge rejects any other descriptor type, then passes format, name and pages to MergeWhole
 * or MergeParts by mode.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Merger.Exceptions;

internal partial class PdfMerger : DocumentProcessor
{
	public PdfMerger()
	{
	}

	public EntryCollection Merge(Stream stream, FileDescriptor descriptor)
	{
		MergeOptions options = descriptor as MergeOptions;
		if (options == null)
		{
			throw new GalnoRasMergerException(string.Format(ResourceStrings.GetString(-1934668086), descriptor.GetType()));
		}
		if (options.GetMode() == MergeMode.Whole)
		{
			return MergeWhole(stream, options.GetFormat(), options.GetName(), options.GetPages().ToArray());
		}
		return MergeParts(stream, options.GetFormat(), options.GetName(), options.GetPages().ToArray());
	}

	internal static int[] GetOneBasedRanges(int[] pages, int pageCount)
	{
		return GetRanges(pages, pageCount, true);
	}

	internal static int[] GetZeroBasedRanges(int[] pages, int pageCount)
	{
		return GetRanges(pages, pageCount, false);
	}

	private static int[] GetRanges(int[] pages, int pageCount, bool oneBased)
	{
		int offset = 0;
		if (oneBased)
		{
			offset = 1;
		}
		List<int> ranges = new List<int>();
		// Boundaries start at one minus the offset, and pages of 1 or below are skipped; pages
		// [3,5] with count 7 give [0,2,4,7] one-based and [1,3,5,8] zero-based.
		ranges.Add(1 - offset);
		foreach (int page in pages)
		{
			if (page > 1)
			{
				ranges.Add(page - offset);
			}
		}
		// Only the last page entry is compared with pageCount.
		if (pages[pages.Length - 1] > pageCount)
		{
			throw new GalnoRasMergerException(ResourceStrings.GetString(-1934668110));
		}
		if (oneBased)
		{
			ranges.Add(pageCount);
		}
		else
		{
			ranges.Add(pageCount + 1);
		}
		return ranges.ToArray();
	}
}
