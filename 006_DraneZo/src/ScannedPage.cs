/*
 * Page source that accepts a stream only when a marker appears in its first eleven lines, and that
 * takes a fixed page size from a bounding-box line found there. Once a box is found,
 * hasBoundingBox makes every index report that one size and makes IsSkipped return true; otherwise
 * sizes come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class ScannedPage : DocumentParser2
{
	private bool hasBoundingBox = false;

	internal ScannedPage(string title, string path, Stream stream, int mode)
		: base(title, path)
	{
		ParseStream(stream, mode);
	}

	private ScannedPage(string title, string path, List<SizedItem> pathElements, List<Size> imageSizes)
		: base(title, path, pathElements, imageSizes)
	{
	}

	internal override void __n5dc507b22cb59adfcec02c25(Stream stream)
	{
		bool found = false;
		stream.Position = 0L;
		StreamReader streamReader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
		// Reads at most 11 lines. Finding the box line ends the scan, so a marker placed after it
		// is never seen and the stream is rejected.
		for (int i = 0; i <= 10; i++)
		{
			string text = streamReader.ReadLine();
			if (text == null)
			{
				break;
			}
			if (text.Contains(StringDecoder2.GetString(1579588164)))
			{
				found = true;
			}
			if (!text.StartsWith(StringDecoder2.GetString(1579588182)))
			{
				continue;
			}
			SetDimensions(ParseBox(text.Substring(13).Trim()).Size);
			hasBoundingBox = true;
			break;
		}
		if (!found)
		{
			throw new ArgumentException();
		}
	}

	internal override bool IsSkipped()
	{
		return hasBoundingBox;
	}

	/// <summary>
	/// Splits on single spaces and keeps only tokens that parse as integers. "0 0 612 792" gives a
	/// 612 by 792 size; fewer than four integers yield an empty rectangle.
	/// </summary>
	private Rectangle ParseBox(string text)
	{
		string[] parts = text.Split(' ');
		List<int> list = new List<int>();
		foreach (string s in parts)
		{
			if (int.TryParse(s, out var result))
			{
				list.Add(result);
			}
		}
		if (list.Count < 4)
		{
			return default(Rectangle);
		}
		return Rectangle.FromLTRB(list[0], list[1], list[2], list[3]);
	}

	internal override string GetSourceName()
	{
		return StringDecoder2.GetString(1579583549);
	}

	internal override List<SizedItem> ParsePages(Stream stream, int count)
	{
		return DocumentReader.GetPageSizes(stream, count);
	}

	internal override Size GetSizeAt(int index)
	{
		if (hasBoundingBox)
		{
			return GetDimensions();
		}
		return base.GetSizeAt(index);
	}

	/// <summary>
	/// The copy keeps the page lists, the box flag and the stored dimensions, so it reports the
	/// same sizes.
	/// </summary>
	internal ScannedPage Clone()
	{
		ScannedPage obj = new ScannedPage(GetName(), GetName8(), GetPages(), GetPageSizes())
		{
			hasBoundingBox = hasBoundingBox
		};
		obj.SetDimensions(GetDimensions());
		return obj;
	}
}
