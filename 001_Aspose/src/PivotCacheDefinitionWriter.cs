/*
 * Serializes one pivot cache, together with the source name and source cell references held by a
 * PivotCacheBuilder, into a single XML part through XmlStreamWriter. WriteContent opens the root
 * element, writes its attributes and then calls the section writers in a fixed order, and that
 * order becomes the order of the child elements in the output. Most section writers return without
 * writing when their backing collection is null. Cache fields and calculated items share the
 * context's FormulaExporter, which is created on first need. Every date conversion uses the 1904
 * date-system flag that the constructor reads once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

/// <summary>
/// Each instance is bound in its constructor to one builder and its cache, and WriteContent is the
/// override that PartWriterBase calls to produce the part. A different cache needs a new writer.
/// </summary>
internal sealed class PivotCacheDefinitionWriter : PartWriterBase
{
	/// <summary>
	/// Supplies the namespaces for the root element, the workbook settings read in the constructor,
	/// and the FormulaExporter that cache fields and calculated items share and may create on
	/// demand.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	/// <summary>
	/// Taken from builder.SourceCache in the constructor. Nearly every element and attribute
	/// written here is read from this object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.Pivot.PivotCache pivotCache;

	/// <summary>
	/// Supplies SourceName for the root attributes and SourceFields, the cell references that the
	/// worksheet and consolidation source writers index into.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PivotCacheBuilder builder;

	/// <summary>
	/// Read once when the writer is built and passed to every ToDateString call in this class, so a
	/// later change to the workbook setting has no effect on this writer.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isDate1904;

	/// <summary>
	/// Requires exportContext.Workbook.Settings to be reachable, because the date-system flag is
	/// read here. Both arguments are stored as given.
	/// </summary>
	internal PivotCacheDefinitionWriter(ExportContext7 exportContext, PivotCacheBuilder cacheBuilder)
	{
		context = exportContext;
		builder = cacheBuilder;
		pivotCache = cacheBuilder.SourceCache;
		isDate1904 = context.Workbook.Settings.Date1904;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		// When the save options say to skip the pivot cache, the method returns before indentation
		// is switched on or anything is written or flushed, so the part gets no content from this
		// writer.
		if (pivotCache.Collection.Workbook.GetSettings().SaveOptions.IsPivotCacheSkipped())
		{
			return;
		}
		// Indentation is switched on before the first write so that the whole part is indented and
		// the newline written after the root is closed takes effect.
		writer.Indent = true;
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.GetString(-301108439));
		writer.WriteEscapedAttribute(StringTable.GetString(-301380479), context.Namespaces.GetMainNamespace());
		// Root attributes have to be written while the root element is still open and before any
		// child element, because attributes attach to the most recently opened element.
		WriteRootAttributes(writer);
		// The calls that follow fix the order of the root's children: source, fields, hierarchies,
		// KPIs, raw extension XML, calculated items, calculated members, dimensions, measure
		// groups, dimension maps, then the extension list.
		WriteCacheSource(writer);
		WriteCacheFields(writer);
		WriteCacheHierarchies(writer);
		WriteKpis(writer);
		// Raw extension XML is placed between the KPIs and the calculated items, so reordering
		// these calls moves it in the output.
		WriteRawExtensionXml(writer);
		WriteCalculatedItems(writer);
		WriteCalculatedMembers(writer);
		WriteDimensions(writer);
		WriteMeasureGroups(writer);
		WriteMeasureDimensionMaps(writer);
		// The extension list is written only when HasExtensions reports data for it, which keeps
		// an empty list element out of the output.
		if (HasExtensions())
		{
			WriteExtensions(writer);
		}
		// Closes the root element, adds a trailing newline when indenting, and flushes the
		// buffered output to the underlying stream.
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// A null hierarchy list writes nothing. An empty list still writes the container element with
	/// a count of 0, followed by one child per entry in list order.
	/// </summary>
	private void WriteCacheHierarchies(XmlStreamWriter writer)
	{
		List<CacheFieldInfo> list = pivotCache.CacheHierarchies;
		if (list == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301108458));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(list.Count));
		foreach (CacheFieldInfo item in list)
		{
			WriteCacheHierarchy(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// UniqueName and Count are always written. Every other attribute appears only when it differs
	/// from its default, which is null for strings, -1 for ParentSet, 0 for IconSet, and an unset
	/// flag for the boolean properties. All attributes must be written before the three
	/// child-writing calls at the end.
	/// </summary>
	private void WriteCacheHierarchy(XmlStreamWriter writer, CacheFieldInfo hierarchy)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301108353));
		writer.WriteEscapedAttribute(StringTable.GetString(-301108382), hierarchy.UniqueName);
		if (hierarchy.Caption != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301241433), hierarchy.Caption);
		}
		if (hierarchy.IsMeasure())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301108399), StringTable.GetString(-301362082));
		}
		if (hierarchy.IsSet())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301108413), StringTable.GetString(-301362082));
		}
		// ParentSet uses -1 as its "none" marker and IconSet uses 0, so neither value is written.
		// For example, a ParentSet of 2 writes "2" and a ParentSet of -1 writes nothing.
		if (hierarchy.ParentSet != -1)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109063), NumberFormatter.FormatInt(hierarchy.ParentSet));
		}
		if (hierarchy.IconSet != 0)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109079), NumberFormatter.FormatInt(hierarchy.IconSet));
		}
		if (hierarchy.IsAttribute())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301382476), StringTable.GetString(-301362082));
		}
		if (hierarchy.IsTime())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301406203), StringTable.GetString(-301362082));
		}
		if (hierarchy.IsKeyAttribute())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109093), StringTable.GetString(-301362082));
		}
		if (hierarchy.DefaultMemberUniqueName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109112), hierarchy.DefaultMemberUniqueName);
		}
		if (hierarchy.AllUniqueName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109014), hierarchy.AllUniqueName);
		}
		if (hierarchy.AllCaption != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109026), hierarchy.AllCaption);
		}
		if (hierarchy.DimensionUniqueName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109043), hierarchy.DimensionUniqueName);
		}
		if (hierarchy.DisplayFolder != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109205), hierarchy.DisplayFolder);
		}
		if (hierarchy.MeasureGroup != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109217), hierarchy.MeasureGroup);
		}
		if (hierarchy.IsMeasures())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109236), StringTable.GetString(-301362082));
		}
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(hierarchy.Count));
		if (hierarchy.IsOneField())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109123), StringTable.GetString(-301362082));
		}
		if (hierarchy.HasMemberValueDatatype())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109138), NumberFormatter.FormatInt(hierarchy.GetMemberValueDatatype()));
		}
		// Unlike the plain flags, the unbalanced and unbalanced-group attributes are written
		// whenever a value is present, and the value is then chosen between the two flag strings.
		// An explicitly false value is therefore kept in the output rather than dropped.
		if (hierarchy.HasUnbalanced())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301109164), hierarchy.IsUnbalanced() ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
		}
		if (hierarchy.HasUnbalancedGroup())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301108805), hierarchy.IsUnbalancedGroup() ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
		}
		if (hierarchy.IsHidden())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301208464), StringTable.GetString(-301362082));
		}
		// The children follow in a fixed order: field usage, then group levels, then the extension
		// list. Each one writes nothing when its data is absent.
		WriteFieldsUsage(writer, hierarchy);
		WriteGroupLevels(writer, hierarchy);
		WriteCacheHierarchyExtensions(writer, hierarchy);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes an extension list with up to two entries. The first entry is in the X14 namespace and
	/// carries hierarchy options and set levels. The second is in the X15 namespace and carries the
	/// aggregated column.
	/// </summary>
	private void WriteCacheHierarchyExtensions(XmlStreamWriter writer, CacheFieldInfo hierarchy)
	{
		if (!hierarchy.HasExtensions())
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301125070));
		if (hierarchy.HasHierarchyExtension())
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301108819));
			writer.WriteEscapedAttribute(StringTable.GetString(-301125002), ConstantsHolder.X14Namespace);
			writer.WriteSimpleElement(StringTable.GetString(-301108744));
			// An ignored hierarchy writes only the ignored attribute. The three other options are
			// considered only when the hierarchy is not ignored.
			if (hierarchy.IsIgnored())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108761), StringTable.GetString(-301362082));
			}
			else
			{
				// Flatten-hierarchies and hierarchize-distinct are written only when they are off,
				// so their "on" state is the one left implicit in the output.
				if (!hierarchy.IsFlattenHierarchies())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301108782), StringTable.GetString(-301355666));
				}
				if (hierarchy.IsMeasuresSet())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301108935), StringTable.GetString(-301362082));
				}
				if (!hierarchy.IsHierarchizeDistinct())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301108945), StringTable.GetString(-301355666));
				}
			}
			// SetLevels is written as a count followed by one child per level in array order. For
			// example, {0, 2} writes a count of 2 and children with the values 0 and 2.
			if (hierarchy.SetLevels != null)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301108971));
				writer.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(hierarchy.SetLevels.Length));
				for (int i = 0; i < hierarchy.SetLevels.Length; i++)
				{
					writer.WriteSimpleElement(StringTable.GetString(-301108871));
					writer.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(hierarchy.SetLevels[i]));
					writer.WriteFullEndElement();
				}
				writer.WriteFullEndElement();
			}
			// The first close ends the inner options element and the second ends the X14 extension
			// entry.
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		// The aggregated column goes in its own extension entry, separate from the X14 entry, so a
		// hierarchy can carry either entry or both.
		if (hierarchy.HasAggregatedColumn())
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301108882));
			writer.WriteEscapedAttribute(StringTable.GetString(-301124615), ConstantsHolder.X15Namespace);
			writer.WriteSimpleElement(StringTable.GetString(-301107527));
			writer.WriteEscapedAttribute(StringTable.GetString(-301107552), NumberFormatter.FormatInt(hierarchy.AggregatedColumn));
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		// Closes the extension list. If HasExtensions is true but neither inner condition holds,
		// the list is written with no entries.
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A null FieldsUsage writes nothing. Otherwise the container carries the array length,
	/// followed by one child per index. For example, {3, 7} writes a count of 2 and children with
	/// the values 3 and 7.
	/// </summary>
	private void WriteFieldsUsage(XmlStreamWriter writer, CacheFieldInfo hierarchy)
	{
		if (hierarchy.FieldsUsage == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107575));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(hierarchy.FieldsUsage.Length));
		for (int i = 0; i < hierarchy.FieldsUsage.Length; i++)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301107457));
			writer.WriteAttributeValue(StringTable.GetString(-301208323), NumberFormatter.FormatInt(hierarchy.FieldsUsage[i]));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Group levels nest three deep: each level holds its groups, and each group holds its members.
	/// Every layer is skipped when its list is null and is written with its count otherwise.
	/// </summary>
	private void WriteGroupLevels(XmlStreamWriter writer, CacheFieldInfo hierarchy)
	{
		List<FieldGroupItem> groupLevels = hierarchy.GroupLevels;
		if (groupLevels == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107474));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(groupLevels.Count));
		foreach (FieldGroupItem item in groupLevels)
		{
			WriteGroupLevel(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// UniqueName and Caption are written whatever their value. The user and custom-rollup flags
	/// appear only when set, and the groups are written after the attributes.
	/// </summary>
	private void WriteGroupLevel(XmlStreamWriter writer, FieldGroupItem level)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301107492));
		writer.WriteEscapedAttribute(StringTable.GetString(-301108382), level.UniqueName);
		writer.WriteEscapedAttribute(StringTable.GetString(-301241433), level.Caption);
		if (level.IsUser)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301107517), StringTable.GetString(-301362082));
		}
		if (level.IsCustomRollUp)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301107656), StringTable.GetString(-301362082));
		}
		WriteGroups(writer, level.Groups);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A null group list writes nothing. An empty list writes the container with a count of 0.
	/// </summary>
	private void WriteGroups(XmlStreamWriter writer, List<GroupLevelInfo> groups)
	{
		if (groups == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107667));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(groups.Count));
		foreach (GroupLevelInfo item in groups)
		{
			WriteGroup(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Name, UniqueName and Caption are always written. UniqueParent is written only when non-null,
	/// and Id only when it is not -1. The members are written last, inside the group element.
	/// </summary>
	private void WriteGroup(XmlStreamWriter writer, GroupLevelInfo group)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301284201));
		writer.WriteEscapedAttribute(StringTable.GetString(-301357850), group.Name);
		writer.WriteEscapedAttribute(StringTable.GetString(-301108382), group.UniqueName);
		writer.WriteEscapedAttribute(StringTable.GetString(-301241433), group.Caption);
		if (group.UniqueParent != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301107688), group.UniqueParent);
		}
		if (group.Id != -1)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301379500), NumberFormatter.FormatInt(group.Id));
		}
		WriteGroupMembers(writer, group.Members);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each member writes its unique name, plus a group flag when the member is itself a group.
	/// Members are written in list order.
	/// </summary>
	private void WriteGroupMembers(XmlStreamWriter writer, List<GroupItemInfo> members)
	{
		if (members == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107699));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(members.Count));
		foreach (GroupItemInfo item in members)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301107598));
			writer.WriteEscapedAttribute(StringTable.GetString(-301108382), item.UniqueName);
			if (item.IsGroup)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301284201), StringTable.GetString(-301362082));
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each measure group writes only its name and caption. The count attribute comes from the
	/// list, so it always equals the number of children written.
	/// </summary>
	private void WriteMeasureGroups(XmlStreamWriter writer)
	{
		List<CacheFieldRange> measureGroups = pivotCache.MeasureGroups;
		if (measureGroups == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107616));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(measureGroups.Count));
		foreach (CacheFieldRange item in measureGroups)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301109217));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), item.Name);
			writer.WriteEscapedAttribute(StringTable.GetString(-301241433), item.Caption);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Name and Mdx are written for every member. MemberName, Hierarchy and Parent are written when
	/// non-null, SolveOrder when non-zero, and the set flag when IsSet is true. The extensions are
	/// written inside the member element, after these attributes.
	/// </summary>
	private void WriteCalculatedMembers(XmlStreamWriter writer)
	{
		List<CacheFieldDataItem> calculatedMembers = pivotCache.CalculatedMembers;
		if (calculatedMembers == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107628));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(calculatedMembers.Count));
		foreach (CacheFieldDataItem item in calculatedMembers)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301107268));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), item.Name);
			writer.WriteEscapedAttribute(StringTable.GetString(-301110645), item.Mdx);
			if (item.MemberName != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107291), item.MemberName);
			}
			if (item.Hierarchy != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107308), item.Hierarchy);
			}
			if (item.Parent != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107324), item.Parent);
			}
			if (item.SolveOrder != 0)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301107209), NumberFormatter.FormatInt(item.SolveOrder));
			}
			if (item.IsSet)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301108413), StringTable.GetString(-301362082));
			}
			WriteCalculatedMemberExtensions(item, writer);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Opens three nested elements (the extension list, one X14 extension entry, and the options
	/// element) and closes all three at the end, so the tuple set ends up inside the options
	/// element.
	/// </summary>
	private void WriteCalculatedMemberExtensions(CacheFieldDataItem member, XmlStreamWriter writer)
	{
		if (!member.HasExtensions())
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301125070));
		writer.WriteSimpleElement(StringTable.GetString(-301125075));
		writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301107226));
		writer.WriteEscapedAttribute(StringTable.GetString(-301125002), ConstantsHolder.X14Namespace);
		writer.WriteSimpleElement(StringTable.GetString(-301107407));
		// Empty strings are treated like null here, so an empty DisplayFolder or MdxLong writes no
		// attribute. The hierarchy writers, by contrast, check only for null.
		if (!string.IsNullOrEmpty(member.DisplayFolder))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301109205), member.DisplayFolder);
		}
		// As in the hierarchy extensions, flatten-hierarchies and hierarchize-distinct are written
		// only when off, while dynamic-set is written only when on.
		if (!member.IsFlattenHierarchies())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301108782), StringTable.GetString(-301355666));
		}
		if (member.IsDynamicSet())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301107426), StringTable.GetString(-301362082));
		}
		if (!member.IsHierarchizeDistinct())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301108945), StringTable.GetString(-301355666));
		}
		if (!string.IsNullOrEmpty(member.MdxLong))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301107443), member.MdxLong);
		}
		WriteTupleSet(member, writer);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Both TupleRows and TupleColumns must be non-null, or nothing is written. Their lengths give
	/// the two count attributes, and the column headers are written before the rows.
	/// </summary>
	private void WriteTupleSet(CacheFieldDataItem member, XmlStreamWriter writer)
	{
		if (member.TupleRows == null || member.TupleColumns == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107329));
		writer.WriteAttributeValue(StringTable.GetString(-301107348), NumberFormatter.FormatInt(member.TupleRows.Length));
		writer.WriteAttributeValue(StringTable.GetString(-301107363), NumberFormatter.FormatInt(member.TupleColumns.Length));
		writer.WriteSimpleElement(StringTable.GetString(-301107389));
		PivotItemRecord2[] columns = member.TupleColumns;
		// Each column header writes its unique name and display name in array order. Both
		// attributes are written without a null check.
		foreach (PivotItemRecord2 column in columns)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301108047));
			writer.WriteEscapedAttribute(StringTable.GetString(-301108382), column.UniqueName);
			writer.WriteEscapedAttribute(StringTable.GetString(-301108064), column.DisplayName);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteSimpleElement(StringTable.GetString(-301108076));
		PivotCellRecord[][] rows = member.TupleRows;
		// Rows are written in order, and each row writes one cell element per array entry. Nothing
		// here checks that a row has as many cells as there are columns.
		foreach (PivotCellRecord[] row in rows)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301108091));
			PivotCellRecord[] cells = row;
			foreach (PivotCellRecord cell in cells)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301107977));
				// A null cell still produces an empty cell element, so the positions of the
				// following cells are kept. For example, a row {a, null, b} writes three cell
				// elements, and only the first and third carry attributes.
				if (cell != null)
				{
					if (cell.Text != null)
					{
						writer.WriteEscapedAttribute(StringTable.GetString(-301285214), cell.Text);
					}
					if (cell.DateText != null)
					{
						writer.WriteEscapedAttribute(StringTable.GetString(-301457252), cell.DateText);
					}
				}
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each dimension writes its measure flag first, when set, followed by its name, unique name
	/// and caption, which are always written.
	/// </summary>
	private void WriteDimensions(XmlStreamWriter writer)
	{
		List<CacheDimension> dimensions = pivotCache.Dimensions;
		if (dimensions == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107995));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(dimensions.Count));
		foreach (CacheDimension item in dimensions)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301327403));
			if (item.IsMeasure)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301108399), StringTable.GetString(-301362082));
			}
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), item.Name);
			writer.WriteEscapedAttribute(StringTable.GetString(-301108382), item.UniqueName);
			writer.WriteEscapedAttribute(StringTable.GetString(-301241433), item.Caption);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each map entry omits any index that is -1. For example, MeasureGroupIndex 0 with
	/// DimensionIndex -1 writes only the measure-group attribute.
	/// </summary>
	private void WriteMeasureDimensionMaps(XmlStreamWriter writer)
	{
		List<CacheGroupItem> maps = pivotCache.MeasureDimensionMaps;
		if (maps == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301108012));
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(maps.Count));
		foreach (CacheGroupItem item in maps)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301242048));
			if (item.MeasureGroupIndex != -1)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301109217), NumberFormatter.FormatInt(item.MeasureGroupIndex));
			}
			if (item.DimensionIndex != -1)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301327403), NumberFormatter.FormatInt(item.DimensionIndex));
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The stored string is written as-is, without escaping, so it must already be well-formed XML
	/// that fits at this point inside the root element.
	/// </summary>
	private void WriteRawExtensionXml(XmlStreamWriter writer)
	{
		if (pivotCache.RawExtensionXml != null)
		{
			writer.WriteRawString(pivotCache.RawExtensionXml);
		}
	}

	/// <summary>
	/// A null KPI list writes nothing. Each KPI always writes its unique name and Value, and every
	/// other attribute is written only when non-null.
	/// </summary>
	private void WriteKpis(XmlStreamWriter writer)
	{
		List<CacheParameterInfo> kpis = pivotCache.Kpis;
		if (kpis == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301108031));
		// The count is read from pivotCache.Kpis, which is the same list that the loop enumerates.
		writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.FormatInt(pivotCache.Kpis.Count));
		foreach (CacheParameterInfo item in kpis)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301108162));
			writer.WriteEscapedAttribute(StringTable.GetString(-301108382), item.UniqueName);
			if (item.Caption != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301241433), item.Caption);
			}
			if (item.DisplayFolder != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301109205), item.DisplayFolder);
			}
			if (item.MeasureGroup != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301109217), item.MeasureGroup);
			}
			if (item.Parent != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107324), item.Parent);
			}
			writer.WriteEscapedAttribute(StringTable.GetString(-301358120), item.Value);
			if (item.Goal != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108172), item.Goal);
			}
			if (item.Status != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108191), item.Status);
			}
			if (item.Trend != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108196), item.Trend);
			}
			if (item.Weight != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108216), item.Weight);
			}
			if (item.Time != null)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301406203), item.Time);
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Only CacheIdTracker is checked, so the root extension list is written exactly when a tracker
	/// is present.
	/// </summary>
	private bool HasExtensions()
	{
		if (pivotCache.CacheIdTracker != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes one X14 extension entry holding the tracker's flags and the cache id. Each flag is
	/// written only when true.
	/// </summary>
	private void WriteExtensions(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301125070));
		if (pivotCache.CacheIdTracker != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301108101));
			writer.WriteEscapedAttribute(StringTable.GetString(-301125002), ConstantsHolder.X14Namespace);
			writer.WriteSimpleElement(StringTable.GetString(-301108138));
			PivotCacheIdTracker tracker = pivotCache.CacheIdTracker;
			if (tracker.IsHidden)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301107785), StringTable.GetString(-301362082));
			}
			// GetCacheId is called twice: once to check for the -1 "no id" value and once to
			// produce the text that is written.
			if (pivotCache.GetCacheId() != -1)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301107802), EnumStringConverter.IntToString(pivotCache.GetCacheId()));
			}
			if (tracker.IsSelected)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301107829), StringTable.GetString(-301362082));
			}
			if (tracker.IsExpanded)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301107724), StringTable.GetString(-301362082));
			}
			if (tracker.IsCollapsed)
			{
				writer.WriteAttributeValue(StringTable.GetString(-301107753), StringTable.GetString(-301362082));
			}
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A null or empty calculated-item collection writes nothing at all, not even the container
	/// element.
	/// </summary>
	[BoolFlag(true)]
	private void WriteCalculatedItems(XmlStreamWriter writer)
	{
		if (pivotCache.CalculatedItems == null)
		{
			return;
		}
		int num = pivotCache.CalculatedItems.Count;
		if (num == 0)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107906));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(num));
		PageCollection calculatedItems = pivotCache.CalculatedItems;
		// An existing exporter is reset once before the items are written. If the exporter does
		// not exist yet, WriteCalculatedItem creates it and resets it itself.
		if (context.FormulaExporter != null)
		{
			context.FormulaExporter.Reset();
		}
		for (int i = 0; i < calculatedItems.Count; i++)
		{
			PageRef item = calculatedItems[i];
			WriteCalculatedItem(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one calculated item: the formula attribute, then a pivot area whose attributes are
	/// the data-only flag, the outline flag and the axis, then one reference per filter. Three
	/// elements are opened and closed here.
	/// </summary>
	[BoolFlag(true)]
	private void WriteCalculatedItem(XmlStreamWriter writer, PageRef item)
	{
		string text;
		PivotArea area = item.Area;
		PivotAreaFilterCollection filters = area.FilterCollection;
		// An item whose area has no filters returns before any element is opened, so it
		// contributes no output.
		int count = filters.Count;
		if (count == 0)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107936));
		// Items without tokens use the stored Formula string directly. Items with tokens have them
		// rendered by the shared FormulaExporter into a StringBuilder.
		if (item.FormulaTokens == null)
		{
			text = item.Formula;
		}
		else
		{
			// The exporter is created lazily and reset right after creation. When it already
			// exists, it is not reset again here.
			if (context.FormulaExporter == null)
			{
				context.CreateFormulaExporter();
				context.FormulaExporter.Reset();
			}
			// Owner is set per item before the export, so the exporter works relative to the item
			// whose tokens it is rendering.
			context.FormulaExporter.Owner = item;
			StringBuilder stringBuilder = new StringBuilder(item.FormulaTokens.Length);
			context.FormulaExporter.ExportTokens(item.FormulaTokens, 0, item.FormulaTokens.Length, stringBuilder);
			// ToString(1, Length - 1) drops the first character of the exported text. For example,
			// 5 exported characters become the 4 characters that start at index 1. An empty result
			// would make this call throw.
			text = stringBuilder.ToString(1, stringBuilder.Length - 1);
		}
		// If the text, from either source, starts with the looked-up prefix, one more leading
		// character is removed. A null formula writes no formula attribute.
		if (text != null && text.StartsWith(StringTable.GetString(-301352423)))
		{
			text = text.Substring(1);
		}
		if (text != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301334521), text);
		}
		writer.WriteSimpleElement(StringTable.GetString(-301107957));
		// Both boolean flags are written as the integers 1 or 0, and the axis is converted to text
		// by EnumStringConverter.
		writer.WriteEscapedAttribute(StringTable.GetString(-301107845), EnumStringConverter.IntToString(area.IsDataOnly() ? 1 : 0));
		writer.WriteEscapedAttribute(StringTable.GetString(-301107862), EnumStringConverter.IntToString(area.IsOutline ? 1 : 0));
		writer.WriteEscapedAttribute(StringTable.GetString(-301107868), EnumStringConverter.PivotFieldTypeToString(area.Axis));
		writer.WriteSimpleElement(StringTable.GetString(-301107896));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(count));
		for (int i = 0; i < count; i++)
		{
			PivotAreaFilter filter = filters[i];
			WriteAreaFilter(writer, filter);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteAreaFilter(XmlStreamWriter writer, PivotAreaFilter filter)
	{
		// A filter with no selected indexes writes nothing. Otherwise the element carries the
		// field number (cast to int) and the count, followed by one child per selected index in
		// order.
		int num = filter.SelectedIndexes.GetCount();
		if (num == 0)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301425515));
		writer.WriteEscapedAttribute(StringTable.GetString(-301328534), EnumStringConverter.IntToString((int)filter.GetField()));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(num));
		for (int i = 0; i < num; i++)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301208323));
			writer.WriteEscapedAttribute(StringTable.GetString(-301452720), EnumStringConverter.IntToString(filter.SelectedIndexes[i]));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The container element is always written. When CacheFields is null, it is written empty with
	/// no count attribute.
	/// </summary>
	[BoolFlag(true)]
	private void WriteCacheFields(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301118785));
		if (pivotCache.CacheFields != null)
		{
			// An existing exporter is prepared, and its Owner is set to the cache, before any
			// field is written. If the exporter does not exist here, this step is skipped and
			// WriteCacheField creates it when a field first has tokens.
			if (context.FormulaExporter != null)
			{
				context.FormulaExporter.Prepare();
				context.FormulaExporter.Owner = pivotCache;
			}
			writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(pivotCache.CacheFields.Count));
			List<CacheField> cacheFields = pivotCache.CacheFields;
			for (int i = 0; i < cacheFields.Count; i++)
			{
				CacheField field = cacheFields[i];
				WriteCacheField(writer, field);
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The element is opened with the given name. It gets the value attribute when text is
	/// non-null, the unused and shared flags when set, and the caption when present, followed by
	/// the property-index children.
	/// </summary>
	private void WriteItemElement(XmlStreamWriter writer, FormulaValue3 value, string elementName, string text)
	{
		bool isUnused = value.IsUnused;
		bool isShared = value.IsShared;
		writer.WriteSimpleElement(elementName);
		if (text != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301452720), text);
		}
		if (isUnused)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301285976), StringTable.GetString(-301362082));
		}
		if (isShared)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301285214), StringTable.GetString(-301362082));
		}
		if (value.Caption != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301284523), value.Caption);
		}
		// Null PropertyIndexes count as 0, which writes neither the count attribute nor any
		// children. For example, {0, 4} writes a count of 2, a first child with no value attribute
		// and a second child with the value 4.
		int num = ((value.PropertyIndexes != null) ? value.PropertyIndexes.Length : 0);
		if (num > 0)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301136802), NumberFormatter.FormatInt(num));
			for (int i = 0; i < num; i++)
			{
				int index = value.PropertyIndexes[i];
				writer.WriteSimpleElement(StringTable.GetString(-301208323));
				// A property index of 0 writes a child element with no value attribute, so the
				// element's position still records it.
				if (index != 0)
				{
					writer.WriteAttributeValue(StringTable.GetString(-301452720), NumberFormatter.FormatInt(index));
				}
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
	}

	private void WriteSharedItem(XmlStreamWriter writer, FormulaValue3 value)
	{
		// A null value is not handed on to WriteItemElement, which reads properties of it. A
		// null entry writes an empty item instead.
		if (value == null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301457268));
			writer.WriteFullEndElement();
			return;
		}
		// Each kind maps to its own element name and value text. Empty items carry no value. Any
		// kind outside these six cases writes no element.
		switch (value.GetKind())
		{
		case ValueKind7.Empty:
			WriteItemElement(writer, value, StringTable.GetString(-301457268), null);
			break;
		case ValueKind7.String:
			WriteItemElement(writer, value, StringTable.GetString(-301457276), value.GetStringValue());
			break;
		case ValueKind7.Error:
			WriteItemElement(writer, value, StringTable.GetString(-301416139), value.GetErrorText());
			break;
		case ValueKind7.Boolean:
		{
			string s2 = ((!value.IsError()) ? StringTable.GetString(-301355666) : StringTable.GetString(-301362082));
			WriteItemElement(writer, value, StringTable.GetString(-301371544), s2);
			break;
		}
		case ValueKind7.Number:
		{
			// Numbers are formatted by NumberFormatter.FormatDouble, and DateTime items go through
			// ToDateString with the writer's date system.
			string s = NumberFormatter.FormatDouble(value.GetNumber());
			WriteItemElement(writer, value, StringTable.GetString(-301110655), s);
			break;
		}
		case ValueKind7.DateTime:
		{
			string text = ToDateString(value.GetNumber(), isDate1904);
			WriteItemElement(writer, value, StringTable.GetString(-301457252), text);
			break;
		}
		}
	}

	/// <summary>
	/// Converts a serial day number to a date string, or returns a fixed string when the serial
	/// reaches the date system's maximum. The short path for serials below 61 applies only to the
	/// 1900 system, so in 1904 mode even 1.0 goes through OleDateConverter.
	/// </summary>
	internal static string ToDateString(double value, bool date1904)
	{
		DateTime d = default(DateTime);
		// Serials below 61 in the 1900 system are offset from the 1899-12-30 epoch directly
		// instead of going through the OLE converter. For example, 1.0 becomes 1900-01-01 here.
		if (value < 61.0 && !date1904)
		{
			d = WorkbookConstants.Epoch1899Dec30.AddDays(value + 1.0);
		}
		else
		{
			if (date1904)
			{
				if (value >= WorkbookConstants.MaxSerial1904)
				{
					return StringTable.GetString(-301118803);
				}
			}
			else if (value >= WorkbookConstants.MaxSerial1900)
			{
				return StringTable.GetString(-301118803);
			}
			d = OleDateConverter.FromOADateValue(value, date1904);
		}
		// The output is formatted with the invariant culture, so the result does not depend on the
		// current thread's culture.
		return d.ToString(StringTable.GetString(-301118837), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Writes one cache field: the attributes first, then either a formula or the shared items,
	/// then the grouping, then the shared-index children, then the extensions. The order of these
	/// calls is the order in the output.
	/// </summary>
	[BoolFlag(true)]
	private void WriteCacheField(XmlStreamWriter writer, CacheField field)
	{
		// The SharedIndexes length is computed once. It is written as an attribute when non-zero
		// and then drives one child element per index further down.
		int num = ((field.SharedIndexes != null) ? field.SharedIndexes.Length : 0);
		writer.WriteSimpleElement(StringTable.GetString(-301118736));
		writer.WriteEscapedAttribute(StringTable.GetString(-301357850), field.Name);
		if (field.Caption != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301241433), field.Caption);
		}
		if (field.Label != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301118745), field.Label);
		}
		// PivotFieldIndex -1 is omitted, while ExtraFlags, ItemCount and Level are each omitted
		// when 0.
		if (field.PivotFieldIndex != -1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301118764), NumberFormatter.FormatInt(field.PivotFieldIndex));
		}
		if (field.ExtraFlags != 0)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301123914), NumberFormatter.FormatInt((int)field.ExtraFlags));
		}
		if (field.ItemCount != 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301107308), NumberFormatter.FormatInt(field.ItemCount));
		}
		if (field.Level != 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301118779), NumberFormatter.FormatInt(field.Level));
		}
		if (num != 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301118927), NumberFormatter.FormatInt(num));
		}
		if (field.IsFlag8())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301118938), StringTable.GetString(-301362082));
		}
		string text = null;
		// A field with tokens has its formula exported through the shared exporter, which is
		// created on first need and pointed at this field by SetField.
		if (field.FormulaTokens != null)
		{
			if (context.FormulaExporter == null)
			{
				context.CreateFormulaExporter();
			}
			context.FormulaExporter.SetField(field);
			text = field.ExportFormula(CellFlags2.Xml, context.FormulaExporter);
		}
		// There are three branches. A field with a formula writes the formula and a flag, and no
		// shared-items element. A field with IsFlag4 writes the flag and adds shared items only
		// when there are any. Every other field always writes the shared-items element, even when
		// it is empty.
		if (text != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301334521), EnumStringConverter.FormatFormula(text));
			writer.WriteEscapedAttribute(StringTable.GetString(-301118964), StringTable.GetString(-301355666));
		}
		else if (field.IsFlag4())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301118964), StringTable.GetString(-301355666));
			if (field.SharedItems != null && field.SharedItems.Count > 0)
			{
				WriteSharedItems(writer, field);
			}
		}
		else
		{
			WriteSharedItems(writer, field);
		}
		// The grouping element is written after the shared items and before the index children,
		// and only when Grouping is non-null.
		if (field.Grouping != null)
		{
			WriteFieldGroup(writer, field);
		}
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				// Each shared index becomes its own child element carrying that index, in array
				// order.
				int index = field.SharedIndexes[i];
				writer.WriteSimpleElement(StringTable.GetString(-301118864));
				writer.WriteAttributeValue(StringTable.GetString(-301452720), NumberFormatter.FormatInt(index));
				writer.WriteFullEndElement();
			}
		}
		WriteCacheFieldExtensions(writer, field);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Nothing is written unless HasGroupingData is true. Inside the list, the range-group entry
	/// (X14) and the paired-items entry (X15) are each written independently.
	/// </summary>
	private void WriteCacheFieldExtensions(XmlStreamWriter writer, CacheField field)
	{
		if (!field.HasGroupingData())
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301125070));
		if (field.HasRangeGroup())
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301118868));
			writer.WriteEscapedAttribute(StringTable.GetString(-301125002), ConstantsHolder.X14Namespace);
			writer.WriteSimpleElement(StringTable.GetString(-301118529));
			if (field.RangeGrouped)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301108761), StringTable.GetString(-301362082));
			}
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		if (field.HasPairedItems())
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301118558));
			writer.WriteEscapedAttribute(StringTable.GetString(-301124615), ConstantsHolder.X15Namespace);
			// The paired-items entry is written even when PairedItems is null or empty, but the
			// container and its children are added only when there is at least one pair. Each pair
			// writes its Id and Name.
			if (field.PairedItems != null && field.PairedItems.Count > 0)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301118467));
				foreach (IdNamePair item in field.PairedItems)
				{
					writer.WriteSimpleElement(StringTable.GetString(-301118503));
					writer.WriteEscapedAttribute(StringTable.GetString(-301273720), NumberFormatter.FormatInt(item.Id));
					writer.WriteEscapedAttribute(StringTable.GetString(-301357850), item.Name);
					writer.WriteFullEndElement();
				}
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Chooses the shared-items attributes in one of three ways. Plain-items fields get a fixed set
	/// of attributes. Fields that do not hold only zero values get attributes chosen from their
	/// option flags. Any other field gets no option attributes. The numeric range and the items
	/// follow.
	/// </summary>
	private void WriteSharedItems(XmlStreamWriter writer, CacheField field)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301118522));
		if (field.IsPlainItemsOnly())
		{
			// Option eight, or a range grouping that is numeric, selects the same attribute pair
			// in both this branch and the next. The first attribute of the pair is dropped when
			// UsesGroupingOrText is true.
			if (field.IsOptionEight() || (field.GetGroupKind() == FilterType2.Range && field.Grouping.RangeSettings.IsNumericGrouping()))
			{
				if (!field.UsesGroupingOrText())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301118668), StringTable.GetString(-301355666));
				}
				writer.WriteEscapedAttribute(StringTable.GetString(-301118690), StringTable.GetString(-301362082));
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118668), StringTable.GetString(-301355666));
			}
			writer.WriteEscapedAttribute(StringTable.GetString(-301118717), StringTable.GetString(-301355666));
			writer.WriteEscapedAttribute(StringTable.GetString(-301118602), StringTable.GetString(-301362082));
		}
		else if (!field.HasOnlyZeroValues())
		{
			// This attribute is written only when the field has no group option and either
			// IsOptionOne is false or neither option eight nor option two/four is set.
			if (!field.HasAnyGroupOption() && (!field.IsOptionOne() || (!field.IsOptionEight() && !field.HasOptionTwoOrFour())))
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118630), StringTable.GetString(-301355666));
			}
			if (field.IsOptionEight() || (field.GetGroupKind() == FilterType2.Range && field.Grouping.RangeSettings.IsNumericGrouping()))
			{
				if (!field.UsesGroupingOrText())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301118668), StringTable.GetString(-301355666));
				}
				writer.WriteEscapedAttribute(StringTable.GetString(-301118690), StringTable.GetString(-301362082));
			}
			else if (field.IsOptionOne() && !field.HasOptionTwoOrFour() && !field.HasAnyGroupOption())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118668), StringTable.GetString(-301355666));
			}
			if (!field.HasAnyGroupOption())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118717), StringTable.GetString(-301355666));
			}
			if (field.IsOptionOne())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118602), StringTable.GetString(-301362082));
			}
			if (field.IsMixedGroup())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301118651), StringTable.GetString(-301362082));
			}
			if (field.IsFlag128())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301119316), StringTable.GetString(-301362082));
			}
			// This pair is written only for option two/four without option eight. The second
			// attribute also needs IsOptionTwoValid.
			if (field.HasOptionTwoOrFour() && !field.IsOptionEight())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301119331), StringTable.GetString(-301362082));
				if (field.IsOptionTwoValid())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119360), StringTable.GetString(-301362082));
				}
			}
		}
		// A numeric range must hold at least two entries, the minimum and then the maximum. Option
		// eight writes them as dates through ToDateString, option two/four writes them as doubles,
		// and any other field writes neither.
		double[] numericRange = field.NumericRange;
		if (numericRange != null)
		{
			if (field.IsOptionEight())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301119254), ToDateString(numericRange[0], isDate1904));
				writer.WriteEscapedAttribute(StringTable.GetString(-301119260), ToDateString(numericRange[1], isDate1904));
			}
			else if (field.HasOptionTwoOrFour())
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301119274), EnumStringConverter.DoubleToString(numericRange[0]));
				writer.WriteEscapedAttribute(StringTable.GetString(-301119289), EnumStringConverter.DoubleToString(numericRange[1]));
			}
		}
		// The count attribute and the items appear only when there is at least one shared item. An
		// empty or null list leaves the element with its attributes only.
		if (field.SharedItems != null && field.SharedItems.Count > 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(field.SharedItems.Count));
			foreach (FormulaValue3 item in field.SharedItems)
			{
				WriteSharedItem(writer, item);
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the field's grouping. ItemIndex and BaseIndex are omitted when -1. A range group
	/// writes range settings, a discrete group writes its item map, and the group items follow for
	/// either kind.
	/// </summary>
	[BoolFlag(true)]
	private void WriteFieldGroup(XmlStreamWriter writer, CacheField field)
	{
		PivotGroupingState grouping = field.Grouping;
		writer.WriteSimpleElement(StringTable.GetString(-301119440));
		if (grouping.ItemIndex != -1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301119449), EnumStringConverter.IntToString(grouping.ItemIndex));
		}
		if (grouping.BaseIndex != -1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301133938), EnumStringConverter.IntToString(grouping.BaseIndex));
		}
		FilterType2 groupKind = grouping.GetGroupKind();
		if (groupKind == FilterType2.Range)
		{
			PivotGroupSettings rangeSettings = grouping.RangeSettings;
			// For a range group, the range settings element is written only when Items is
			// non-null. Without items, only the index attributes and nothing else appear for a
			// range group.
			if (grouping.Items != null)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301119459));
				// RangeOfValues is the default group-by type and is not written. IncludeColumns
				// and IncludeRows are written only when false.
				if (rangeSettings.GroupByType != PivotGroupByType.RangeOfValues)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119473), EnumStringConverter.FormatGroupByType(rangeSettings.GroupByType));
				}
				if (!rangeSettings.IncludeColumns)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119367), StringTable.GetString(-301355666));
				}
				if (!rangeSettings.IncludeRows)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119381), StringTable.GetString(-301355666));
				}
				// Value ranges write Start and End as doubles, while every other group-by type
				// writes them as dates through ToDateString. For example, Start 1.5 is written as
				// a number only under RangeOfValues.
				if (rangeSettings.GroupByType == PivotGroupByType.RangeOfValues)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119397), EnumStringConverter.DoubleToString(rangeSettings.Start));
					writer.WriteEscapedAttribute(StringTable.GetString(-301119404), EnumStringConverter.DoubleToString(rangeSettings.End));
				}
				else
				{
					string s2 = ToDateString(rangeSettings.Start, isDate1904);
					string s3 = ToDateString(rangeSettings.End, isDate1904);
					writer.WriteEscapedAttribute(StringTable.GetString(-301119417), s2);
					writer.WriteEscapedAttribute(StringTable.GetString(-301119049), s3);
				}
				// An interval of exactly 1.0 is omitted. For example, 0.5 or 10 is written, but
				// 1.0 is not.
				if (rangeSettings.Interval != 1.0)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301119071), EnumStringConverter.DoubleToString(rangeSettings.Interval));
				}
				writer.WriteFullEndElement();
			}
		}
		else if (groupKind == FilterType2.Discrete)
		{
			// A discrete group writes the item map's count followed by one child per mapped index,
			// in order.
			writer.WriteSimpleElement(StringTable.GetString(-301119083));
			writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(grouping.ItemMap.GetCount()));
			for (int i = 0; i < grouping.ItemMap.GetCount(); i++)
			{
				writer.WriteSimpleElement(StringTable.GetString(-301208323));
				writer.WriteEscapedAttribute(StringTable.GetString(-301452720), EnumStringConverter.IntToString(grouping.ItemMap[i]));
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		if (grouping.Items != null)
		{
			WriteGroupItems(writer, grouping);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Group items reuse WriteSharedItem, so they get the same per-kind element names and date
	/// handling as shared items. A null entry becomes an empty item.
	/// </summary>
	[BoolFlag(true)]
	private void WriteGroupItems(XmlStreamWriter writer, PivotGroupingState grouping)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301119100));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(grouping.Items.Count));
		foreach (FormulaValue3 item in grouping.Items)
		{
			WriteSharedItem(writer, item);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Only sheet, consolidation and external sources write a source element. Any other source type
	/// writes nothing here.
	/// </summary>
	private void WriteCacheSource(XmlStreamWriter writer)
	{
		PivotTableSourceType pivotTableSourceType = pivotCache.Source.GetSourceType();
		switch (pivotTableSourceType)
		{
		case PivotTableSourceType.Sheet:
			WriteWorksheetSource(writer);
			break;
		case PivotTableSourceType.Consolidation:
			WriteConsolidationSource(writer);
			break;
		case PivotTableSourceType.External:
			writer.WriteSimpleElement(StringTable.GetString(-301118997));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357884), StringTable.GetString(-301119015));
			// The external case relies on Source being a PivotSourceInfo whenever GetSourceType
			// reports External. Otherwise this cast throws InvalidCastException.
			PivotSourceInfo sourceInfo = (PivotSourceInfo)pivotCache.Source;
			string s = EnumStringConverter.IntToString(sourceInfo.CacheIndex);
			writer.WriteEscapedAttribute(StringTable.GetString(-301119030), s);
			WriteExternalSourceExtensions(writer, sourceInfo);
			writer.WriteFullEndElement();
			break;
		}
	}

	/// <summary>
	/// A null SourceReference writes nothing. Otherwise the extension list holds one X14 entry
	/// naming the reference.
	/// </summary>
	private void WriteExternalSourceExtensions(XmlStreamWriter writer, PivotSourceInfo sourceInfo)
	{
		if (sourceInfo.SourceReference == null)
		{
			return;
		}
		writer.WriteSimpleElement(StringTable.GetString(-301125070));
		if (sourceInfo.SourceReference != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301125075));
			writer.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301119169));
			writer.WriteEscapedAttribute(StringTable.GetString(-301125002), ConstantsHolder.X14Namespace);
			writer.WriteSimpleElement(StringTable.GetString(-301119222));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), sourceInfo.SourceReference);
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The consolidation case relies on Source being a PivotFieldSet. The source element and a
	/// nested consolidation element are both closed at the end.
	/// </summary>
	private void WriteConsolidationSource(XmlStreamWriter writer)
	{
		PivotFieldSet fieldSet = (PivotFieldSet)pivotCache.Source;
		writer.WriteSimpleElement(StringTable.GetString(-301118997));
		writer.WriteEscapedAttribute(StringTable.GetString(-301357884), StringTable.GetString(-301119113));
		writer.WriteSimpleElement(StringTable.GetString(-301119113));
		// IsAutoPage is written only when false. Pages and range sets are each written only when
		// non-null.
		if (!fieldSet.IsAutoPage)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301119141), StringTable.GetString(-301355666));
		}
		if (fieldSet.Pages != null)
		{
			WritePages(writer, fieldSet.Pages);
		}
		if (fieldSet.RangeSets != null)
		{
			WriteRangeSets(writer, fieldSet.RangeSets);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each page is written as its own element containing one item per string, so the outer count
	/// is the number of pages and each inner count is that page's item count.
	/// </summary>
	[BoolFlag(true)]
	private void WritePages(XmlStreamWriter writer, string[][] pages)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301119148));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(pages.Length));
		for (int i = 0; i < pages.Length; i++)
		{
			string[] page = pages[i];
			WritePage(writer, page);
		}
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WritePage(XmlStreamWriter writer, string[] pageItems)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301306619));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(pageItems.Length));
		for (int i = 0; i < pageItems.Length; i++)
		{
			string s = pageItems[i];
			writer.WriteSimpleElement(StringTable.GetString(-301119168));
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), s);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The range sets and builder.SourceFields are read in parallel by position, so SourceFields
	/// needs at least as many entries as rangeSets, or the indexer fails.
	/// </summary>
	[BoolFlag(true)]
	private void WriteRangeSets(XmlStreamWriter writer, ConsolidationItem[] rangeSets)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301117775));
		writer.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.IntToString(rangeSets.Length));
		for (int i = 0; i < rangeSets.Length; i++)
		{
			int[] pageItemIndexes = rangeSets[i].PageItemIndexes;
			WriteRangeSet(writer, pageItemIndexes, builder.SourceFields[i]);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes page-item indexes from the fourth down to the first, each only when the array is long
	/// enough. The second index is also skipped when it is -1. For example, {0, -1, 2} writes index
	/// 2 and then index 0.
	/// </summary>
	[BoolFlag(true)]
	private void WriteRangeSet(XmlStreamWriter writer, int[] pageItemIndexes, CellAreaReference reference)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301117791));
		if (pageItemIndexes.Length >= 4)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301136516), EnumStringConverter.IntToString(pageItemIndexes[3]));
		}
		if (pageItemIndexes.Length >= 3)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117806), EnumStringConverter.IntToString(pageItemIndexes[2]));
		}
		if (pageItemIndexes.Length >= 2 && pageItemIndexes[1] != -1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117815), EnumStringConverter.IntToString(pageItemIndexes[1]));
		}
		if (pageItemIndexes.Length >= 1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117824), EnumStringConverter.IntToString(pageItemIndexes[0]));
		}
		// A reference with a cell area writes its address under one attribute name. Otherwise a
		// non-empty address is written under the name attribute, and an empty one writes neither.
		if (reference.UsesCellArea)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301281865), reference.Address);
		}
		else if (!string.IsNullOrEmpty(reference.Address))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), reference.Address);
		}
		if (reference.SheetName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301226494), reference.SheetName);
		}
		if (reference.Display != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301105037), reference.Display);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Opens the source element and the worksheet source element, both closed at the end. The
	/// reference always comes from SourceFields[0], so the builder needs at least one source field.
	/// </summary>
	[BoolFlag(true)]
	private void WriteWorksheetSource(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301118997));
		writer.WriteEscapedAttribute(StringTable.GetString(-301357884), StringTable.GetString(-301263314));
		writer.WriteSimpleElement(StringTable.GetString(-301117697));
		CellAreaReference reference = builder.SourceFields[0];
		if (reference.UsesCellArea)
		{
			// An area spanning rows 0 through 1048575 has its address rebuilt from its two corner
			// cells joined by ':', instead of using reference.Address. Any other area uses Address
			// as stored.
			if (reference.Area.EndRow == 1048575 && reference.Area.StartRow == 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				CellsHelper.AppendCellName(stringBuilder, reference.Area.StartRow, reference.Area.StartColumn);
				stringBuilder.Append(':');
				CellsHelper.AppendCellName(stringBuilder, reference.Area.EndRow, reference.Area.EndColumn);
				writer.WriteEscapedAttribute(StringTable.GetString(-301281865), stringBuilder.ToString());
			}
			else
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301281865), reference.Address);
			}
		}
		else if (!string.IsNullOrEmpty(reference.Address))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301357850), reference.Address);
		}
		// SheetName is skipped when empty as well as when null, whereas WriteRangeSet skips it
		// only when null.
		if (!string.IsNullOrEmpty(reference.SheetName))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301226494), reference.SheetName);
		}
		if (reference.Display != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301105037), reference.Display);
		}
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the root's namespace declarations and fixed attribute pairs, then attributes taken
	/// from the builder and the cache. Optional values are omitted when they are at their defaults.
	/// </summary>
	[BoolFlag(true)]
	private void WriteRootAttributes(XmlStreamWriter writer)
	{
		// The relationship namespace is declared as a qualified attribute on the root before any
		// other attribute.
		writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301432573), null, context.Namespaces.GetRelationshipNamespace());
		writer.WriteEscapedAttribute(StringTable.GetString(-301081430), StringTable.GetString(-301081445));
		writer.WriteEscapedAttribute(StringTable.GetString(-301122392), StringTable.GetString(-301122403));
		writer.WriteEscapedAttribute(StringTable.GetString(-301122412), StringTable.GetString(-301122427));
		if (builder.SourceName != null)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301105037), builder.SourceName);
		}
		if (pivotCache.IsInvalid())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117727), StringTable.GetString(-301362082));
		}
		// This attribute is written when the cache is not set to save data or does not support the
		// Xlsx format. Either condition alone is enough.
		if (!pivotCache.IsSaveData() || !pivotCache.IsFormatSupported(FileFormatType.Xlsx))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301124888), StringTable.GetString(-301355666));
		}
		if (pivotCache.IsRefreshOnLoad())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301124988), StringTable.GetString(-301362082));
		}
		if (pivotCache.IsOptimizeMemory())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117741), StringTable.GetString(-301362082));
		}
		if (!pivotCache.IsEnableRefresh())
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117754), StringTable.GetString(-301355666));
		}
		// RefreshedDate is written only together with a non-empty RefreshedBy, and only when it is
		// greater than 0. A positive date with no refresher name is not written.
		if (!string.IsNullOrEmpty(pivotCache.RefreshedBy))
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117910), pivotCache.RefreshedBy);
			if (pivotCache.RefreshedDate > 0.0)
			{
				writer.WriteEscapedAttribute(StringTable.GetString(-301117928), NumberFormatter.FormatDecimal(pivotCache.RefreshedDate));
			}
		}
		if (pivotCache.IsBackgroundQuery())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117940), StringTable.GetString(-301362082));
		}
		// MissingItemsLimit -1 is omitted. RefreshedVersion and MinRefreshableVersion are omitted
		// when 0, while CreatedVersion and the record count are always written.
		if (pivotCache.MissingItemsLimit != -1)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301117834), NumberFormatter.FormatInt(pivotCache.MissingItemsLimit));
		}
		writer.WriteEscapedAttribute(StringTable.GetString(-301117858), NumberFormatter.FormatInt((int)pivotCache.CreatedVersion));
		if (pivotCache.RefreshedVersion != 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301122188), NumberFormatter.FormatInt((int)pivotCache.RefreshedVersion));
		}
		if (pivotCache.MinRefreshableVersion != 0)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301122211), NumberFormatter.FormatInt((int)pivotCache.MinRefreshableVersion));
		}
		writer.WriteEscapedAttribute(StringTable.GetString(-301117887), EnumStringConverter.IntToString(pivotCache.GetRecordCount()));
		if (pivotCache.IsUpgradeOnRefresh())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117513), StringTable.GetString(-301362082));
		}
		if (pivotCache.IsTupleCache())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117544), StringTable.GetString(-301362082));
		}
		if (pivotCache.IsSupportSubquery())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117553), StringTable.GetString(-301362082));
		}
		if (pivotCache.IsSupportAdvancedDrill())
		{
			writer.WriteAttributeValue(StringTable.GetString(-301117455), StringTable.GetString(-301362082));
		}
		// Extension data bytes are written as Base64 text. A null array writes nothing.
		if (pivotCache.ExtensionData != null)
		{
			writer.WriteAttributeValue(StringTable.GetString(-301122443), Base64Helper2.ToBase64String(pivotCache.ExtensionData));
		}
	}
}
