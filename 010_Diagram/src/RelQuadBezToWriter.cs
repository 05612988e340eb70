/*
 * Writes one RelQuadBezTo geometry row as XML: an element with a fixed attribute and the IX and
 * Del attributes, then X, Y, A and B as double-valued child elements.
 */
using Aspose.Diagram;

sealed class RelQuadBezToWriter
{
	private RelQuadBezTo relQuadBezTo;
	private XmlStreamWriter writer;

	internal RelQuadBezToWriter(RelQuadBezTo relQuadBezTo, XmlStreamWriter writer)
	{
		this.relQuadBezTo = relQuadBezTo;
		this.writer = writer;
	}

	internal void WriteGeometry()
	{
		// The attributes are written before WriteX so they land on the open start tag.
		// EndEmptyOrFullElement closes the element.
		writer.StartElement(StringTable.GetString2(-231419251));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466347));
		writer.WriteAttribute(StringTable.GetString2(-231419198), relQuadBezTo.IX);
		writer.WriteAttribute(StringTable.GetString2(-231419205), relQuadBezTo.Del);
		WriteX();
		WriteY();
		WriteA();
		WriteB();
		writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), relQuadBezTo.X);
	}

	internal void WriteY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), relQuadBezTo.Y);
	}

	internal void WriteA()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), relQuadBezTo.A);
	}

	internal void WriteB()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), relQuadBezTo.B);
	}

}
