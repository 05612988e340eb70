/*
 * Writes one RelLineTo as an XML element. It opens the element, writes a fixed attribute pair and
 * then the IX and Del attributes. It then writes child value elements for X and Y and closes with
 * EndEmptyOrFullElement.
 */
using Aspose.Diagram;

internal sealed class RelLineToWriter2
{
	private RelLineTo relLineTo;

	private XmlStreamWriter writer;

	internal RelLineToWriter2(RelLineTo e, XmlStreamWriter f)
	{
		this.relLineTo = e;
		this.writer = f;
	}

	internal void WriteRelLineTo()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466491));
		this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.relLineTo.IX);
		this.writer.WriteAttribute(StringTable.GetString2(-231419205), this.relLineTo.Del);
		// X and Y are child elements, so they are written only after all the attributes.
		this.WriteX();
		this.WriteY();
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), this.relLineTo.X);
	}

	internal void WriteY()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), this.relLineTo.Y);
	}
}
