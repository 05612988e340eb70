/*
 * Writes an XForm1D's begin and end coordinates as four double-valued elements through an
 * XmlStreamWriter; WriteAll emits BeginX, BeginY, EndX and EndY in that order, and each single
 * writer can also be called alone.
 */
using Aspose.Diagram;

internal sealed class LineEndpointWriter
{
	private XForm1D xform;
	private XmlStreamWriter writer;

	internal LineEndpointWriter(XForm1D xform, XmlStreamWriter writer)
	{
		this.xform = xform;
		this.writer = writer;
	}

	internal void WriteAll()
	{
		WriteBeginX();
		WriteBeginY();
		WriteEndX();
		WriteEndY();
	}

	internal void WriteBeginX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231413438), xform.BeginX);
	}

	internal void WriteBeginY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231413417), xform.BeginY);
	}

	internal void WriteEndX()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231413468), xform.EndX);
	}

	internal void WriteEndY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231413441), xform.EndY);
	}
}
