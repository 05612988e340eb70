/*
 * Serializes one Para as an XML element that carries its IX attribute and one child element per
 * property. WriteParagraph fixes the order of the children, so the output order changes only
 * there. Each per-property method writes a single child element from the matching Para value.
 */
using System;
using Aspose.Diagram;

internal sealed class ParagraphWriter
{
	internal ParagraphWriter(Para paragraph, XmlStreamWriter writer)
	{
		this.paragraph = paragraph;
		this.writer = writer;
	}

	internal void WriteParagraph()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.paragraph.IX);
		this.WriteIndentFirst();
		this.WriteIndentLeft();
		this.WriteIndentRight();
		this.WriteSpaceLine();
		this.WriteSpaceBefore();
		this.WriteHorizontalAlign();
		this.WriteSpaceAfter();
		this.WriteBullet();
		this.WriteBulletString();
		this.WriteBulletFont();
		this.WriteBulletFontSize();
		this.WriteNoop();
		this.WriteTextPosAfterBullet();
		this.WriteFlags();
		// Closes the element opened by StartElement, so every Write call above must happen between
		// these two.
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteIndentFirst()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412013), this.paragraph.IndFirst);
	}

	internal void WriteIndentLeft()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412062), this.paragraph.IndLeft);
	}

	internal void WriteIndentRight()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412048), this.paragraph.IndRight);
	}

	internal void WriteSpaceLine()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412089), this.paragraph.SpLine);
	}

	internal void WriteSpaceBefore()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412076), this.paragraph.SpBefore);
	}

	internal void WriteSpaceAfter()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412373), this.paragraph.SpAfter);
	}

	internal void WriteHorizontalAlign()
	{
		// Formula elements carry both the cell's Ufe and its enum value cast to int; WriteBullet
		// uses the same shape.
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412359), this.paragraph.HorzAlign.Ufe, (int)this.paragraph.HorzAlign.Value);
	}

	internal void WriteBullet()
	{
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412407), this.paragraph.Bullet.Ufe, (int)this.paragraph.Bullet.Value);
	}

	internal void WriteBulletString()
	{
		this.writer.WriteStrValueElement(StringTable.GetString2(-231412386), this.paragraph.BulletStr);
	}

	internal void WriteBulletFont()
	{
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412434), this.paragraph.BulletFont);
	}

	/// <summary>
	/// Writes nothing, so its place in WriteParagraph produces no output.
	/// </summary>
	public void WriteNoop()
	{
	}

	internal void WriteBulletFontSize()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412480), this.paragraph.BulletFontSize);
	}

	internal void WriteTextPosAfterBullet()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412243), this.paragraph.TextPosAfterBullet);
	}

	internal void WriteFlags()
	{
		// Flags are written as an integer value element, last among the children.
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412234), this.paragraph.Flags);
	}

	private Para paragraph;

	private XmlStreamWriter writer;
}
