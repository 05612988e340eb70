/*
 * Serializes one field's settings as an XML element. WriteFields opens the element, writes the
 * field's IX as an attribute, then writes the value, format, type, UI category, UI code, UI
 * format, calendar and object kind as children in that fixed order, and closes the element last.
 * Each child is read from one property of the wrapped field. It is written as a plain value, an
 * integer value, or a formula together with its enum value cast to int.
 */
using System;
using Aspose.Diagram;


using System;
using System.Xml.XPath;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;

internal sealed class FieldWriter
{
	private Field field;

	private XmlStreamWriter writer;

	internal FieldWriter(Field field, XmlStreamWriter writer)
	{
		this.field = field;
		this.writer = writer;
	}

	internal void WriteFields()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.field.IX);
		// WriteEditMode is not called in this sequence, so edit mode does not appear in the
		// element that WriteFields produces.
		this.WriteValue();
		this.WriteFormat();
		this.WriteType();
		this.WriteUICategory();
		this.WriteUICode();
		this.WriteUIFormat();
		this.WriteCalendar();
		this.WriteObjectKind();
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteValue()
	{
		this.writer.WriteValueElementNamed(StringTable.GetString2(-231412614), this.field.Value);
	}

	internal void WriteEditMode()
	{
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412658), this.field.EditMode);
	}

	internal void WriteFormat()
	{
		this.writer.WriteValueElementNamed(StringTable.GetString2(-231412643), this.field.Format);
	}

	internal void WriteType()
	{
		// Type, Calendar and ObjectKind each pass both their formula and their enum value, so the
		// formula and the value are written together.
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412324), this.field.Type.Ufe, (int)this.field.Type.Value);
	}

	internal void WriteUICategory()
	{
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412654), this.field.UICat);
	}

	internal void WriteUICode()
	{
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412698), this.field.UICod);
	}

	internal void WriteUIFormat()
	{
		this.writer.WriteIntValueElement(StringTable.GetString2(-231412678), this.field.UIFmt);
	}

	internal void WriteCalendar()
	{
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412722), this.field.Calendar.Ufe, (int)this.field.Calendar.Value);
	}

	internal void WriteObjectKind()
	{
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412707), this.field.ObjectKind.Ufe, (int)this.field.ObjectKind.Value);
	}
}
