/*
 * Writes a Foreign shape's image offset X, offset Y, width and height as double-valued elements to
 * an XmlStreamWriter. WriteAll emits them in that order.
 */
using Aspose.Diagram;

internal sealed class ForeignImageWriter
{
	/// <summary>
	/// Only stores the references; nothing is written until WriteAll or a single Write method is
	/// called.
	/// </summary>
	internal ForeignImageWriter(Foreign foreign, XmlStreamWriter writer)
	{
		this.foreign = foreign;
		this.writer = writer;
	}

	internal void WriteAll()
	{
		this.WriteOffsetX();
		this.WriteOffsetY();
		this.WriteWidth();
		this.WriteHeight();
	}

	internal void WriteOffsetX()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231455786), this.foreign.ImgOffsetX);
	}

	internal void WriteOffsetY()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231455833), this.foreign.ImgOffsetY);
	}

	internal void WriteWidth()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231455824), this.foreign.ImgWidth);
	}

	internal void WriteHeight()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231455865), this.foreign.ImgHeight);
	}

	private Foreign foreign;

	private XmlStreamWriter writer;
}
