/*
 * Writes one XML element for an InfiniteLine. The element is started and given three attributes,
 * IX and Del among them. Then come four double-valued child elements in the order X, Y, A, B, and
 * the element is closed. The WriteX through WriteB helpers write only their own child element, so
 * they must be called while that element is open.
 */
using Aspose.Diagram;

/// <summary>
/// Writes an infinite line XML element to a stream.
/// </summary>
internal sealed class InfiniteLineWriter
{
	private InfiniteLine line;
	private XmlStreamWriter writer;

	internal InfiniteLineWriter(InfiniteLine e, XmlStreamWriter f)
	{
		line = e;
		writer = f;
	}

	internal void WriteContent()
	{
		writer.StartElement(StringTable.GetString2(-231419251));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466475));
		writer.WriteAttribute(StringTable.GetString2(-231419198), line.IX);
		writer.WriteAttribute(StringTable.GetString2(-231419205), line.Del);
		WriteX();
		WriteY();
		WriteA();
		WriteB();
		// This closes the element opened by StartElement above; it must come after all four child
		// writes.
		writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), line.X);
	}

	internal void WriteY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), line.Y);
	}

	internal void WriteA()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), line.A);
	}

	internal void WriteB()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), line.B);
	}
}
