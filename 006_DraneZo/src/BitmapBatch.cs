/*
 * Queues bitmaps and later writes them out through a document writer. Each entry gets a name made
 * from a decoded prefix and a running counter, and Enqueue returns the writer's handle for that
 * name at once, before any image data is written. Flush writes every entry not yet written as a
 * content object, plus a separate mask object when the bitmap has an alpha pixel format and an
 * empty background. It then disposes the bitmap. SubmitEntries lists each name and mask name in
 * one section. Entries stay in the list after Flush until Reset clears them and restarts the
 * counter.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class BitmapBatch
{
	private sealed class BatchEntry
	{
		private readonly BitmapBatch owner;

		internal Bitmap bitmap;

		internal string name;

		internal string maskName;

		internal Color background;

		internal string format;

		internal bool written;

		internal BatchEntry(BitmapBatch owner, Bitmap bitmap, Color background, string format)
		{
			this.owner = owner;
			this.bitmap = bitmap;
			this.background = background;
			this.format = format;
			// The counter lives on the owning batch, so the first entry gets the prefix plus 0,
			// the next the prefix plus 1, and names stay distinct until Reset sets the counter
			// back to 0.
			string prefix = StringDecoder2.GetString(1580727598);
			int index = owner.nextIndex;
			owner.nextIndex = index + 1;
			name = prefix + index;
			// A mask is made only when the pixel format has alpha and no background color was
			// given. With a non-empty background or an opaque format, maskName stays null and no
			// mask object is written.
			if (Image.IsAlphaPixelFormat(bitmap.PixelFormat) && background.IsEmpty)
				maskName = name + StringDecoder2.GetString(1580228765);
			else
				maskName = null;
			written = false;
		}
	}

	/// <summary>
	/// Kept in enqueue order, which is the order Flush writes and SubmitEntries lists them.
	/// </summary>
	private LinkedList<BatchEntry> entries;

	private PdfDocumentWriter writer;

	private int nextIndex;

	public BitmapBatch(PdfDocumentWriter writer)
	{
		this.writer = writer;
		entries = new LinkedList<BatchEntry>();
	}

	/// <summary>
	/// Later calls to Enqueue, Flush and SubmitEntries use the writer given here.
	/// </summary>
	public void SetHost(PdfDocumentWriter writer)
	{
		this.writer = writer;
	}

	public Handle Enqueue(Bitmap bitmap, Color background, string format)
	{
		BatchEntry entry = new BatchEntry(this, bitmap, background, format);
		entries.AddLast(entry);
		Handle result = writer.CreateName(entry.name);
		return result;
	}

	public void Flush()
	{
		foreach (BatchEntry item in entries)
		{
			// The flag keeps a second Flush from touching an entry again, since its bitmap was
			// disposed after the first write.
			if (!item.written)
			{
				item.written = true;
				// Entries with a mask, or whose format equals the first decoded string, get one
				// filter pair. A format equal to the second string gets another pair. Any other
				// format leaves the first slot null, and all three cases share the same second
				// filter.
				string[] filters = ((!item.format.Equals(StringDecoder2.GetString(1580207624)) && item.maskName == null) ? (item.format.Equals(StringDecoder2.GetString(1580207645)) ? new string[2]
				{
					StringDecoder2.GetString(1580207639),
					StringDecoder2.GetString(1580205302)
				} : new string[2] { null, StringDecoder2.GetString(1580205302) }) : new string[2]
				{
					StringDecoder2.GetString(1580205282),
					StringDecoder2.GetString(1580205302)
				});
				PdfContentWriter content = writer.__nca85de61dbd5f0b7cc04b3a5(item.name);
				content.Write(StringDecoder2.GetString(1580230355), writer.CreateName(StringDecoder2.GetString(1580461630)));
				if (item.maskName != null)
				{
					// The mask is referenced by name through GetOrAddEntry before its own object
					// is written further down.
					content.Write(StringDecoder2.GetString(1580228758), writer.GetOrAddEntry(item.maskName));
				}
				content.DrawImage(item.bitmap, item.background, filters);
				writer.Close3(content);
				if (item.maskName != null)
				{
					PdfContentWriter mask = writer.__nca85de61dbd5f0b7cc04b3a5(item.maskName);
					mask.Write(StringDecoder2.GetString(1580230355), writer.CreateName(StringDecoder2.GetString(1580461630)));
					mask.EmbedImage(item.bitmap, filters);
					writer.Close3(mask);
				}
				item.bitmap.Dispose();
			}
		}
	}

	public int SubmitEntries()
	{
		// With no entries no section is opened, and the method returns 0.
		if (entries.Count > 0)
		{
			SectionWriter5 section = writer.__n6abeb56fcec36c9c1ec634ec(StringDecoder2.GetString(1580205649));
			foreach (BatchEntry item in entries)
			{
				section.Write(item.name, writer.GetOrAddEntry(item.name));
				if (item.maskName != null)
				{
					section.Write(item.maskName, writer.GetOrAddEntry(item.maskName));
				}
			}
			writer.Close3(section);
		}
		return entries.Count;
	}

	public void Reset()
	{
		nextIndex = 0;
		// Entries are dropped whether or not Flush has written them.
		entries.Clear();
	}
}
