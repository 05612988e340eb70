/*
 * Writes an event's six values as integer-value elements. WriteAll fixes the order: data, text,
 * double click, XFMod, drop and multi-drop. Every value except double click is always written.
 */
using Aspose.Diagram;

/// <summary>
/// Writes the cells of an Event element
/// </summary>
internal sealed class EventWriter {
	private Event theEvent;
	private XmlStreamWriter writer;

	internal EventWriter(Event e, XmlStreamWriter w) {
		theEvent = e;
		writer = w;
	}

	/// <summary>
	/// Write content of element
	/// </summary>
	internal void WriteAll() {
		WriteData();
		WriteText();
		WriteDoubleClick();
		WriteXFMod();
		WriteDrop();
		WriteMultiDrop();
	}

	internal void WriteData() {
		writer.WriteIntValueElement(StringTable.GetString2(-231451296), theEvent.TheData);
	}

	internal void WriteText() {
		writer.WriteIntValueElement(StringTable.GetString2(-231451274), theEvent.TheText);
	}

	/// <summary>
	/// Double click is the only value skipped when it holds its default. The other five are written
	/// even when they are default.
	/// </summary>
	internal void WriteDoubleClick() {
		if (!theEvent.EventDblClick.IsDefault)
			writer.WriteIntValueElement(StringTable.GetString2(-231451324), theEvent.EventDblClick);
	}

	internal void WriteXFMod() {
		writer.WriteIntValueElement(StringTable.GetString2(-231451312), theEvent.EventXFMod);
	}

	internal void WriteDrop() {
		writer.WriteIntValueElement(StringTable.GetString2(-231451359), theEvent.EventDrop);
	}

	internal void WriteMultiDrop() {
		writer.WriteIntValueElement(StringTable.GetString2(-231451343), theEvent.EventMultiDrop);
	}
}
