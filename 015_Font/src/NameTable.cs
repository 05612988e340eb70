/*
 * Exposes the segments of a SegmentBuffer as ASCII strings that can be read, replaced, appended
 * and removed, and caches the buffer's serialized bytes. The constructor subscribes to the
 * buffer's change event, so any change clears the cache and the next GetSerializedBytes call
 * rebuilds it.
 */
using Aspose.Font;
using System;
using System.IO;
using System.Text;

internal sealed class NameTable : StringTableBase
{
	private SegmentBuffer source;
	private byte[] cachedBytes;

	public NameTable(SegmentBuffer iFont)
	{
		source = iFont;
		source.AddChangedHandler(new EventHandler(BreakStringsChangedEventHandler));
	}

	public int GetCount() { return source.GetSegmentCount(); }

	public string GetString(int index)
	{
		int first, length;
		source.GetSegmentRange(index, out first, out length);
		// A zero-length segment reads back as null, so an empty string stored with SetString
		// returns null.
		if (length != 0)
			return Encoding.ASCII.GetString(source.GetData(), first, length);
		else
			return null;
	}

	public void SetString(string name, int index)
	{
		// Encoding.ASCII turns any non-ASCII character into '?'.
		source.ReplaceSegment(Encoding.ASCII.GetBytes(name), index);
	}

	public void AppendString(string name)
	{
		source.AppendSegment(Encoding.ASCII.GetBytes(name));
	}

	public byte[] GetSerializedBytes()
	{
		// Built once and reused until the change handler clears it, so every caller gets the same
		// array.
		if (cachedBytes == null)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryStreamWriter stream = new BinaryStreamWriter(ms, false))
				{
					new BlockSerializer(stream).doj(source);
				}
				cachedBytes = ms.ToArray();
			}
		}
		return cachedBytes;
	}

	public string this[int index]
	{
		get { return GetString(index); }
		set { SetString(value, index); }
	}

	public void AppendNumber(int index)
	{
		source.RemoveSegment(index);
	}

	/// <summary>
	/// Clears the cached bytes when the source data changes.
	/// </summary>
	/// <param name="sender">the source of the event</param>
	/// <param name="args">any arguments for the event</param>
	private void BreakStringsChangedEventHandler(object sender, EventArgs args)
	{
		cachedBytes = null;
	}
}
