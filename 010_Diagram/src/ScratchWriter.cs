/*
 * Serializes one Scratch row as an XML element. It opens the element and writes IX as an
 * attribute. It then emits X and Y through WriteDoubleValueElement and A through D through
 * WriteValueElementNamed, always in that order, before EndEmptyOrFullElement closes it.
 */
using Aspose.Diagram;

internal sealed class ScratchWriter
{
	private Scratch scratch;

	private XmlStreamWriter writer;

	internal ScratchWriter(Scratch scratch, XmlStreamWriter writer)
	{
		this.scratch = scratch;
		this.writer = writer;
	}

	internal void WriteScratch()
	{
		// The element name is the same table string that CharRecordReader maps to index 0.
		writer.StartElement(StringTable.GetString2(-231419251));
		writer.WriteAttribute(StringTable.GetString2(-231419198), scratch.IX);
		this.WriteX();
		this.WriteY();
		this.WriteA();
		this.WriteB();
		this.WriteC();
		this.WriteD();
		writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), scratch.X);
	}

	internal void WriteY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), scratch.Y);
	}

	internal void WriteA()
	{
		writer.WriteValueElementNamed(StringTable.GetString2(-231420797), scratch.A);
	}

	internal void WriteB()
	{
		writer.WriteValueElementNamed(StringTable.GetString2(-231412290), scratch.B);
	}

	internal void WriteC()
	{
		writer.WriteValueElementNamed(StringTable.GetString2(-231422198), scratch.C);
	}

	internal void WriteD()
	{
		writer.WriteValueElementNamed(StringTable.GetString2(-231421462), scratch.D);
	}
}
