/*
 * Splits a record's text into styled segments: Split reads the record's data as 4-byte entries,
 * each giving a run start and a style index, and cuts the text from each start to the next, with
 * the last run reaching the end of the text; AddSegment resolves indices against the session's
 * style list.
 */
using System;
using System.Collections;

internal sealed class TextSegment
{
	internal string Text;

	internal CellStyle Style;

	internal int Index;

	internal ma Kind = ma.Default;

	public TextSegment()
	{
	}

	internal static ArrayList Split(SegmentedRecord record, CellStyle defaultStyle, DocumentSession session)
	{
		string text = record.Text;
		byte[] data = record.Data();
		ArrayList segments = new ArrayList();
		int previousStart = -1;
		int previousStyle = -1;
		for (int i = 0; i < data.Length; i += 4)
		{
			int start = NumberFormatter.eex(data, i);
			int styleIndex = NumberFormatter.eex(data, i + 2);
			if (i == 0 && start != 0)
			{
				// If the first run starts past the end of the text, the text is returned as a
				// single segment with that run's style. The end passed is Length, so this
				// segment covers the whole text.
				if (start > text.Length)
				{
					AddSegment(segments, text, 0, text.Length, styleIndex, session);
					return segments;
				}
				// This overload does not clamp; start is known to be within the text here, after
				// the check above.
				AddSegment(segments, text, 0, start, defaultStyle, session);
			}
			if (previousStart != -1)
			{
				AddSegment(segments, text, previousStart, start, previousStyle, session);
			}
			previousStart = start;
			previousStyle = styleIndex;
		}
		// Example: on HelloWorld with entries (0,3) and (5,7), the loop adds [0,5) with style
		// index 3, and this step adds [5,10) with index 7.
		if (previousStart != -1 && previousStart < text.Length)
		{
			AddSegment(segments, text, previousStart, text.Length, previousStyle, session);
		}
		return segments;
	}

	private static void AddSegment(ArrayList segments, string text, int start, int end, CellStyle style, DocumentSession session)
	{
		if (end < start)
		{
			return;
		}
		segments.Add(new TextSegment
		{
			Text = text.Substring(start, end - start),
			Style = style
		});
	}

	private static void AddSegment(ArrayList segments, string text, int start, int end, int styleIndex, DocumentSession session)
	{
		if (start > end)
		{
			return;
		}
		if (start >= text.Length)
		{
			return;
		}
		if (end > text.Length)
		{
			end = text.Length;
		}
		TextSegment segment = new TextSegment();
		segment.Text = text.Substring(start, end - start);
		if (styleIndex < 0)
		{
			segment.Style = null;
		}
		else
		{
			// Indices above 4 are shifted down by one, so index 7 reads item 6 while 0 to 4 are
			// used as given; an index past the list's end falls back to item 0.
			if (styleIndex > 4)
			{
				styleIndex--;
			}
			if (styleIndex >= session.GetItems().ngr().Count)
			{
				segment.Style = (CellStyle)session.GetItems().ngr()[0];
			}
			else
			{
				segment.Style = (CellStyle)session.GetItems().ngr()[styleIndex];
			}
		}
		segments.Add(segment);
	}
}
