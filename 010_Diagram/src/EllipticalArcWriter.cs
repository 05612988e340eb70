/*
 * Writes one elliptical-arc row as an XML element. WriteArc opens the element, adds a constant
 * attribute and the row's IX and Del attributes, then writes six double-valued children in the
 * fixed order X, Y, A, B, C, D, and closes the element. Each per-value writer is internal and
 * emits only its own child.
 */
using Aspose.Diagram;

internal sealed class EllipticalArcWriter
{
	private EllipticalArcTo arc;
	private XmlStreamWriter writer;

	internal EllipticalArcWriter(EllipticalArcTo arc, XmlStreamWriter writer)
	{
		this.arc = arc;
		this.writer = writer;
	}

	internal void WriteArc()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231450932));
		this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.arc.IX);
		this.writer.WriteAttribute(StringTable.GetString2(-231419205), this.arc.Del);
		// The children come after every attribute because XML attributes must be written before
		// any child content of the element.
		this.WriteX();
		this.WriteY();
		this.WriteA();
		this.WriteB();
		this.WriteC();
		this.WriteD();
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), this.arc.X);
	}

	internal void WriteY()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), this.arc.Y);
	}

	internal void WriteA()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), this.arc.A);
	}

	internal void WriteB()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), this.arc.B);
	}

	internal void WriteC()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231422198), this.arc.C);
	}

	internal void WriteD()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231421462), this.arc.D);
	}
}
