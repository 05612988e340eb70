/*
 * Serializes the workbook's code-name data into an XML part: a root element with three attributes,
 * a counted list of all entries, an optional list of string values, per-entry child nodes and two
 * optional range groups. WriteContent drives the order, and the private WriteNode overloads call
 * each other to descend from entries to nested records and cell positions. Each element opened
 * with WriteSimpleElement is closed by a matching WriteFullEndElement in the same method, and
 * attributes are written before any child element of the element they belong to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

#nullable disable

internal sealed class SheetXmlWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TableStyles tableStyles;
	
	internal SheetXmlWriter(ExportContext7 exportContext)
	{
		context = exportContext;
		tableStyles = exportContext.camw.Worksheets.cjce;
	}
	
	internal override int Priority()
	{
		return 0x62;
	}
	
	/// <summary>
	/// The standalone declaration is set before the root element is opened, and the root's
	/// attributes are written before WriteNode adds children.
	/// </summary>
	internal override void WriteContent(XmlStreamWriter outStr)
	{
		outStr.WriteStandalone(true);
		outStr.WriteSimpleElement(StringTable.xjd(-301352213));
		outStr.WriteEscapedAttribute(StringTable.xjd(-301380479), context.caor.abjl());
		outStr.WriteEscapedAttribute(StringTable.xjd(-301132238), StringTable.xjd(-301132254));
		outStr.WriteEscapedAttribute(StringTable.xjd(-301132200), StringTable.xjd(-301132209));
		WriteNode(outStr);
		WriteStringValues(outStr);
		// Two passes split the entries by mrl(): kind 1 entries (through bvav) are all written
		// before kind 0 entries (through bvau), whatever their order in Entries, and entries of
		// any other kind write nothing here.
		foreach (SheetEntry wsCodeNameEntry3 in tableStyles.Entries)
		{
			if ((int) wsCodeNameEntry3.mrl() == 1)
				WriteNode(outStr, wsCodeNameEntry3.bvav());
		}
		foreach (SheetEntry wsCodeNameEntry3 in tableStyles.Entries)
		{
			if ((int) wsCodeNameEntry3.mrl() == 0)
				WriteNode(outStr, wsCodeNameEntry3.bvau());
		}
		// Each range group is written only when it is present and non-empty, so no empty wrapper
		// element appears.
		if (tableStyles.KeyTable != null && tableStyles.KeyTable.awxw.Count > 0)
			WriteNode(outStr, tableStyles.KeyTable, StringTable.xjd(-301131903));
		if (tableStyles.ValueTable != null && tableStyles.ValueTable.awxw.Count > 0)
			WriteNode(outStr, tableStyles.ValueTable, StringTable.xjd(-301131786));
		outStr.WriteFullEndElement();
		outStr.WriteNewLineIfIndented();
	}
	
	private void WriteNode(XmlStreamWriter w)
	{
		w.WriteSimpleElement(StringTable.xjd(-301131814));
		// The count attribute is the total number of entries, even though the per-entry nodes
		// written later cover only kinds 0 and 1.
		w.WriteIntAttribute(StringTable.xjd(-301096491), tableStyles.Entries.Count);
		foreach (SheetEntry wsCodeNameEntry in tableStyles.Entries)
		{
			SessionOptions stylesCodeNameEntry = wsCodeNameEntry.bvar;
			w.WriteSimpleElement(StringTable.xjd(-301131826));
			// Optional attributes are omitted rather than written empty: the name only when
			// non-empty, the timeout only when nonzero.
			if (!string.IsNullOrEmpty(stylesCodeNameEntry.GetProfileName()))
				w.WriteEscapedAttribute(StringTable.xjd(-301357850), stylesCodeNameEntry.GetProfileName());
			if (stylesCodeNameEntry.TimeoutMs != 0)
				w.WriteIntAttribute(StringTable.xjd(-301131981), stylesCodeNameEntry.TimeoutMs);
			// Each set flag becomes its own attribute carrying the same constant value. A cleared
			// flag produces no attribute at all, so absence stands for false.
			if (stylesCodeNameEntry.IsFlag1())
				w.WriteAttributeValue(StringTable.xjd(-301132007), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag2())
				w.WriteAttributeValue(StringTable.xjd(-301132022), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag4())
				w.WriteAttributeValue(StringTable.xjd(-301428989), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag8())
				w.WriteAttributeValue(StringTable.xjd(-301127502), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag16())
				w.WriteAttributeValue(StringTable.xjd(-301131909), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag32())
				w.WriteAttributeValue(StringTable.xjd(-301131920), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag64())
				w.WriteAttributeValue(StringTable.xjd(-301131935), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag128())
				w.WriteAttributeValue(StringTable.xjd(-301131947), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag256())
				w.WriteAttributeValue(StringTable.xjd(-301132613), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag512())
				w.WriteAttributeValue(StringTable.xjd(-301132632), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag1024())
				w.WriteAttributeValue(StringTable.xjd(-301132644), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag2048())
				w.WriteAttributeValue(StringTable.xjd(-301132550), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag4096())
				w.WriteAttributeValue(StringTable.xjd(-301132561), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag8192())
				w.WriteAttributeValue(StringTable.xjd(-301132590), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag16384())
				w.WriteAttributeValue(StringTable.xjd(-301132743), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag32768())
				w.WriteAttributeValue(StringTable.xjd(-301132747), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag65536())
				w.WriteAttributeValue(StringTable.xjd(-301132764), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag131072())
				w.WriteAttributeValue(StringTable.xjd(-301132779), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag262144())
				w.WriteAttributeValue(StringTable.xjd(-301132677), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag524288())
				w.WriteAttributeValue(StringTable.xjd(-301132684), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag1048576())
				w.WriteAttributeValue(StringTable.xjd(-301132711), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag2097152())
				w.WriteAttributeValue(StringTable.xjd(-301132723), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag4194304())
				w.WriteAttributeValue(StringTable.xjd(-301132367), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag268435456())
				w.WriteAttributeValue(StringTable.xjd(-301132372), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag536870912())
				w.WriteAttributeValue(StringTable.xjd(-301132385), StringTable.xjd(-301362082));
			if (stylesCodeNameEntry.IsFlag1073741824())
				w.WriteAttributeValue(StringTable.xjd(-301132406), StringTable.xjd(-301362082));
			w.WriteFullEndElement();
		}
		w.WriteFullEndElement();
	}
	
	private void WriteStringValues(XmlStreamWriter w)
	{
		// Returns before opening any element when there are no string values.
		if (tableStyles.StringValues == null || tableStyles.StringValues.Count == 0)
			return;
		w.WriteSimpleElement(StringTable.xjd(-301132293));
		w.WriteIntAttribute(StringTable.xjd(-301096491), tableStyles.StringValues.Count);
		foreach (string qName in tableStyles.StringValues)
		{
			w.WriteSimpleElement(StringTable.xjd(-301457276));
			w.WriteEscapedAttribute(StringTable.xjd(-301452720), qName);
			w.WriteFullEndElement();
		}
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, ValidationRecord2 conditionalFormattingCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301132307));
		w.WriteAttributeValue(StringTable.xjd(-301357850), conditionalFormattingCodeName.bvas());
		w.WriteIntAttribute(StringTable.xjd(-301096491), conditionalFormattingCodeName.aweq.Count);
		foreach (ReaderBase cfCodeName in conditionalFormattingCodeName.aweq)
			WriteNode(w, cfCodeName);
		// The stored string goes out through WriteRawString after the child nodes, so it is the
		// last content inside the element.
		w.WriteRawString(conditionalFormattingCodeName.awep);
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, ReaderBase cfCodeName)
	{
		// Opens three nested elements. The type attribute and any content go on the innermost one,
		// and all three are closed at the end.
		w.WriteSimpleElement(StringTable.xjd(-301132336));
		w.WriteSimpleElement(StringTable.xjd(-301125070));
		w.WriteSimpleElement(StringTable.xjd(-301125075));
		// The reader kind selects the concrete type to cast to; a kind outside 0–2 leaves the
		// three nested elements empty.
		switch (cfCodeName.CreateReader())
		{
			case (EntryKind) 0:
				NamedStringPair hcfForumLa = (NamedStringPair) cfCodeName;
				// Kind 0 takes its type attribute from Primary and writes Secondary as raw
				// content.
				w.WriteAttributeValue(StringTable.xjd(-301081109), hcfForumLa.Primary);
				w.WriteRawString(hcfForumLa.Secondary);
				break;
			case (EntryKind) 1:
				ValueKindProvider cfvoForumLa = (ValueKindProvider) cfCodeName;
				w.WriteAttributeValue(StringTable.xjd(-301081109), StringTable.xjd(-301132337));
				w.WriteSimpleElement(StringTable.xjd(-301132518));
				w.WriteIntAttribute(StringTable.xjd(-301453147), cfvoForumLa.acze);
				w.WriteFullEndElement();
				break;
			case (EntryKind) 2:
				CopyState2 dxfForumLa = (CopyState2) cfCodeName;
				w.WriteAttributeValue(StringTable.xjd(-301081109), StringTable.xjd(-301132533));
				w.WriteSimpleElement(StringTable.xjd(-301132442));
				// Each boolean is written as one of two constant strings instead of being omitted
				// when false.
				w.WriteAttributeValue(StringTable.xjd(-301132475), dxfForumLa.anbg ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
				w.WriteAttributeValue(StringTable.xjd(-301110602), dxfForumLa.anbh ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
				w.WriteFullEndElement();
				break;
		}
		w.WriteFullEndElement();
		w.WriteFullEndElement();
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, ObjectList dctCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301110619));
		// Every item gets an element with its boim index and formatted boil flag. BuildNode then
		// selects which record shape to append inside it, and an unknown kind leaves the item with
		// just those two attributes.
		w.WriteIntAttribute(StringTable.xjd(-301096491), dctCodeName.items.Count);
		foreach (CodeConverter dataValidationCodeName in dctCodeName.items)
		{
			w.WriteSimpleElement(StringTable.xjd(-301110645));
			w.WriteIntAttribute(StringTable.xjd(-301110655), dataValidationCodeName.boim);
			w.WriteAttributeValue(StringTable.xjd(-301285976), CodeConverter.FormatFlag(dataValidationCodeName.boil));
			switch (dataValidationCodeName.BuildNode())
			{
				case (RangeKind) 1:
					WriteNode(w, (ChartDataSource) dataValidationCodeName);
					break;
				case (RangeKind) 0:
					WriteNode(w, (CellRecord5) dataValidationCodeName);
					break;
				case (RangeKind) 3:
					WriteNode(w, (CellStyle) dataValidationCodeName);
					break;
				case (RangeKind) 2:
					WriteNode(w, (CellSpan) dataValidationCodeName);
					break;
			}
			w.WriteFullEndElement();
		}
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, CellStyle dvCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301371552));
		if (dvCodeName.asit != 0)
			w.WriteIntAttribute(StringTable.xjd(-301284523), dvCodeName.asit);
		if (dvCodeName.Formula != null)
			w.WriteEscapedAttribute(StringTable.xjd(-301322209), dvCodeName.Formula);
		// asiv is written only when IsFlagOne is set, and IsFlagFour chooses which of two
		// attribute names it goes under.
		if (dvCodeName.IsFlagOne())
		{
			if (dvCodeName.IsFlagFour())
				w.WriteIntAttribute(StringTable.xjd(-301411005), dvCodeName.asiv);
			else
				w.WriteIntAttribute(StringTable.xjd(-301408942), dvCodeName.asiv);
		}
		// RowSpan and asix are formatted with FormatIntVariantL rather than written as plain
		// integers.
		if (dvCodeName.IsFlagEight())
			w.WriteAttributeValue(StringTable.xjd(-301110535), NumberFormatter.FormatIntVariantL(dvCodeName.RowSpan));
		if (dvCodeName.IsFlagSixteen())
			w.WriteAttributeValue(StringTable.xjd(-301110544), NumberFormatter.FormatIntVariantL(dvCodeName.asix));
		if (dvCodeName.IsFlagThirtyTwo())
			w.WriteAttributeValue(StringTable.xjd(-301453147), StringTable.xjd(-301362082));
		if (dvCodeName.IsFlagSixtyFour())
			w.WriteAttributeValue(StringTable.xjd(-301285214), StringTable.xjd(-301362082));
		if (dvCodeName.IsFlagTwoFiftySix())
			w.WriteAttributeValue(StringTable.xjd(-301410804), StringTable.xjd(-301362082));
		if (dvCodeName.IsFlagOneTwentyEight())
			w.WriteAttributeValue(StringTable.xjd(-301371544), StringTable.xjd(-301362082));
		// Child records from asiz come after all attributes, inside this element.
		WriteNode(w, dvCodeName.asiz);
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, CellRecord5 predDvCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301284531));
		// Row and column are written unconditionally, followed by Mode as text from
		// FormatOperator.
		w.WriteIntAttribute(StringTable.xjd(-301110655), predDvCodeName.RowIndex);
		w.WriteIntAttribute(StringTable.xjd(-301425139), predDvCodeName.ColumnIndex);
		w.WriteAttributeValue(StringTable.xjd(-301225878), CodeConverter.FormatOperator(predDvCodeName.Mode));
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, CellSpan gdCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301225878));
		w.WriteIntAttribute(StringTable.xjd(-301110655), gdCodeName.RowStart);
		w.WriteIntAttribute(StringTable.xjd(-301425139), gdCodeName.bbho);
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, ChartDataSource ddCodeName)
	{
		w.WriteSimpleElement(StringTable.xjd(-301411945));
		// MinIndex and MaxIndex are written even when zero, unlike Kind.
		w.WriteIntAttribute(StringTable.xjd(-301135542), ddCodeName.MinIndex);
		w.WriteIntAttribute(StringTable.xjd(-301284523), ddCodeName.MaxIndex);
		// A Kind of 0 is treated as the default and left out.
		if ((int) ddCodeName.Kind != 0)
			w.WriteAttributeValue(StringTable.xjd(-301110545), CodeConverter.FormatKind(ddCodeName.Kind));
		WriteNode(w, ddCodeName.Entries);
		w.WriteFullEndElement();
	}
	
	private void WriteNode(XmlStreamWriter w, List<FlaggedValue> ddCodeName)
	{
		// Null and empty lists write nothing and open no wrapper, so the entries attach directly
		// to the caller's open element.
		if (ddCodeName == null || ddCodeName.Count == 0)
			return;
		foreach (FlaggedValue dvExLstOptCodeName in ddCodeName)
		{
			w.WriteSimpleElement(StringTable.xjd(-301110655));
			w.WriteIntAttribute(StringTable.xjd(-301208323), dvExLstOptCodeName.Amount);
			// Amount is always written; the second attribute appears only when IsPresent is true.
			if (dvExLstOptCodeName.IsPresent)
				w.WriteAttributeValue(StringTable.xjd(-301132406), StringTable.xjd(-301362082));
			w.WriteFullEndElement();
		}
	}
	
	/// <summary>
	/// The element name comes from the caller, so the same layout serves both KeyTable and
	/// ValueTable.
	/// </summary>
	private void WriteNode(XmlStreamWriter w, RangeGroup codeName, string st)
	{
		w.WriteSimpleElement(st);
		w.WriteIntAttribute(StringTable.xjd(-301096491), codeName.awxw.Count);
		// Each inner list becomes one group element holding one element per position, with its Row
		// and Column.
		foreach (List<CellPosition> x in codeName.awxw)
		{
			w.WriteSimpleElement(StringTable.xjd(-301132336));
			foreach (CellPosition byExcel12String in x)
			{
				w.WriteSimpleElement(StringTable.xjd(-301110553));
				w.WriteIntAttribute(StringTable.xjd(-301371552), byExcel12String.Row);
				w.WriteIntAttribute(StringTable.xjd(-301452720), byExcel12String.Column);
				w.WriteFullEndElement();
			}
			w.WriteFullEndElement();
		}
		w.WriteFullEndElement();
	}
}
