/// <summary>
/// Serializes one arc segment to XML through the supplied writer: WriteArcTo opens an element,
/// writes a fixed attribute and the IX and Del attributes, emits the X, Y and bulge (field A)
/// values as child elements in that order, and then closes the element.
/// </summary>
internal sealed class ArcToWriter
{
	private Aspose.Diagram.ArcTo arcTo;

	private XmlStreamWriter writer;

	internal ArcToWriter(Aspose.Diagram.ArcTo arc, XmlStreamWriter xmlWriter)
	{
		arcTo = arc;
		writer = xmlWriter;
	}

	internal void WriteArcTo()
	{
		writer.StartElement(StringTable.GetString2(-231419251));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231420747));
		writer.WriteAttribute(StringTable.GetString2(-231419198), arcTo.IX);
		writer.WriteAttribute(StringTable.GetString2(-231419205), arcTo.Del);
		WriteX();
		WriteY();
		WriteBulge();
		writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), arcTo.X);
	}

	internal void WriteY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), arcTo.Y);
	}

	internal void WriteBulge()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), arcTo.A);
	}
}
