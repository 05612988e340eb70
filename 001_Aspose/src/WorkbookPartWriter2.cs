/*
 * Serializes a workbook's top-level settings into one XML part through an XmlStreamWriter.
 * WriteContent is the single entry point: it opens the root element, calls one private writer per
 * child element in a fixed order, then closes the root and flushes. Each writer reads from the
 * Workbook and export context captured by the constructor. Many writers return without output when
 * their source data is null, empty or at its default. The extension list at the end is gated by
 * HasExtensions, which also fills the ws table that WriteRawExtension later reads, so those two
 * must run in that order.
 */
using Aspose.Cells;
using Aspose.Cells.DataModels;
using Aspose.Cells.Markup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Writes xml to xl/workbook.xml
/// </summary>
internal sealed class WorkbookPartWriter2 : PartWriterBase
{
	/// <summary>
	/// Workbook being written, taken from the context's camw in the constructor; every writer reads
	/// its settings, sheets and names from here.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook wks;
	/// <summary>
	/// Export context from the constructor; supplies sheet writers (camz), pivot cache builders
	/// (cane), external link paths (caob), the defined-name formula helper (caoh) and several
	/// string lists used by the extension writers.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 xc;
	/// <summary>
	/// Filled only by HasExtensions from the document properties' ahup table and read by
	/// WriteRawExtension by key; it stays null when the workbook has no ciru or bcjs.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Hashtable ws;
	/// <summary>
	/// Both fields are set here and never reassigned, so one instance serves one export context.
	/// </summary>
	internal WorkbookPartWriter2(ExportContext7 c)
	{
		this.xc = c;
		this.wks = c.camw;
	}
	[SpecialName]
	internal override int PartCode()
	{
		return 98;
	}
	internal override void WriteContent(XmlStreamWriter xw)
	{
		// The standalone declaration must come before the root element, which WriteWorkbookStart
		// opens and leaves open for all the calls below.
		xw.WriteStandalone(true);
		WriteWorkbookStart(xw);
		// The order of these calls is the order of the child elements in the output; moving a call
		// moves its element.
		WriteFileVersion(xw);
		WriteFileSharing(xw);
		WriteWorkbookProperties(xw);
		this.WriteAbsolutePath(xw);
		WriteWorkbookProtection(xw);
		WriteBookViews(xw);
		WriteSheets(xw);
		WriteExternalReferences(xw);
		WriteDefinedNames(xw);
		WriteCalculationProperties(xw);
		WriteOleSize(xw);
		WriteCustomWorkbookViews(xw);
		// A null category selects only pivot caches whose category is null; caches with a category
		// are written later, inside the extension list.
		WritePivotCaches(xw, null, null, null);
		WriteSmartTagProperties(xw);
		WriteWebPublishObjects(xw);
		WriteFileRecoveryProperties(xw);
		// Kept last among the children so the extension list is the final child of the root.
		WriteExtensionList(xw);
		// Closes the root element opened by WriteWorkbookStart.
		xw.WriteFullEndElement();
		xw.WriteNewLineIfIndented();
		xw.Flush();
	}
	private void WriteAbsolutePath(XmlStreamWriter xw)
	{
		// Nothing is written when cjeg() returns null or an empty string.
		if (wks.Worksheets.cjeg() == null || wks.Worksheets.cjeg() == string.Empty)
		{
			return;
		}
		// Three nested elements are opened here and closed by the three end calls below; the
		// cjeg() string is the only value not taken from the string table.
		xw.WriteSimpleElement(StringTable.xjd(-301080756));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
		xw.WriteSimpleElement(StringTable.xjd(-301081383));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301163979));
		xw.WriteSimpleElement(StringTable.xjd(-301163997));
		xw.WriteEscapedAttribute(StringTable.xjd(-301260900), wks.Worksheets.cjeg());
		xw.WriteEscapedAttribute(StringTable.xjd(-301164009), StringTable.xjd(-301164027));
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteFileRecoveryProperties(XmlStreamWriter xw)
	{
		WorkbookSettings settings = wks.Settings;
		// A civc of 0 suppresses the element; any other value writes it even when all four flags
		// below are at their defaults, giving an element with no attributes.
		if (settings.civc == 0)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301163590));
		// AutoRecover is written only when false, while the other three flags are written only
		// when true.
		if (!settings.AutoRecover)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301163603), StringTable.xjd(-301355666));
		}
		if (settings.CrashSave)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301163629), StringTable.xjd(-301362082));
		}
		if (settings.DataExtractLoad)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301163645), StringTable.xjd(-301362082));
		}
		if (settings.RepairLoad)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301163531), StringTable.xjd(-301362082));
		}
		xw.WriteFullEndElement();
	}
	private void WriteWorkbookStart(XmlStreamWriter xw)
	{
		// Opens the root element, which stays open until WriteContent closes it; the default
		// namespace and one prefixed namespace come from caor.
		xw.WriteSimpleElement(StringTable.xjd(-301353559));
		xw.WriteEscapedAttribute(StringTable.xjd(-301380479), xc.caor.abjl());
		xw.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301432573), null, xc.caor.abjk());
		// sortedList holds stored root attributes keyed by their full name; hashtable indexes the
		// same values by local name so a prefixed key can satisfy a later check.
		System.Collections.SortedList sortedList = null;
		Hashtable hashtable = new Hashtable();
		if (wks.ciru != null && wks.ciru.bcjs != null)
		{
			sortedList = wks.ciru.bcjs.ahuo;
			if (sortedList != null)
			{
				foreach (string key in sortedList.Keys)
				{
					// A key such as p:q is stored in hashtable under q, the text after the first
					// colon; a key with no colon is stored unchanged.
					int num = key.IndexOf(':');
					if (num != -1)
					{
						hashtable[key.Substring(num + 1)] = sortedList[key];
					}
					else
					{
						hashtable[key] = sortedList[key];
					}
					// Every stored attribute is copied verbatim before any default, so the checks
					// below only add attributes that are still missing.
					xw.WriteEscapedAttribute(key, (string)sortedList[key]);
				}
			}
		}
		// Checked against the full-name list; it is the same attribute and value that
		// WriteAbsolutePath writes on its first element.
		if (sortedList == null || sortedList[StringTable.xjd(-301081430)] == null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
		}
		// This check uses the local-name table, so a stored attribute with any prefix and the
		// matching local name suppresses the default.
		if (hashtable[StringTable.xjd(-301163548)] == null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301122392), StringTable.xjd(-301163979));
		}
		if (sortedList == null || sortedList[StringTable.xjd(-301124615)] == null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301124615), ConstantsHolder.bmjx);
		}
		// Strict compliance adds one extra attribute; other compliance values add none.
		if (wks.Settings.Compliance == OoxmlCompliance.Iso29500_2008_Strict)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301163564), StringTable.xjd(-301163718));
		}
	}
	[BoolFlag(true)]
	private void WriteFileSharing(XmlStreamWriter xw)
	{
		WriteProtection writeProtection = wks.Settings.cive;
		// The element is written only when a WriteProtection exists and its cjhb() returns true.
		if (writeProtection != null && writeProtection.cjhb())
		{
			xw.WriteSimpleElement(StringTable.xjd(-301163723));
			if (writeProtection.RecommendReadOnly)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301163749), StringTable.xjd(-301362082));
			}
			// A null cjgx falls back to a fixed string, so this attribute is always present on the
			// element.
			string text = writeProtection.cjgx;
			if (text == null)
			{
				text = StringTable.xjd(-301272129);
			}
			xw.WriteEscapedAttribute(StringTable.xjd(-301117290), text);
			DataBlock passwordBlock = writeProtection.cjgz;
			// Two password forms: with abki null only the number from abkn() is written, and only
			// when it is non-zero; otherwise abki, base64 text of the byte arrays abkj and abkk,
			// and the number abkl are written and abkn() is not used.
			if (passwordBlock != null)
			{
				if (passwordBlock.abki == null)
				{
					if (passwordBlock.abkn() != 0)
					{
						xw.WriteEscapedAttribute(StringTable.xjd(-301163775), NumberFormatter.apej(passwordBlock.abkn()));
					}
				}
				else
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301163665), passwordBlock.abki);
					xw.WriteEscapedAttribute(StringTable.xjd(-301163693), Convert.ToBase64String(passwordBlock.abkj));
					xw.WriteEscapedAttribute(StringTable.xjd(-301426967), Convert.ToBase64String(passwordBlock.abkk));
					xw.WriteEscapedAttribute(StringTable.xjd(-301427195), EnumStringConverter.adba(passwordBlock.abkl));
				}
			}
			xw.WriteFullEndElement();
		}
	}
	[BoolFlag(true)]
	private void WriteSmartTagProperties(XmlStreamWriter xw)
	{
		// A null cixf() means no element; otherwise the embed attribute is always written, with
		// one of two fixed values chosen by EmbedSmartTags.
		SmartTagOptions smartTagOptions = wks.Settings.cixf();
		if (smartTagOptions != null)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301163709));
			xw.WriteEscapedAttribute(StringTable.xjd(-301242147), smartTagOptions.EmbedSmartTags ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			// Only these two ShowType values produce an attribute; any other value leaves it out.
			switch (smartTagOptions.ShowType)
			{
			case SmartTagShowType.NoSmartTagIndicator:
				xw.WriteEscapedAttribute(StringTable.xjd(-301314091), StringTable.xjd(-301164366));
				break;
			case SmartTagShowType.None:
				xw.WriteEscapedAttribute(StringTable.xjd(-301314091), StringTable.xjd(-301365065));
				break;
			}
			xw.WriteFullEndElement();
		}
	}
	[BoolFlag(true)]
	private void WriteWebPublishObjects(XmlStreamWriter xw)
	{
		SheetList2 publishObjects = wks.Worksheets.cjed;
		// A null or empty list writes nothing, not even the wrapper element.
		if (publishObjects == null || publishObjects.Count == 0)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301164384));
		for (int i = 0; i < publishObjects.Count; i++)
		{
			// Each item yields one child with its first and second values always and its third
			// only when non-null.
			KeyValueItem item = publishObjects[i];
			xw.WriteSimpleElement(StringTable.xjd(-301164396));
			xw.WriteEscapedAttribute(StringTable.xjd(-301164295), item.FirstValue());
			xw.WriteEscapedAttribute(StringTable.xjd(-301357850), item.SecondValue());
			if (item.ThirdValue != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301260900), item.ThirdValue);
			}
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
	}
	/// <summary>
	/// Decides whether WriteExtensionList writes anything, returning at the first condition that
	/// holds. Its first block also assigns ws, which WriteRawExtension depends on, so this must run
	/// before any raw extension is written.
	/// </summary>
	private bool HasExtensions()
	{
		if (wks.ciru != null && wks.ciru.bcjs != null)
		{
			// Assigned whenever the properties exist, even if the table is empty and regardless of
			// the checks that follow.
			ws = wks.ciru.bcjs.ahup;
			if (ws != null && ws.Count > 0)
			{
				return true;
			}
		}
		// Several checks here match guards of writers called by WriteExtensionList: ciwq gates
		// WriteFlagExtension, ciwr gates WriteIdentityExtension, NeedsDataModel gates
		// WriteDataModelExtension and HasNonDefaultSettings gates WriteSettingsExtension.
		if (wks.cirt.ciuu.cfkf() || wks.cirt.ciwq)
		{
			return true;
		}
		if (wks.cirt.ciwr != null)
		{
			return true;
		}
		if (WorkbookHelpers.NeedsDataModel(wks))
		{
			return true;
		}
		if (WorkbookHelpers.HasNonDefaultSettings(wks) || WorkbookHelpers.UsesCustomCalc(wks))
		{
			return true;
		}
		SlicerCacheList slicerCaches = wks.Worksheets.cjfv();
		if (slicerCaches != null && slicerCaches.Count > 0)
		{
			return true;
		}
		PivotLinkCollection pivotLinks = wks.Worksheets.cjfr();
		if (pivotLinks != null && pivotLinks.Count > 0)
		{
			return true;
		}
		// One pivot cache builder whose SourceCache has a non-null cgib is enough; category caches
		// are written by the WritePivotCaches calls inside the extension list.
		ArrayList arrayList = xc.cane;
		if (arrayList != null)
		{
			foreach (PivotCacheBuilder item in arrayList)
			{
				if (item.SourceCache != null && item.SourceCache.cgib != null)
				{
					return true;
				}
			}
		}
		return false;
	}
	[BoolFlag(true)]
	private void WriteStringListExtension(XmlStreamWriter xw, string tag, string ns, string prefix, List<string> st)
	{
		// A null or empty list writes nothing.
		if (st == null || st.Count == 0)
		{
			return;
		}
		// Opens a wrapper element carrying the tag attribute and a declaration binding prefix to
		// ns, then the list element in ns.
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), tag);
		xw.WriteQualifiedAttribute(StringTable.xjd(-301380479), ns, null, prefix);
		xw.WriteStartElementRaw(ns, StringTable.xjd(-301164306), false);
		// For one specific tag the items are written in a second namespace declared on the list
		// element; WriteExtensionList's call with xc.caou passes that tag, so its items use the
		// second namespace while the call with xc.caot keeps ns.
		if (tag == StringTable.xjd(-301164333))
		{
			ns = StringTable.xjd(-301164498);
			xw.WriteQualifiedAttribute(StringTable.xjd(-301380479), ns, null, ConstantsHolder.bmjw);
		}
		// One child per string, each holding the string as its only attribute; the two end calls
		// then close the list element and the wrapper.
		foreach (string item in st)
		{
			xw.WriteStartElementRaw(ns, StringTable.xjd(-301164508), false);
			xw.WriteEscapedAttribute(StringTable.xjd(-301105037), item);
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	[BoolFlag(true)]
	private void WriteSheetNameExtension(XmlStreamWriter xw, string tag, string ns, string prefix)
	{
		// Only entries of xc.caov whose aafq equals tag are collected, and their aafr values
		// become children in list order.
		List<SheetNameEntry> entries = xc.caov;
		if (entries == null || entries.Count == 0)
		{
			return;
		}
		ArrayList arrayList = null;
		foreach (SheetNameEntry item in entries)
		{
			if (item.aafq == tag)
			{
				if (arrayList == null)
				{
					arrayList = new ArrayList();
				}
				arrayList.Add(item.aafr);
			}
		}
		// With no matching entry no wrapper is written, so an empty list element never appears.
		if (arrayList == null || arrayList.Count == 0)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), tag);
		xw.WriteQualifiedAttribute(StringTable.xjd(-301380479), ns, null, prefix);
		xw.WriteStartElementRaw(ns, StringTable.xjd(-301164534), false);
		foreach (string item2 in arrayList)
		{
			xw.WriteStartElementRaw(ns, StringTable.xjd(-301164430), false);
			xw.WriteEscapedAttribute(StringTable.xjd(-301105037), item2);
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteExtensionList(XmlStreamWriter xw)
	{
		if (!HasExtensions())
		{
			return;
		}
		// The calls below fix the order of entries inside the extension list; each writer returns
		// without output when its own data is absent.
		xw.WriteSimpleElement(StringTable.xjd(-301125070));
		WriteIdentityExtension(xw);
		// Two category-specific pivot cache lists, each in its own wrapper and namespace; caches
		// of any other category are not written here.
		WritePivotCaches(xw, StringTable.xjd(-301089544), StringTable.xjd(-301164498), ConstantsHolder.bmjw);
		WriteStringListExtension(xw, StringTable.xjd(-301100788), StringTable.xjd(-301164498), ConstantsHolder.bmjw, xc.caot);
		WriteSettingsExtension(xw);
		WritePivotCaches(xw, StringTable.xjd(-301164453), StringTable.xjd(-301163979), ConstantsHolder.bmjx);
		// Raw entries are looked up in ws under two fixed keys and copied unescaped.
		WriteRawExtension(xw, StringTable.xjd(-301164106));
		WriteRawExtension(xw, StringTable.xjd(-301164159));
		WriteStringListExtension(xw, StringTable.xjd(-301164333), StringTable.xjd(-301163979), ConstantsHolder.bmjx, xc.caou);
		WriteSheetNameExtension(xw, StringTable.xjd(-301090567), StringTable.xjd(-301163979), ConstantsHolder.bmjx);
		WriteFlagExtension(xw);
		WriteDataModelExtension(xw);
		// The list passed is wks.cirt.ciuu.cfkc; null or empty produces nothing.
		WriteFormulaListExtension(xw, wks.cirt.ciuu.cfkc);
		xw.WriteFullEndElement();
	}
	private void WriteIdentityExtension(XmlStreamWriter xw)
	{
		// Written only when ciwr is non-null; its text is the single variable attribute inside a
		// fixed wrapper and inner element.
		if (wks.cirt.ciwr == null)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301164068));
		xw.WriteEscapedAttribute(StringTable.xjd(-301164241), StringTable.xjd(-301164264));
		xw.WriteSimpleElement(StringTable.xjd(-301164198));
		xw.WriteEscapedAttribute(StringTable.xjd(-301164214), wks.cirt.ciwr);
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteFlagExtension(XmlStreamWriter xw)
	{
		// Only a true ciwq writes the entry, with one fixed flag attribute on the inner element.
		if (!wks.cirt.ciwq)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301164218));
		xw.WriteEscapedAttribute(StringTable.xjd(-301124615), ConstantsHolder.bmjx);
		xw.WriteSimpleElement(StringTable.xjd(-301162863));
		xw.WriteEscapedAttribute(StringTable.xjd(-301162876), StringTable.xjd(-301362082));
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteSettingsExtension(XmlStreamWriter xw)
	{
		// Each of the three values below is written only when it differs from its default: ciwn
		// from 220, ciwo from false, ciwp from 0; if all three are default the inner element is
		// still written, empty.
		if (!WorkbookHelpers.HasNonDefaultSettings(wks))
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301162783));
		xw.WriteEscapedAttribute(StringTable.xjd(-301125002), ConstantsHolder.bmjw);
		WorkbookSettings settings = wks.cirt;
		xw.WriteSimpleElement(StringTable.xjd(-301162948));
		if (settings.ciwn != 220)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301162969), NumberFormatter.aped(settings.ciwn));
		}
		if (settings.ciwo)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301162999), StringTable.xjd(-301362082));
		}
		if (settings.ciwp != 0)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301162890), NumberFormatter.aped(settings.ciwp));
		}
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteFormulaListExtension(XmlStreamWriter xw, List<string> items)
	{
		// A null or empty list writes nothing.
		if (items == null || items.Count == 0)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301162920));
		xw.WriteEscapedAttribute(StringTable.xjd(-301162581), StringTable.xjd(-301162600));
		xw.WriteSimpleElement(StringTable.xjd(-301162538));
		// Each string becomes one child with the string as its single attribute.
		foreach (string item in items)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301162692));
			xw.WriteEscapedAttribute(StringTable.xjd(-301357850), item);
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteDataModelExtension(XmlStreamWriter xw)
	{
		// Guarded by the same NeedsDataModel check that HasExtensions uses to open the list.
		if (!WorkbookHelpers.NeedsDataModel(wks))
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301125075));
		xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301162713));
		xw.WriteEscapedAttribute(StringTable.xjd(-301124615), ConstantsHolder.bmjx);
		DataModel dataModel = wks.cirw;
		xw.WriteSimpleElement(StringTable.xjd(-301162638));
		// A cdbz of 5 is omitted; any other value is written as a number.
		if (dataModel.cdbz != 5)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301162650), NumberFormatter.aped(dataModel.cdbz));
		}
		// Table and relationship wrappers appear only when their collections are non-empty; each
		// table writes three attributes and each relationship four, unconditionally.
		if (dataModel.Tables.Count > 0)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301162679));
			foreach (DataModelTable table in dataModel.Tables)
			{
				xw.WriteSimpleElement(StringTable.xjd(-301163341));
				xw.WriteEscapedAttribute(StringTable.xjd(-301379500), table.cdcj);
				xw.WriteEscapedAttribute(StringTable.xjd(-301357850), table.cdck);
				xw.WriteEscapedAttribute(StringTable.xjd(-301122084), table.cdcl);
				xw.WriteFullEndElement();
			}
			xw.WriteFullEndElement();
		}
		if (dataModel.Relationships.Count > 0)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301163354));
			foreach (DataModelRelationship relationship in dataModel.Relationships)
			{
				xw.WriteSimpleElement(StringTable.xjd(-301163391));
				xw.WriteEscapedAttribute(StringTable.xjd(-301163283), relationship.cdcc);
				xw.WriteEscapedAttribute(StringTable.xjd(-301163299), relationship.cdcd);
				xw.WriteEscapedAttribute(StringTable.xjd(-301163316), relationship.cdce);
				xw.WriteEscapedAttribute(StringTable.xjd(-301163458), relationship.cdcf);
				xw.WriteFullEndElement();
			}
			xw.WriteFullEndElement();
		}
		// Connections are written last inside the data model element; the two end calls then close
		// the model element and the wrapper.
		WriteDataModelConnections(xw, dataModel);
		xw.WriteFullEndElement();
		xw.WriteFullEndElement();
	}
	private void WriteDataModelConnections(XmlStreamWriter xw, DataModel dataModel)
	{
		// A null cdca writes nothing; otherwise an outer element holds one extension wrapper whose
		// content comes from WriteDataSources.
		if (dataModel.cdca == null)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301163473));
		if (dataModel.cdca != null)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301125075));
			xw.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301163490));
			xw.WriteEscapedAttribute(StringTable.xjd(-301163415), ConstantsHolder.bmjy);
			WriteDataSources(xw, dataModel);
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
	}
	/// <summary>
	/// Writes one element per connection in cdca with three attributes, each holding one child per
	/// ResourceEntry in avxi; amtt is mapped to text by GetColumnTypeName and IsRequired to one of
	/// two fixed values.
	/// </summary>
	private void WriteDataSources(XmlStreamWriter xw, DataModel ek)
	{
		xw.WriteSimpleElement(StringTable.xjd(-301163431));
		foreach (DataModelConnection item in ek.cdca)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301163452));
			xw.WriteEscapedAttribute(StringTable.xjd(-301163104), item.avxj);
			xw.WriteEscapedAttribute(StringTable.xjd(-301163120), item.avxk);
			xw.WriteEscapedAttribute(StringTable.xjd(-301163129), item.avxl);
			foreach (ResourceEntry item2 in item.avxi)
			{
				xw.WriteSimpleElement(StringTable.xjd(-301163024));
				xw.WriteEscapedAttribute(StringTable.xjd(-301163120), item2.amtr);
				xw.WriteEscapedAttribute(StringTable.xjd(-301163129), item2.amts);
				xw.WriteEscapedAttribute(StringTable.xjd(-301413340), GetColumnTypeName(item2.amtt));
				xw.WriteEscapedAttribute(StringTable.xjd(-301163055), item2.IsRequired ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
				xw.WriteFullEndElement();
			}
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
	}
	/// <summary>
	/// Maps each of the nine named ColumnDataType values to a fixed string; any other value falls
	/// back to the Schema string, so the result is never null.
	/// </summary>
	private static string GetColumnTypeName(ColumnDataType type)
	{
		switch (type)
		{
		case ColumnDataType.Schema:
			return StringTable.xjd(-301163072);
		case ColumnDataType.Table:
			return StringTable.xjd(-301163204);
		case ColumnDataType.View:
			return StringTable.xjd(-301163219);
		case ColumnDataType.StoredProcedure:
			return StringTable.xjd(-301163245);
		case ColumnDataType.UserDefinedFunction:
			return StringTable.xjd(-301163250);
		case ColumnDataType.ScalarValuedFunction:
			return StringTable.xjd(-301163138);
		case ColumnDataType.TableValuedFunction:
			return StringTable.xjd(-301305335);
		case ColumnDataType.AggregateFunction:
			return StringTable.xjd(-301305339);
		case ColumnDataType.SqlQuery:
			return StringTable.xjd(-301305260);
		default:
			return StringTable.xjd(-301163072);
		}
	}
	private void WriteRawExtension(XmlStreamWriter xw, string key)
	{
		// ws is null unless HasExtensions found the document property table, and a missing key
		// writes nothing.
		if (ws == null || ws[key] == null)
		{
			return;
		}
		object text = ws[key];
		if (text == null)
		{
			return;
		}
		// Written with WriteRawString, so the stored text goes into the output unescaped and must
		// already be a well-formed fragment, or the part becomes invalid XML.
		xw.WriteRawString((string)text);
	}
	[BoolFlag(true)]
	private void WriteCustomWorkbookViews(XmlStreamWriter xw)
	{
		// Nothing is written when cjeq() is null or empty.
		EntryCollection views = wks.Worksheets.cjeq();
		if (views != null && views.Count > 0)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301163157));
			for (int i = 0; i < views.Count; i++)
			{
				ObjectProperties item = views[i];
				xw.WriteSimpleElement(StringTable.xjd(-301163183));
				// bwbl, the converted bwbd and the six numeric fields are always written; the
				// boolean checks below each add an attribute only in one state, some when true and
				// some when false.
				xw.WriteEscapedAttribute(StringTable.xjd(-301357850), item.bwbl);
				xw.WriteEscapedAttribute(StringTable.xjd(-301123371), Base64Helper2.bvvb(item.bwbd));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165896), EnumStringConverter.adba(item.bwbc));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165908), EnumStringConverter.adba(item.bwbe));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165922), EnumStringConverter.adba(item.bwbf));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165944), EnumStringConverter.adba(item.bwbg));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165826), EnumStringConverter.adba(item.bwbh));
				xw.WriteEscapedAttribute(StringTable.xjd(-301165853), EnumStringConverter.adba(item.bwbk));
				if (item.bwby())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165865), StringTable.xjd(-301362082));
				}
				if (item.bwca())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165884), StringTable.xjd(-301362082));
				}
				if (item.bwbv())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301166028), StringTable.xjd(-301362082));
				}
				if (item.bwbw())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301166053), StringTable.xjd(-301362082));
				}
				if (!item.bwbt())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301166067), StringTable.xjd(-301355666));
				}
				if (!item.bwbs())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165973), StringTable.xjd(-301355666));
				}
				if (item.bwbz())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301166000), StringTable.xjd(-301355666));
				}
				if (item.bwbx())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301166016), StringTable.xjd(-301362082));
				}
				// Three-way choice: None writes one value, All writes another, and any other mode
				// writes no attribute.
				ImageDisplayMode commentMode = item.bwbo();
				if (commentMode != ImageDisplayMode.None)
				{
					if (commentMode == ImageDisplayMode.All)
					{
						xw.WriteEscapedAttribute(StringTable.xjd(-301165647), StringTable.xjd(-301165658));
					}
				}
				else
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165647), StringTable.xjd(-301165673));
				}
				if (!item.bwbm())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165569), StringTable.xjd(-301355666));
				}
				if (!item.bwcb())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165598), StringTable.xjd(-301355666));
				}
				if (!item.bwbp())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165617), StringTable.xjd(-301355666));
				}
				// Only None and Placeholders add an attribute; other ShapeDisplayType values are
				// omitted.
				switch (item.bwbr())
				{
				case ShapeDisplayType.None:
					xw.WriteEscapedAttribute(StringTable.xjd(-301165770), StringTable.xjd(-301365065));
					break;
				case ShapeDisplayType.Placeholders:
					xw.WriteEscapedAttribute(StringTable.xjd(-301165770), StringTable.xjd(-301165788));
					break;
				}
				if (!item.bwbq())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165815), StringTable.xjd(-301355666));
				}
				if (!item.bwbn())
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165699), StringTable.xjd(-301355666));
				}
				// A bwbj of 600 is omitted and any other value written, the same rule
				// WriteBookViews applies to ZoomScale.
				if (item.bwbj != 600)
				{
					xw.WriteEscapedAttribute(StringTable.xjd(-301165727), EnumStringConverter.adba(item.bwbj));
				}
				xw.WriteFullEndElement();
			}
			xw.WriteFullEndElement();
		}
	}
	[BoolFlag(true)]
	private void WriteCalculationProperties(XmlStreamWriter xw)
	{
		// The element is always written, even when every setting is at its default and it ends up
		// with no attributes.
		FormulaSettings formulaSettings = wks.cirt.ciuu;
		xw.WriteSimpleElement(StringTable.xjd(-301165742));
		// cfkh() controls two outputs: when false the CalculationId is written, and when true with
		// Automatic mode a fixed flag is written in place of a mode.
		if (!formulaSettings.cfkh())
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301165747), formulaSettings.CalculationId);
		}
		// Example: Manual mode writes the text from FormatCalcMode; Automatic with cfkh() false
		// writes neither the mode nor the flag.
		if (formulaSettings.CalculationMode != CalcModeType.Automatic)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166408), EnumStringConverter.FormatCalcMode(formulaSettings.CalculationMode));
		}
		else if (formulaSettings.cfkh())
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166423), StringTable.xjd(-301362082));
		}
		if (formulaSettings.ForceFullCalculation)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166436), StringTable.xjd(-301362082));
		}
		if (formulaSettings.PrecisionAsDisplayed)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166464), StringTable.xjd(-301355666));
		}
		// Manual mode with CalculateOnSave false writes two attributes with the same fixed value;
		// CalculateOnSave is not consulted in other modes.
		if (formulaSettings.CalculationMode == CalcModeType.Manual && !formulaSettings.CalculateOnSave)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166348), StringTable.xjd(-301355666));
			xw.WriteEscapedAttribute(StringTable.xjd(-301166376), StringTable.xjd(-301355666));
		}
		// With iterative calculation on, MaxIteration and MaxChange are written alongside the
		// flag; otherwise none of the three is written.
		if (formulaSettings.EnableIterativeCalculation)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166385), StringTable.xjd(-301362082));
			xw.WriteEscapedAttribute(StringTable.xjd(-301166535), EnumStringConverter.adba(formulaSettings.MaxIteration));
			xw.WriteEscapedAttribute(StringTable.xjd(-301166546), EnumStringConverter.adaz(formulaSettings.MaxChange));
		}
		if (formulaSettings.cfkk())
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301166573), StringTable.xjd(-301166579));
		}
		xw.WriteFullEndElement();
	}
	private void WriteOleSize(XmlStreamWriter xw)
	{
		// OleSize is cast to CellArea, and its cblo() text becomes the single attribute.
		if (wks.Worksheets.OleSize != null)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301166470));
			xw.WriteEscapedAttribute(StringTable.xjd(-301281865), ((CellArea)wks.Worksheets.OleSize).cblo());
			xw.WriteFullEndElement();
		}
	}
	[BoolFlag(true)]
	private void WriteSheets(XmlStreamWriter xw)
	{
		// Writes one child per sheet writer in xc.camz, in that list's order.
		xw.WriteSimpleElement(StringTable.xjd(-301166476));
		for (int i = 0; i < xc.camz.Count; i++)
		{
			SheetSaveWriter sheetWriter = (SheetSaveWriter)xc.camz[i];
			xw.WriteSimpleElement(StringTable.xjd(-301226494));
			xw.WriteEscapedAttribute(StringTable.xjd(-301357850), sheetWriter.Sheet.Name);
			string text = EnumStringConverter.adba(sheetWriter.Sheet.TabId);
			xw.WriteEscapedAttribute(StringTable.xjd(-301130338), text);
			// Sheets that are not visible get a state attribute: one value by default, another
			// when cjaj() is true; visible sheets omit it.
			if (!sheetWriter.Sheet.IsVisible)
			{
				string localName = StringTable.xjd(-301208464);
				if (sheetWriter.Sheet.cjaj())
				{
					localName = StringTable.xjd(-301123101);
				}
				xw.WriteEscapedAttribute(StringTable.xjd(-301123118), localName);
			}
			// LegacyName goes through WriteAttributeWithNamespace, under the same attribute name
			// WriteExternalReferences uses for rootPath.
			xw.WriteAttributeWithNamespace(StringTable.xjd(-301105037), null, sheetWriter.LegacyName);
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
	}
	[BoolFlag(true)]
	private void WriteBookViews(XmlStreamWriter xw)
	{
		xw.WriteSimpleElement(StringTable.xjd(-301166489));
		// Writes one child per entry in wks.cirt.civf.
		foreach (WorksheetViewSettings item in wks.cirt.civf)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301166505));
			// Visibility other than Visible writes one of two values: Hidden maps to the first,
			// every other non-visible value to the second.
			if (item.Visibility != VisibilityType.Visible)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301333567), item.Visibility == VisibilityType.Hidden ? StringTable.xjd(-301208464) : StringTable.xjd(-301123101));
			}
			if (item.IsHidden)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301166000), StringTable.xjd(-301362082));
			}
			if (!item.ShowHeaders)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301165598), StringTable.xjd(-301355666));
			}
			if (!item.ShowFormulas)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301165617), StringTable.xjd(-301355666));
			}
			if (!item.ShowGridlines)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301165815), StringTable.xjd(-301355666));
			}
			// These four numbers are always written; ZoomScale is skipped when it is 600.
			xw.WriteEscapedAttribute(StringTable.xjd(-301165908), EnumStringConverter.adba(item.Spacing));
			xw.WriteEscapedAttribute(StringTable.xjd(-301165922), EnumStringConverter.adba(item.Padding));
			xw.WriteEscapedAttribute(StringTable.xjd(-301165944), EnumStringConverter.adba(item.RowHeight));
			xw.WriteEscapedAttribute(StringTable.xjd(-301165826), EnumStringConverter.adba(item.ColumnWidth));
			if (item.ZoomScale != 600)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301165727), EnumStringConverter.adba(item.ZoomScale));
			}
			// Top is a sheet Index, translated to the matching writer's SheetIndex minus one; a
			// writer with SheetIndex 1 writes nothing. Example: a match with SheetIndex 4 writes
			// 3.
			if (wks.Worksheets.cjew() != 0)
			{
				for (int i = 0; i < xc.camz.Count; i++)
				{
					SheetSaveWriter sheetWriter = (SheetSaveWriter)xc.camz[i];
					if (sheetWriter.Sheet.Index == item.Top)
					{
						if (sheetWriter.SheetIndex == 1)
						{
							break;
						}
						xw.WriteEscapedAttribute(StringTable.xjd(-301166524), EnumStringConverter.adba(sheetWriter.SheetIndex - 1));
						break;
					}
				}
			}
			// Left is translated the same way, without the skip for the first position, so a
			// SheetIndex of 1 writes 0.
			if (wks.Worksheets.ActiveSheetIndex >= 0)
			{
				for (int j = 0; j < xc.camz.Count; j++)
				{
					SheetSaveWriter sheetWriter2 = (SheetSaveWriter)xc.camz[j];
					if (sheetWriter2.Sheet.Index == item.Left)
					{
						xw.WriteEscapedAttribute(StringTable.xjd(-301166165), EnumStringConverter.adba(sheetWriter2.SheetIndex - 1));
					}
				}
			}
			xw.WriteFullEndElement();
		}
		xw.WriteFullEndElement();
	}
	/// <summary>
	/// Writes one cache entry holding the numeric cache id and the relation id.
	/// </summary>
	[BoolFlag(true)]
	private void WritePivotCache(XmlStreamWriter xw, int cacheId, string relationId)
	{
		xw.WriteSimpleElement(StringTable.xjd(-301079751));
		xw.WriteEscapedAttribute(StringTable.xjd(-301115231), EnumStringConverter.adba(cacheId));
		xw.WriteEscapedAttribute(StringTable.xjd(-301105037), relationId);
		xw.WriteFullEndElement();
	}
	private void WritePivotCaches(XmlStreamWriter xw, string bookCategory, string ns, string prefix)
	{
		// Nothing is written when xc.cane is null or no builder's SourceCache.cgib equals
		// bookCategory; string equality is used, so null matches only null.
		if (xc.cane == null)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		foreach (PivotCacheBuilder item in xc.cane)
		{
			if (item.SourceCache.cgib == bookCategory)
			{
				arrayList.Add(item);
			}
		}
		if (arrayList.Count == 0)
		{
			return;
		}
		// With a category the list is wrapped in an extension element tagged with the category and
		// a namespace declaration, and the list element is written in ns; without one it is a
		// plain element. The second end call below closes that wrapper.
		if (bookCategory != null)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301125075));
			xw.WriteEscapedAttribute(StringTable.xjd(-301081109), bookCategory);
			xw.WriteQualifiedAttribute(StringTable.xjd(-301380479), ns, null, prefix);
			xw.WriteStartElementRaw(ns, StringTable.xjd(-301166181), false);
		}
		else
		{
			xw.WriteSimpleElement(StringTable.xjd(-301166181));
		}
		foreach (PivotCacheBuilder item2 in arrayList)
		{
			if (item2.SourceCache.cgib == bookCategory)
			{
				// cghz becomes the cache id and RangeName the relation id passed to
				// WritePivotCache.
				WritePivotCache(xw, item2.SourceCache.cghz, item2.RangeName);
			}
		}
		xw.WriteFullEndElement();
		if (bookCategory != null)
		{
			xw.WriteFullEndElement();
		}
	}
	[BoolFlag(true)]
	private void WriteFileVersion(XmlStreamWriter xw)
	{
		// A null cixn() writes a fixed raw fragment in place of the element; otherwise each of the
		// five values is written only when non-null.
		StringSet fileVersion = wks.Settings.cixn();
		if (fileVersion == null)
		{
			xw.WriteRawString(StringTable.xjd(-301166199));
			return;
		}
		if (fileVersion != null)
		{
			xw.WriteSimpleElement(StringTable.xjd(-301166274));
			if (fileVersion.FirstValue != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301166292), fileVersion.FirstValue);
			}
			if (fileVersion.SecondValue != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301166306), fileVersion.SecondValue);
			}
			if (fileVersion.ThirdValue != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301166323), fileVersion.ThirdValue);
			}
			if (fileVersion.FourthValue != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301166222), fileVersion.FourthValue);
			}
			if (fileVersion.bswy != null)
			{
				xw.WriteEscapedAttribute(StringTable.xjd(-301121688), fileVersion.bswy);
			}
			xw.WriteFullEndElement();
		}
	}
	private void WriteWorkbookProtection(XmlStreamWriter xw)
	{
		// When cjfn() is false no element is written.
		if (!wks.Worksheets.cjfn())
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301166237));
		HeaderFooter2 protection = wks.Worksheets.cjfk();
		// bmup chooses between two attribute-name sets for the same password data; abki null
		// selects the numeric form, written only when bmuv() is non-zero, and otherwise abki, the
		// base64 arrays and abkl are written.
		if (protection.bmus != null)
		{
			DataBlock passwordBlock = protection.bmus;
			bool flag = protection.bmup;
			if (passwordBlock.abki == null)
			{
				if (protection.bmuv() != 0)
				{
					xw.WriteEscapedAttribute(flag ? StringTable.xjd(-301164877) : StringTable.xjd(-301166262), NumberFormatter.apej(passwordBlock.abkn()));
				}
			}
			else
			{
				xw.WriteEscapedAttribute(flag ? StringTable.xjd(-301164921) : StringTable.xjd(-301164901), passwordBlock.abki);
				xw.WriteEscapedAttribute(flag ? StringTable.xjd(-301164854) : StringTable.xjd(-301164830), Convert.ToBase64String(passwordBlock.abkj));
				xw.WriteEscapedAttribute(flag ? StringTable.xjd(-301165031) : StringTable.xjd(-301165007), Convert.ToBase64String(passwordBlock.abkk));
				xw.WriteEscapedAttribute(flag ? StringTable.xjd(-301164952) : StringTable.xjd(-301165056), EnumStringConverter.adba(passwordBlock.abkl));
			}
		}
		// Three flags, each written only when true.
		if (protection.bmun)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164969), StringTable.xjd(-301362082));
		}
		if (protection.bmum)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164613), StringTable.xjd(-301362082));
		}
		if (protection.bmuo)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164631), StringTable.xjd(-301362082));
		}
		xw.WriteFullEndElement();
	}
	private void WriteWorkbookProperties(XmlStreamWriter xw)
	{
		// arg and flag come from the document properties only when ciru exists; otherwise they
		// stay null and false.
		string arg = null;
		string text = wks.Worksheets.cjem();
		bool flag = false;
		if (wks.ciru != null)
		{
			DocumentProperties2 properties = wks.ciru.bcjs;
			arg = properties.ahul;
			flag = properties.ahum;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301164642));
		if (wks.Settings.Date1904)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164659), StringTable.xjd(-301362082));
		}
		UpdateLinksType updateLinksType = wks.Settings.UpdateLinksType;
		// Only Never and Always write an attribute; other UpdateLinksType values leave it out.
		switch (updateLinksType)
		{
		case UpdateLinksType.Never:
			xw.WriteEscapedAttribute(StringTable.xjd(-301164546), StringTable.xjd(-301164577));
			break;
		case UpdateLinksType.Always:
			xw.WriteEscapedAttribute(StringTable.xjd(-301164546), StringTable.xjd(-301164564));
			break;
		}
		if (text != null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301121688), text);
		}
		// None writes one value and any other non-All value a second; All is omitted.
		if (wks.Settings.ShapeDisplayType != ShapeDisplayType.All)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301165770), (wks.Settings.ShapeDisplayType == ShapeDisplayType.None) ? StringTable.xjd(-301365065) : StringTable.xjd(-301165788));
		}
		if (wks.Settings.RemovePersonalInformation)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164597), StringTable.xjd(-301362082));
		}
		if (wks.Settings.HidePivotFieldList)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164737), StringTable.xjd(-301362082));
		}
		if (wks.Worksheets.IsRefreshAllConnections)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164762), StringTable.xjd(-301362082));
		}
		if (flag)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164798), StringTable.xjd(-301362082));
		}
		// arg is written only when it is non-null and wks.cisc is false.
		if (arg != null && !wks.cisc)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164681), arg);
		}
		// Written only when AutoCompressPictures is false.
		if (!wks.Settings.AutoCompressPictures)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301164707), StringTable.xjd(-301355666));
		}
		xw.WriteFullEndElement();
	}
	[BoolFlag(true)]
	private void WriteExternalReferences(XmlStreamWriter xw)
	{
		// Nothing is written when xc.caob is empty.
		if (xc.caob.Count == 0)
		{
			return;
		}
		xw.WriteSimpleElement(StringTable.xjd(-301165382));
		SheetList externalLinks = wks.Worksheets.cjez();
		// The loop runs over the count of cjez() and reads caob at the same index; a null entry
		// writes no child.
		for (int i = 0; i < externalLinks.Count; i++)
		{
			FilePathInfo filePathInfo = (FilePathInfo)xc.caob[i];
			if (filePathInfo != null)
			{
				xw.WriteSimpleElement(StringTable.xjd(-301165407));
				xw.WriteAttributeWithNamespace(StringTable.xjd(-301105037), null, filePathInfo.rootPath);
				xw.WriteFullEndElement();
			}
		}
		xw.WriteFullEndElement();
	}
	private void WriteDefinedNames(XmlStreamWriter xw)
	{
		// The formula helper caoh is created through caph() on first need and adsa() is called
		// before any name is formatted; with no names it is left untouched, and the loop below
		// does not run.
		if (wks.Worksheets.cjcq.Count > 0)
		{
			if (xc.caoh == null)
			{
				xc.caph();
			}
			xc.caoh.adsa();
		}
		// The wrapper is always written, even when it ends up with no children.
		xw.WriteSimpleElement(StringTable.xjd(-301130294));
		string text;
		foreach (Name name in wks.Worksheets.cjcq)
		{
			// Names with External scope and names whose cfyr.alzj returns true are skipped.
			if (name.cfzs() != NameScope.External && !name.cfyr.alzj(wks.Worksheets))
			{
				// SheetIndex is one-based with 0 meaning no sheet: an in-range value sets that
				// sheet on caoh, anything else calls byeu() instead, before the formula text is
				// produced.
				if (name.SheetIndex > 0 && name.SheetIndex - 1 < wks.Worksheets.Count)
				{
					xc.caoh.adry(wks.Worksheets[name.SheetIndex - 1]);
				}
				else
				{
					xc.caoh.byeu();
				}
				xc.caoh.adro = name.cfyr;
				text = xc.caoh.pfo(name.cfyr.alzg, 0, -1);
				// A leading '=' is stripped from pfo's output.
				if (text[0] == '=')
				{
					text = text.Substring(1);
				}
				// A text equal to one fixed string is replaced by another, and the skip check
				// below tests for that replacement as a prefix.
				if (text.Equals(StringTable.xjd(-301464405)))
				{
					text = StringTable.xjd(-301374369);
				}
				// Normal-scope names whose text starts with the replacement string and whose
				// cfzu() is 6, 7 or 13 are skipped entirely.
				if (name.cfzs() == NameScope.Normal && text.StartsWith(StringTable.xjd(-301374369)))
				{
					switch (name.cfzu())
					{
					case 6:
					case 7:
					case 13:
						continue;
					}
				}
				// num stays -1, meaning no sheet attribute, unless a writer's Sheet.Index equals
				// SheetIndex minus one. Example: SheetIndex 3 matches Sheet.Index 2; if that
				// writer's SheetIndex is 2, num is 1.
				int num = -1;
				if (name.SheetIndex != 0)
				{
					for (int i = 0; i < xc.camz.Count; i++)
					{
						SheetSaveWriter sheetWriter = (SheetSaveWriter)xc.camz[i];
						if (name.SheetIndex - 1 == sheetWriter.Sheet.Index)
						{
							num = sheetWriter.SheetIndex - 1;
							break;
						}
					}
				}
				string text2 = name.Text;
				// A cfzu() below 1 is replaced by Name.cfzf of the text; any result above -1
				// prefixes the name with a fixed string.
				int num2 = name.cfzu();
				if (num2 < 1)
				{
					num2 = Name.cfzf(text2);
				}
				if (num2 > -1)
				{
					text2 = StringTable.xjd(-301460148) + text2;
				}
				// helpString, function and comment come from cfyq, cfyp and Comment; null values
				// are omitted by WriteDefinedName.
				WriteDefinedName(xw, text2, num, text, name.cfzj(), name.cfyq, name.cfyp, name.Comment);
			}
		}
		xw.WriteFullEndElement();
	}
	[BoolFlag(true)]
	private void WriteDefinedName(XmlStreamWriter xw, string name, int SheetId, string RefersTo, bool Hidden, string helpString, string function, string comment)
	{
		xw.WriteSimpleElement(StringTable.xjd(-301130433));
		xw.WriteEscapedAttribute(StringTable.xjd(-301357850), name);
		// A SheetId of -1 omits the sheet attribute; Hidden, helpString, function and comment are
		// each written only when set.
		if (SheetId != -1)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301115427), EnumStringConverter.adba(SheetId));
		}
		if (Hidden)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301208464), StringTable.xjd(-301362082));
		}
		if (helpString != null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301165431), helpString);
		}
		if (function != null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301165325), function);
		}
		if (comment != null)
		{
			xw.WriteEscapedAttribute(StringTable.xjd(-301122550), comment);
		}
		// The formula text becomes the element's text content, written after all attributes.
		xw.WriteText(RefersTo);
		xw.WriteFullEndElement();
	}
}
