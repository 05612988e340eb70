/*
 * Keeps an ordered list of tracks that map integer codes to three-component vectors, parsed from a
 * flat item list and written back as one. Reads take the first track that holds a code, and
 * unknown codes read as defaultValue; writes prefer updating, then extending an existing track,
 * and create a new track only as a last resort.
 */
using System.Collections.Generic;

internal sealed class TrackCollection
{
	private readonly INodeContainer owner;

	private readonly List<TrackEntry> tracks = new List<TrackEntry>();

	private static Vector32 defaultValue = new Vector32(-1000.0, 500.0, 880.0);

	public TrackCollection(INodeContainer boundsBox)
	{
		owner = boundsBox;
	}

	public TrackCollection(IItemList3 widths)
		: this((INodeContainer)widths)
	{
		ParseWidths(widths);
	}

	private void ParseWidths(IItemList3 widths)
	{
		// Each group starts with a code. If the next item passes the __n5a785295b18b9d9dc573f12f
		// check it becomes a ConstantTrack; if it passes the __n6baa377601d9a6363bb04ead check it
		// is an end code followed by three numbers for a BezierTrack; otherwise both items are
		// skipped.
		int i = 0;
		while (i < widths.Count())
		{
			INumericValue first = widths[i++].__n7cd3014c58b48086f2484ecf();
			PdfObject second = widths[i++];
			if (second.__n5a785295b18b9d9dc573f12f())
			{
				tracks.Add(new ConstantTrack(first.GetInt(), second.__n11a3872c28fcfe6b207b95d2()));
				continue;
			}
			if (!second.__n6baa377601d9a6363bb04ead())
			{
				continue;
			}
			INumericValue last = second.__n7cd3014c58b48086f2484ecf();
			INumericValue x = widths[i++].__n7cd3014c58b48086f2484ecf();
			INumericValue y = widths[i++].__n7cd3014c58b48086f2484ecf();
			INumericValue z = widths[i++].__n7cd3014c58b48086f2484ecf();
			tracks.Add(new BezierTrack(first.GetInt(), last.GetInt(), new Vector32(x.GetDouble(), y.GetDouble(), z.GetDouble())));
		}
	}

	public Vector32 GetValue(int charCode)
	{
		Vector32 empty = default(Vector32);
		for (int i = 0; i < tracks.Count; i++)
		{
			TrackEntry track = tracks[i];
			Vector32 entry = ((IArrayAccessor)track).GetEntry(charCode);
			empty = entry;
			// A track that holds the code but gives an entry whose afzc is 0 is passed over, so a
			// later track or defaultValue wins.
			if (((IArrayAccessor)track).Exists(charCode) && empty.afzc != 0.0)
			{
				return empty;
			}
		}
		return defaultValue;
	}

	public bool HasValueAt(int charCode)
	{
		for (int i = 0; i < tracks.Count; i++)
		{
			if (((IArrayAccessor)tracks[i]).Exists(charCode))
			{
				return true;
			}
		}
		return false;
	}

	public void SetValue(int code, Vector32 value)
	{
		for (int i = 0; i < tracks.Count; i++)
		{
			IArrayAccessor track = tracks[i];
			if (track.TrySetEntry(code, value))
			{
				return;
			}
		}
		// An add is tried only when no track accepts an update; the fallback ConstantTrack starts
		// at code.
		for (int i = 0; i < tracks.Count; i++)
		{
			IArrayAccessor track = tracks[i];
			if (track.TryAdd(code, value))
			{
				return;
			}
		}
		ConstantTrack created = new ConstantTrack(code, PdfObjectFactory.fpya(owner));
		tracks.Add(created);
		((IArrayAccessor)created).TryAdd(code, value);
	}

	public IItemList3 ToSegments()
	{
		IItemList3 list = PdfObjectFactory.fpya(owner);
		for (int i = 0; i < tracks.Count; i++)
		{
			list.AppendRange(tracks[i].ToArray());
		}
		return list;
	}
}
