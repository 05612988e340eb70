/*
 * Writes indexed entries to a stream, noting each entry's stream position under its index, and
 * later writes a table of those positions. AddEntry calls must come before WriteXref, since the
 * table holds only offsets recorded so far.
 */
using System.IO;

internal sealed class ContentWriter3 : PdfWriter2 {
	private readonly IntKeySortedList offsets;

	public ContentWriter3(Stream stream) : base(stream) {
		offsets = new IntKeySortedList();
		// Slot 0 is seeded with offset 0, so the count written by WriteXref includes it, while the
		// loop there starts at 1 and does not list it.
		offsets.Add(0, 0);
	}

	public int GetEntryCount() {
		return offsets.Count();
	}

	public void AddEntry(IndexedItem6 value) {
		// The position is read before anything is written, so it marks where this entry's text
		// begins.
		offsets.Add(value.GetIndex(), (int)GetStream().Position);
		WriteFormattedWithEndToken(StringDecoder2.GetString(1580248991), ValueConverter5.FormatInteger(value.GetIndex()));
	}

	public void WriteTrailer() {
		WriteEndToken();
		WriteWithEndToken(StringDecoder2.GetString(1580249007));
	}

	public int WriteXref() {
		int position = (int)GetStream().Position;
		WriteWithEndToken(StringDecoder2.GetString(1580468544));
		WriteFormattedWithEndToken(StringDecoder2.GetString(1580248994), ValueConverter5.FormatInteger(offsets.Count()));
		WriteWithEndToken(StringDecoder2.GetString(1580249014));
		// Starting at 1 skips the seeded slot 0, so one line is written per AddEntry call.
		for (int i = 1; i < offsets.Count(); i++) {
			WriteFormattedWithEndToken(StringDecoder2.GetString(1580248665), ValueConverter5.FormatIntPlain((int)offsets.GetValueAt(i)));
		}
		// Returns the position where the table began, not where it ended.
		return position;
	}
}
