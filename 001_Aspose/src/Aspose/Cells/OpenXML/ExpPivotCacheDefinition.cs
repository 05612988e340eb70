/*
 * Serializes one pivot cache into a spreadsheetml pivotCacheDefinition XML part. Write first
 * checks the workbook's interrupt monitor, then opens the root element, writes its namespace and
 * attribute set, and emits the child sections in a fixed order: cache source, cache fields,
 * hierarchies, KPIs, raw tuple cache, calculated items, calculated members, dimensions, measure
 * groups, maps and an optional extension list. Almost all content is read from the PivotCache in
 * _cache, while source references, relationship ids and the per-range export records come from the
 * DataPivotCache. A formula builder on the shared export context is reset and given an owner
 * before calculated items and cache field formulas are rendered into text. Most sections are
 * skipped entirely when their backing list is null.
 */
using System;
using System.Collections;
using Aspose.Cells.Xml;
using Aspose.Cells.Pivot;
using Aspose.Cells.Charts;
using Aspose.Cells.Collections;
using Aspose.Cells.Tables;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Formulas.Functions;
using Aspose.Cells.Formatting;
using Aspose.Cells.Formulas;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utilities;
using Aspose.Cells.Shapes;
using Aspose.Cells.SaveConfig;
using Aspose.Cells.Tables.OTable;
using Aspose.Cells.FileFormats;
using Aspose.Cells.Config;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Writes the pivot cache definition part.
    /// </summary>
    internal class ExpPivotCacheDefinition : EntryWriter
    {
        /// <summary>
        /// Export context shared across parts. It supplies the schema namespace strings, the lazily
        /// created formula builder and the workbook settings whose Date1904 flag drives date
        /// conversion.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataExpWhole _expWhole;
        /// <summary>
        /// Cache being serialized, taken from the export data in the constructor. It is also
        /// written to: CurrentCacheField is set on it while each cache field is emitted.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Pivot.PivotCache _cache;
        /// <summary>
        /// Export-side data for the cache. It supplies RecordRelId for the root r:id and the
        /// _DataExpDcons list, whose entries are matched by index to worksheet and consolidation
        /// sources.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        DataPivotCache _dataCache;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="expWhole">Export context.</param>
        /// <param name="dCache">Pivot cache export data.</param>
        internal ExpPivotCacheDefinition(DataExpWhole expWhole, DataPivotCache dCache)
        {
            _expWhole = expWhole;
            _dataCache = dCache;
            // The cache is read from dCache itself, so _cache and _dataCache always describe the
            // same pivot cache.
            _cache = dCache._cache;
        }

        /// <summary>
        /// Writes the entry.
        /// </summary>
        /// <param name="writer">XmlTextWriter object.</param>
        internal override void Write(XmlTextWriter writer)
        {


            // When the workbook's interrupt monitor reports an interrupt, the method returns
            // before any call on the writer, so no declaration, root element or flush happens for
            // this part.
            if (_cache._u_pivotCaches
                    ._worksheets.Workbook.m_InterruptMonitor.CheckInterrupt())
            {

                return;

            }

            // The flag is set on the writer before the document is started, so it is already in
            // place for every element and attribute that follows.
            writer._IsPivotCacheDefinition = true;
            writer.WriteStartDocument(true);
            writer.WriteStartElement("pivotCacheDefinition");
            // The default namespace goes on the root right after it is opened. The helper then
            // adds the r, mc and xr prefixes used by later attributes.
            writer.WriteAttributeString("xmlns", _expWhole.SchemasHelper.SpreadsheetmlMain);
            // Root attributes must be complete before the first child element opens, which is why
            // this call comes directly after WriteStartElement.
            WritePivotCacheDefinitionAttr(writer);

            // The child sections are written in the sequence the pivotCacheDefinition schema
            // fixes. Reordering these calls would place children out of sequence.
            WriteCacheSource(writer);
            WriteCacheFields(writer);

            WriteCacheHierarchies(writer);
            WriteKpis(writer);
            WriteTupleCache(writer);

            WriteCalculatedItems(writer);

            WriteCalculatedMembers(writer);
            WriteDimensions(writer);
            WriteMeasureGroups(writer);
            WriteMaps(writer);

            // HasExt looks only at X14Options, so the root extLst exists only when those options
            // are present.
            if (HasExt())
            {
                WriteExtLst(writer);
            }

            // Closes the pivotCacheDefinition root. EndDocument then completes the document, and
            // Flush pushes any buffered output to the underlying target.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        /// <summary>
        /// Emits the cacheHierarchies block from the cache's hierarchy list. Each entry is
        /// delegated to WriteCacheHierarchy in list order, so an element's position matches its
        /// list index.
        /// </summary>
        private void WriteCacheHierarchies(XmlTextWriter writer)
        {
            List<Aspose.Cells.Pivot.PivotCacheHierarchy> cacheHierarchies = _cache._CacheHierarchies;
            // A null list suppresses the whole element. An empty but non-null list still produces
            // cacheHierarchies with count="0".
            if (cacheHierarchies == null)
            {
                return;
            }

            writer.WriteStartElement("cacheHierarchies");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(cacheHierarchies.Count));

            foreach (Aspose.Cells.Pivot.PivotCacheHierarchy cacheHierarchy in cacheHierarchies)
            {
                WriteCacheHierarchy(writer, cacheHierarchy);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one cacheHierarchy. Optional attributes are emitted only when they differ from a
        /// sentinel: null for strings, -1 for parentSet, 0 for iconSet and false for flags. The
        /// children then follow in schema order: fieldsUsage, groupLevels, extLst.
        /// </summary>
        private void WriteCacheHierarchy(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheHierarchy cacheHierarchy)
        {
            writer.WriteStartElement("cacheHierarchy");

            // Write all properties, modern syntax.
            writer.WriteAttributeString("uniqueName", cacheHierarchy.uniqueName);
            if (cacheHierarchy.caption != null) { writer.WriteAttributeString("caption", cacheHierarchy.caption); }
            if (cacheHierarchy.IsMeasure) { writer.WriteInnerAttributeString("measure", "1"); }
            if (cacheHierarchy.IsSet) { writer.WriteInnerAttributeString("set", "1"); }
            if (cacheHierarchy.parentSet != -1) { writer.WriteInnerAttributeString("parentSet", PalFormatter.IntToStr(cacheHierarchy.parentSet)); }
            if (cacheHierarchy.iconSet != 0) { writer.WriteInnerAttributeString("iconSet", PalFormatter.IntToStr(cacheHierarchy.iconSet)); }
            if (cacheHierarchy.IsAttributeHierarchy) { writer.WriteInnerAttributeString("attribute", "1"); }
            if (cacheHierarchy.IsTimeHierarchy) { writer.WriteInnerAttributeString("time", "1"); }
            if (cacheHierarchy.IsKeyHierarchy) { writer.WriteInnerAttributeString("keyAttribute", "1"); }
            if (cacheHierarchy.defaultMemberUniqueName != null) { writer.WriteAttributeString("defaultMemberUniqueName", cacheHierarchy.defaultMemberUniqueName); }
            if (cacheHierarchy.allUniqueName != null) { writer.WriteAttributeString("allUniqueName", cacheHierarchy.allUniqueName); }
            if (cacheHierarchy.allCaption != null) { writer.WriteAttributeString("allCaption", cacheHierarchy.allCaption); }
            if (cacheHierarchy.dimensionUniqueName != null) { writer.WriteAttributeString("dimensionUniqueName", cacheHierarchy.dimensionUniqueName); }
            if (cacheHierarchy.displayFolder != null) { writer.WriteAttributeString("displayFolder", cacheHierarchy.displayFolder); }
            if (cacheHierarchy.measureGroup != null) { writer.WriteAttributeString("measureGroup", cacheHierarchy.measureGroup); }
            if (cacheHierarchy.IsMeasuresHierarchy) { writer.WriteInnerAttributeString("measures", "1"); }
            // The level count is always written, even when it is 0, unlike the optional attributes
            // around it.
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(cacheHierarchy.levelCount));
            if (cacheHierarchy.IsOnlyOneField) { writer.WriteInnerAttributeString("oneField", "1"); }
            // The datatype is written only when IsAttributeMemberValueTypeKnown is set, so a
            // MemberValueDatatype of 0 can still be written when it is known.
            if (cacheHierarchy.IsAttributeMemberValueTypeKnown) { writer.WriteInnerAttributeString("memberValueDatatype", PalFormatter.IntToStr(cacheHierarchy.MemberValueDatatype)); }
            // The Set flags record whether the value was specified at all. When a flag is on, the
            // attribute is written as "1" or "0", so an explicit false survives; when it is off,
            // the attribute is absent.
            if (cacheHierarchy.IsUnbalancedSet) { writer.WriteInnerAttributeString("unbalanced", cacheHierarchy.IsUnbalanced ? "1" : "0"); }
            if (cacheHierarchy.IsUnbalancedGroupSet) { writer.WriteInnerAttributeString("unbalancedGroup", cacheHierarchy.IsUnbalancedGroup ? "1" : "0"); }
            if (cacheHierarchy.IsHidden) { writer.WriteInnerAttributeString("hidden", "1"); }

            // The order fieldsUsage, groupLevels, extLst is required by the schema for
            // cacheHierarchy children.
            this.WriteFieldUsages(writer, cacheHierarchy);
            this.WriteGroupLevels(writer, cacheHierarchy);

            this.WriteCacheHierarchyExtLst(writer, cacheHierarchy);

            writer.WriteEndElement(); // cacheHierarchy
        }

        /// <summary>
        /// Writes the per-hierarchy extension list. It can hold an x14 ext with flags and set
        /// levels and an x15 ext with the aggregated column, each under its own uri and namespace
        /// prefix.
        /// </summary>
        private void WriteCacheHierarchyExtLst(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheHierarchy cacheHierarchy)
        {
            // HasExt gates the extLst element. HasExt14 and HasExt15 then decide which ext
            // children appear inside it.
            if (!cacheHierarchy.HasExt)
            {
                return;
            }

            writer.WriteStartElement("extLst");

            // 1st: Write Ext14.
            if (cacheHierarchy.HasExt14)
            {
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{8CF416AD-EC4C-4aba-99F5-12A058AE0983}");
                writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

                writer.WriteStartElement("x14:cacheHierarchy");
                // An ignorable hierarchy gets only ignore="1", and its three flags are skipped.
                // Otherwise flattenHierarchies and hierarchizeDistinct are written only when
                // false, and measuresSet only when true.
                if (cacheHierarchy.Ignorable)
                    writer.WriteAttributeString("ignore", "1");
                else
                {
                    if (!cacheHierarchy.IsFlattenHierarchies)
                        writer.WriteAttributeString("flattenHierarchies", "0");
                    if (cacheHierarchy.IsMeasureSet)
                        writer.WriteAttributeString("measuresSet", "1");
                    if (!cacheHierarchy.IsHierarchizeDistinct)
                        writer.WriteAttributeString("hierarchizeDistinct", "0");
                }

                // Write setLevels
                if (cacheHierarchy.setLevels != null)
                {
                    writer.WriteStartElement("x14:setLevels");
                    // The outer count is the number of levels, and each setLevel carries its own
                    // array value. For setLevels {2, 3} this gives count="2", then setLevel
                    // count="2" and setLevel count="3".
                    writer.WriteAttributeString("count", PalFormatter.IntToStr(cacheHierarchy.setLevels.Length));
                    for (int i = 0; i < cacheHierarchy.setLevels.Length; ++i)
                    {
                        writer.WriteStartElement("x14:setLevel");
                        writer.WriteAttributeString("count", PalFormatter.IntToStr(cacheHierarchy.setLevels[i]));
                        writer.WriteEndElement(); // x14:setLevel
                    }
                    writer.WriteEndElement(); // x14:setLevels
                }

                writer.WriteEndElement(); // Close x14:cacheHierarchy.

                writer.WriteEndElement(); // Close Ext.
            }

            // 2nd: Write Ext15.
            if (cacheHierarchy.HasExt15)
            {
                // The x15 ext declares its own namespace prefix, so it is self-contained even when
                // no x14 ext precedes it.
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{B97F6D7D-B522-45F9-BDA1-12C45D357490}");
                writer.WriteAttributeString("xmlns:x15", Ecma376SchemasConst.Main201011);

                writer.WriteStartElement("x15:cacheHierarchy");
                // When the x15 ext exists, aggregatedColumn is always written, with no sentinel
                // check.
                writer.WriteAttributeString("aggregatedColumn", PalFormatter.IntToStr(cacheHierarchy.aggregatedColumn));

                writer.WriteEndElement(); // Close x15:cacheHierarchy.

                writer.WriteEndElement(); // Close Ext.
            }

            writer.WriteEndElement(); // Close extLst.
        }

        /// <summary>
        /// Writes field usages as field indexes. For fieldUsages {0, 4} it emits fieldsUsage
        /// count="2" with fieldUsage x="0" and fieldUsage x="4". A null array writes nothing.
        /// </summary>
        private void WriteFieldUsages(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheHierarchy cacheHierarchy)
        {
            if (cacheHierarchy.fieldUsages == null) return;

            // The element name is "fieldsUsage", while its children are named "fieldUsage".
            writer.WriteStartElement("fieldsUsage");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(cacheHierarchy.fieldUsages.Length));

            for (int i = 0; i < cacheHierarchy.fieldUsages.Length; ++i)
            {
                writer.WriteStartElement("fieldUsage");
                writer.WriteInnerAttributeString("x", PalFormatter.IntToStr(cacheHierarchy.fieldUsages[i]));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Emits the groupLevels block from the hierarchy's list, or nothing when the list is null.
        /// Each level recurses into groups and then group members.
        /// </summary>
        private void WriteGroupLevels(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheHierarchy cacheHierarchy)
        {
            List<Aspose.Cells.Pivot.PivotOlapGroupLevel> groupLevels = cacheHierarchy.groupLevels;
            if (groupLevels == null) return;

            writer.WriteStartElement("groupLevels");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(groupLevels.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapGroupLevel groupLevel in groupLevels)
            {
                this.WriteGroupLevel(writer, groupLevel);
            }

            writer.WriteEndElement();
        }

        private void WriteGroupLevel(XmlTextWriter writer, Aspose.Cells.Pivot.PivotOlapGroupLevel groupLevel)
        {
            writer.WriteStartElement("groupLevel");
            // uniqueName and caption are written without null checks, so every group level is
            // expected to carry both.
            writer.WriteAttributeString("uniqueName", groupLevel.uniqueName);
            writer.WriteAttributeString("caption", groupLevel.caption);
            if (groupLevel.IsUser) { writer.WriteInnerAttributeString("user", "1"); }
            if (groupLevel.IsCustomRollUp) { writer.WriteInnerAttributeString("customRollUp", "1"); }

            // Write groups.
            this.WriteOlapGroups(writer, groupLevel.pivotOlapGroups);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the groups of one level with a count equal to the list size. A null list omits
        /// the element, so a level with no groups ends up with no groups child.
        /// </summary>
        private void WriteOlapGroups(XmlTextWriter writer, List<Aspose.Cells.Pivot.PivotOlapGroup> pivotOlapGroups)
        {
            if (pivotOlapGroups == null) return;

            writer.WriteStartElement("groups");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(pivotOlapGroups.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapGroup olapGroup in pivotOlapGroups)
            {
                this.WriteOlapGroup(writer, olapGroup);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// name, uniqueName and caption are always written. uniqueParent appears only when
        /// non-null, and id is omitted when it holds the sentinel -1.
        /// </summary>
        private void WriteOlapGroup(XmlTextWriter writer, Aspose.Cells.Pivot.PivotOlapGroup olapGroup)
        {
            writer.WriteStartElement("group");
            writer.WriteAttributeString("name", olapGroup.name);
            writer.WriteAttributeString("uniqueName", olapGroup.uniqueName);
            writer.WriteAttributeString("caption", olapGroup.caption);
            if (olapGroup.uniqueParent != null) { writer.WriteAttributeString("uniqueParent", olapGroup.uniqueParent); }
            if (olapGroup.id != -1) { writer.WriteInnerAttributeString("id", PalFormatter.IntToStr(olapGroup.id)); }

            // Write group members.
            this.WriteOlapGroupMembers(writer, olapGroup.groupMembers);

            writer.WriteEndElement(); // group
        }

        /// <summary>
        /// Writes a group's members with a count. group="1" marks a member that is itself a group,
        /// and ordinary members get no group attribute.
        /// </summary>
        private void WriteOlapGroupMembers(XmlTextWriter writer, List<Aspose.Cells.Pivot.PivotOlapGroupMember> members)
        {
            if (members == null) return;

            writer.WriteStartElement("groupMembers");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(members.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapGroupMember groupMember in members)
            {
                writer.WriteStartElement("groupMember");
                writer.WriteAttributeString("uniqueName", groupMember.uniqueName);
                if (groupMember.IsGroup) { writer.WriteInnerAttributeString("group", "1"); }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one measureGroup per list entry with name and caption, or nothing when the list
        /// is null.
        /// </summary>
        private void WriteMeasureGroups(XmlTextWriter writer)
        {
            List<Aspose.Cells.Pivot.PivotOlapMeasureGroup> measureGroups = _cache._olapMeasureGroups;
            if (measureGroups == null) return;

            writer.WriteStartElement("measureGroups");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(measureGroups.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapMeasureGroup measureGroup in measureGroups)
            {
                writer.WriteStartElement("measureGroup");
                writer.WriteAttributeString("name", measureGroup.name);
                writer.WriteAttributeString("caption", measureGroup.caption);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the calculatedMembers block. Each member gets its required name and mdx, then its
        /// optional attributes, and then an optional x14 extension carrying the long MDX text and
        /// tuple set.
        /// </summary>
        private void WriteCalculatedMembers(XmlTextWriter writer)
        {
            List<Aspose.Cells.Pivot.PivotOlapCalculatedMember> calculatedMembers = _cache._olapCalculatedMembers;
            if (calculatedMembers == null) return;

            writer.WriteStartElement("calculatedMembers");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(calculatedMembers.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapCalculatedMember calculatedMember in calculatedMembers)
            {
                writer.WriteStartElement("calculatedMember");

                // Write all properties, modern syntax.
                writer.WriteAttributeString("name", calculatedMember.name);
                writer.WriteAttributeString("mdx", calculatedMember.mdx);
                if (calculatedMember.memberName != null) { writer.WriteAttributeString("memberName", calculatedMember.memberName); }
                if (calculatedMember.hierarchy != null) { writer.WriteAttributeString("hierarchy", calculatedMember.hierarchy); }
                if (calculatedMember.parent != null) { writer.WriteAttributeString("parent", calculatedMember.parent); }
                // solveOrder 0 is treated as the default and omitted, and set="1" appears only for
                // set members.
                if (calculatedMember.solveOrder != 0) { writer.WriteInnerAttributeString("solveOrder", PalFormatter.IntToStr(calculatedMember.solveOrder)); }
                if (calculatedMember.isSet) { writer.WriteInnerAttributeString("set", "1"); }

                this.WriteCalculatedMemberExtLst(calculatedMember, writer);

                writer.WriteEndElement(); // calculatedMember
            }

            writer.WriteEndElement(); // calculatedMembers
        }

        /// <summary>
        /// Writes the x14 extension for a calculated member, or nothing unless HasExt14. The three
        /// trailing EndElement calls close x14:calculatedMember, ext and extLst in that order.
        /// </summary>
        private void WriteCalculatedMemberExtLst(Aspose.Cells.Pivot.PivotOlapCalculatedMember calculatedMember, XmlTextWriter writer)
        {
            if (!calculatedMember.HasExt14) return;

            writer.WriteStartElement("extLst");

            writer.WriteStartElement("ext");
            writer.WriteAttributeString("uri", "{0C70D0D5-359C-4a49-802D-23BBF952B5CE}");
            writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

            writer.WriteStartElement("x14:calculatedMember");

            // displayFolder and mdxLong are skipped when empty as well as when null.
            // flattenHierarchies and hierarchizeDistinct are written only when false, and
            // dynamicSet only when true.
            if (!String.IsNullOrEmpty(calculatedMember.displayFolder))
            {
                writer.WriteAttributeString("displayFolder", calculatedMember.displayFolder);
            }
            if (!calculatedMember.IsFlattenHierarchies)
            {
                writer.WriteAttributeString("flattenHierarchies", "0");
            }
            if (calculatedMember.IsDynamicSet)
            {
                writer.WriteAttributeString("dynamicSet", "1");
            }
            if (!calculatedMember.IsHierarchizeDistinct)
            {
                writer.WriteAttributeString("hierarchizeDistinct", "0");
            }
            if (!String.IsNullOrEmpty(calculatedMember.mdxLong))
            {
                writer.WriteAttributeString("mdxLong", calculatedMember.mdxLong);
            }

            // The tuple set is always written inside the x14 element. Its helper reads rows and
            // headers without null checks, so a member with HasExt14 needs both arrays assigned.
            this.WriteCalculatedMemberTupleSet(calculatedMember, writer);

            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the tuple table: headers give the columns and rows give the rows of row items.
        /// For 2 headers and 3 rows it writes rowCount="3" and columnCount="2", then 2 header
        /// elements and 3 row elements.
        /// </summary>
        private void WriteCalculatedMemberTupleSet(Aspose.Cells.Pivot.PivotOlapCalculatedMember calculatedMember, XmlTextWriter writer)
        {
            writer.WriteStartElement("x14:tupleSet");
            writer.WriteInnerAttributeString("rowCount", PalFormatter.IntToStr(calculatedMember.rows.Length));
            writer.WriteInnerAttributeString("columnCount", PalFormatter.IntToStr(calculatedMember.headers.Length));
            writer.WriteStartElement("x14:headers");
            foreach (TupleSetHeader header in calculatedMember.headers)
            {
                writer.WriteStartElement("x14:header");
                writer.WriteAttributeString("uniqueName", header.uniqueName);
                writer.WriteAttributeString("hierarchyName", header.hierarchyName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("x14:rows");
            foreach (TupleSetRowItem[] rowItems in calculatedMember.rows)
            {
                writer.WriteStartElement("x14:row");
                foreach (TupleSetRowItem rowItem in rowItems)
                {
                    writer.WriteStartElement("x14:rowItem");
                    // A null row item still produces an empty x14:rowItem, so every row keeps as
                    // many items as its array has entries.
                    if (rowItem != null)
                    {
                        if (rowItem.uniqueName != null) writer.WriteAttributeString("u", rowItem.uniqueName);
                        if (rowItem.displayName != null) writer.WriteAttributeString("d", rowItem.displayName);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one dimension per list entry, with measure="1" only for measure dimensions. Name,
        /// uniqueName and caption are written unconditionally.
        /// </summary>
        private void WriteDimensions(XmlTextWriter writer)
        {
            List<Aspose.Cells.Pivot.PivotOlapDimension> dimensions = _cache._olapDimensions;
            if (dimensions == null) return;

            writer.WriteStartElement("dimensions");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(dimensions.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapDimension dimension in dimensions)
            {
                writer.WriteStartElement("dimension");
                if (dimension._IsMeasure) { writer.WriteInnerAttributeString("measure", "1"); }
                writer.WriteAttributeString("name", dimension._Name);
                writer.WriteAttributeString("uniqueName", dimension._UniqueName);
                writer.WriteAttributeString("caption", dimension._Caption);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes measure-group-to-dimension maps. Each index attribute is omitted when it holds
        /// -1, so a map with both set to -1 becomes an empty map element.
        /// </summary>
        private void WriteMaps(XmlTextWriter writer)
        {
            List<Aspose.Cells.Pivot.PivotOlapMap> maps = _cache._olapMaps;
            if (maps == null) return;

            writer.WriteStartElement("maps");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(maps.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapMap map in maps)
            {
                writer.WriteStartElement("map");
                if (map.measureGroup != -1) writer.WriteInnerAttributeString("measureGroup", PalFormatter.IntToStr(map.measureGroup));
                if (map.dimension != -1) writer.WriteInnerAttributeString("dimension", PalFormatter.IntToStr(map.dimension));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// The stored tuple cache text is written raw, without building elements, so it must
        /// already be well-formed markup for this position. A null value writes nothing.
        /// </summary>
        private void WriteTupleCache(XmlTextWriter writer)
        {
            if (_cache.tupleCache != null)
            {
                writer.WriteRaw(_cache.tupleCache);
            }
        }

        /// <summary>
        /// Writes the kpis block. uniqueName and value are always written, and every other KPI
        /// attribute is written only when non-null.
        /// </summary>
        private void WriteKpis(XmlTextWriter writer)
        {
            if (_cache._olapKpis == null) return;

            writer.WriteStartElement("kpis");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(_cache._olapKpis.Count));

            foreach (Aspose.Cells.Pivot.PivotOlapKpi kpi in _cache._olapKpis)
            {
                writer.WriteStartElement("kpi");
                writer.WriteAttributeString("uniqueName", kpi.uniqueName);
                if (kpi.caption != null) { writer.WriteAttributeString("caption", kpi.caption); }
                if (kpi.displayFolder != null) { writer.WriteAttributeString("displayFolder", kpi.displayFolder); }
                if (kpi.measureGroup != null) { writer.WriteAttributeString("measureGroup", kpi.measureGroup); }
                if (kpi.parent != null) { writer.WriteAttributeString("parent", kpi.parent); }
                writer.WriteAttributeString("value", kpi.value);
                if (kpi.goal != null) { writer.WriteAttributeString("goal", kpi.goal); }
                if (kpi.status != null) { writer.WriteAttributeString("status", kpi.status); }
                if (kpi.trend != null) { writer.WriteAttributeString("trend", kpi.trend); }
                if (kpi.weight != null) { writer.WriteAttributeString("weight", kpi.weight); }
                if (kpi.time != null) { writer.WriteAttributeString("time", kpi.time); }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only X14Options decides whether the root gets an extension list. Other x14 data on the
        /// cache does not trigger one.
        /// </summary>
        private bool HasExt()
        {
            if (_cache.X14Options != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the root extLst containing the x14 pivotCacheDefinition ext, whose flags are each
        /// written only when true.
        /// </summary>
        private void WriteExtLst(XmlTextWriter writer)
        {
            writer.WriteStartElement("extLst");

            // Write ext elements.

            if (_cache.X14Options != null)
            {
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{725AE2AE-9491-48be-B2B4-4EB974FC3084}");
                writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

                writer.WriteStartElement("x14:pivotCacheDefinition");
                PivotCacheX14Options x14 = _cache.X14Options;
                if (x14.IsSlicerData)
                {
                    writer.WriteInnerAttributeString("slicerData", "1");
                }
                // pivotCacheId is omitted when X14Id is -1. Unlike the boolean flags here, it is
                // formatted with OpenXMLUtil.CvtToString.
                if (_cache.X14Id != -1) writer.WriteAttributeString("pivotCacheId", OpenXMLUtil.CvtToString(_cache.X14Id));
                if (x14.supportSubqueryNonVisual)
                {
                    writer.WriteInnerAttributeString("supportSubqueryNonVisual", "1");
                }
                if (x14.supportSubqueryCalcMem)
                {
                    writer.WriteInnerAttributeString("supportSubqueryCalcMem", "1");
                }
                if (x14.supportAddCalcMems)
                {
                    writer.WriteInnerAttributeString("supportAddCalcMems", "1");
                }

                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes calculatedItems for pivot formulas that carry at least one area filter. Formulas
        /// with no filters are left out of both the count and the output.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteCalculatedItems(XmlTextWriter writer)
        {
            if (_cache.PivotFormulas == null)
            {
                return;
            }

            // The count pass uses the same filter test WriteOneCalculatedItem uses to skip items,
            // so the attribute matches the emitted elements. Filter counts 2, 0 and 1 give
            // count="2" and two calculatedItem elements.
            int count = 0;
            for (int i = 0; i < _cache.PivotFormulas.Count; i++)
            {
                if (_cache.PivotFormulas[i].SxRule._filters.Count > 0)
                {
                    count++;
                }
            }
            // When every formula lacks filters, no calculatedItems element is written at all, not
            // even an empty one.
            if (count == 0)
            {
                return;
            }

            writer.WriteStartElement("calculatedItems");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(count));

            PivotCalculateItemCollection cpis = _cache.PivotFormulas;

            // The builder is reset for pivot items only if it already exists. When it does not,
            // WriteOneCalculatedItem creates and resets it on first need.
            if (_expWhole.FormulaBuilder != null)
            {
                _expWhole.FormulaBuilder.ResetForPivotItem();
            }

            for (int i = 0; i < cpis.Count; i++)
            {
                // <xsd:element minOccurs="0" maxOccurs="unbounded" ref="calculatedItem"/>
                PivotCalculatedItem item = cpis[i];

                WriteOneCalculatedItem(writer, item);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one calculatedItem: its formula text, then a pivotArea whose references list
        /// every filter that has item indexes.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteOneCalculatedItem(XmlTextWriter writer, PivotCalculatedItem item)
        {
            PivotArea rule = item.SxRule;
            PivotAreaFilterCollection filts = rule._filters;
            int count = filts.Count;
            if (count == 0)
            {
                return;
            }

            writer.WriteStartElement("calculatedItem");

            string formula;
            // A formula without a binary form uses its stored text. Otherwise the binary form is
            // rendered to text by the shared builder, which is initialized and reset on first use.
            if (null == item.BinaryFormula)
            {
                formula = item._Formula;
            }
            else
            {
                if (null == _expWhole.FormulaBuilder)
                {
                    _expWhole.InitFormulaBuilder();
                    _expWhole.FormulaBuilder.ResetForPivotItem();
                }

                // The owner is set per item before conversion, so the builder renders the tokens
                // against the item being written and not the previous one.
                _expWhole.FormulaBuilder.Owner = item;
                StringBuilder sb = new StringBuilder(item.BinaryFormula.Length);
                _expWhole.FormulaBuilder.ConvertToBuffer(item.BinaryFormula, 0, item.BinaryFormula.Length, sb); //添加公式的表达式
                // The first character of the rendered buffer is dropped. The check below also
                // strips a leading "=" from text formulas, so "=Qty*2" is written as
                // formula="Qty*2".
                formula = sb.ToString(1, sb.Length - 1);
            }

            if (null != formula && formula.StartsWith("="))
            {
                formula = formula.Substring(1);
            }
            // A null formula leaves the formula attribute out, but the calculatedItem and its
            // pivotArea are still written.
            if (null != formula)
            {
                writer.WriteAttributeString("formula", formula);
            }

            writer.WriteStartElement("pivotArea");
            // Booleans become 1 or 0 here, and fieldPosition takes the rule's Dim value directly.
            writer.WriteAttributeString("cacheIndex", OpenXMLUtil.CvtToString(rule.CacheBased ? 1 : 0));
            writer.WriteAttributeString("outline", OpenXMLUtil.CvtToString(rule.IsOutline ? 1 : 0));
            writer.WriteAttributeString("fieldPosition", OpenXMLUtil.CvtToString(rule.Dim));

            // Only filters with item indexes are counted, matching WriteOneFilt, which writes
            // nothing for an empty filter. Filters with 3, 0 and 2 indexes give count="2".
            int refCount = 0;
            for (int j = 0; j < count; j++)
            {
                if (filts[j].ItemIndexes.Count > 0)
                {
                    refCount++;
                }
            }
            writer.WriteStartElement("references");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(refCount));

            for (int j = 0; j < count; j++)
            {
                //添加子Filter列表
                PivotAreaFilter filt = filts[j];
                WriteOneFilt(writer, filt);
            }

            writer.WriteEndElement(); //End of 'references'
            writer.WriteEndElement(); //End of 'pivotArea'

            writer.WriteEndElement(); //End of 'calculatedItem'

        }


        /// <summary>
        /// Writes one reference for a filter: field is the base field index, and each x child
        /// carries one item index. Indexes {4, 7} produce count="2" with x v="4" and x v="7".
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteOneFilt(XmlTextWriter writer, PivotAreaFilter filt)
        {
            IntArrayList ilist = filt.ItemIndexes;
            int icount = ilist.Count;
            if (icount == 0)
            {
                return;
            }
            writer.WriteStartElement("reference");
            writer.WriteAttributeString("field", OpenXMLUtil.CvtToString((int)filt.BaseFieldIndex));
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(icount));
            for (int k = 0; k < icount; k++)
            {
                writer.WriteStartElement("x");
                writer.WriteAttributeString("v", OpenXMLUtil.CvtToString(filt.ItemIndexes[k]));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes cacheFields with one cacheField per entry of the cache's field list. The element
        /// is always written, but a null list leaves it with no count and no children.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteCacheFields(XmlTextWriter writer)
        {
            // <xsd:element name="cacheFields" minOccurs="0" maxOccurs="1">
            //     <xsd:complexType>
            //         <xsd:sequence>
            //             <xsd:element name="cacheField" minOccurs="0" maxOccurs="unbounded"/>
            // <xsd:attribute name="count" use="required" type="xsd:unsignedInt"/>
            writer.WriteStartElement("cacheFields");
            if (_cache._PivotCacheFields != null)
            {
                // If a builder already exists, it is reset for cache scope and owned by the cache
                // before field formulas are rendered. A missing builder is created later by
                // WriteOneCacheField.
                if (_expWhole.FormulaBuilder != null)
                {
                    _expWhole.FormulaBuilder.ResetForPivotCache();
                    _expWhole.FormulaBuilder.Owner = _cache;
                }
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(_cache._PivotCacheFields.Count));

                // The list is untyped, so each entry is cast. An entry of another type would throw
                // an InvalidCastException here.
                System.Collections.ArrayList list = _cache._PivotCacheFields;
                for (int i = 0; i < list.Count; i++)
                {
                    Aspose.Cells.Pivot.PivotCacheField fdb = (Aspose.Cells.Pivot.PivotCacheField)list[i];
                    this.WriteOneCacheField(writer, fdb);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one shared item element with the given tag. v holds the value text when one is
        /// passed, f="1" marks calculated items, u="1" marks unused ones, and c holds the caption.
        /// </summary>
        private void WriteSharedItem(XmlTextWriter writer, Aspose.Cells.Pivot.SharedItem item, string nodeName, string o)
        {
            bool calculate = item._isCalculated;
            bool unUsed = item._unUsed;

            writer.WriteStartElement(nodeName);
            if (o != null)
            {
                writer.WriteAttributeString("v", o);
            }
            if (calculate)
            {
                writer.WriteAttributeString("f", "1");
            }
            if (unUsed)
            {
                writer.WriteAttributeString("u", "1");
            }
            if (item.Caption != null)
            {
                writer.WriteAttributeString("c", item.Caption);
            }

            // Member properties become a cp count plus one x child each, and v is omitted for zero
            // values. {0, 5} yields cp="2", then an empty x and x v="5".
            int valueCount = item._MemberProperties == null ? 0 : item._MemberProperties.Length;
            if (valueCount > 0)
            {
                writer.WriteInnerAttributeString("cp", PalFormatter.IntToStr(valueCount));

                for (int i = 0; i < valueCount; ++i)
                {
                    int value = item._MemberProperties[i];

                    writer.WriteStartElement("x");

                    if (value != 0) writer.WriteInnerAttributeString("v", PalFormatter.IntToStr(value));

                    writer.WriteEndElement(); // Close "x".
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps a shared item to its element tag: m for blank, s for string, e for error, b for
        /// boolean, n for number and d for date-time. All types except boolean take their value
        /// text from StringValue.
        /// </summary>
        private void WriteOneSharedItem(XmlTextWriter writer, Aspose.Cells.Pivot.SharedItem item)
        {
            // if item is null, then its value is a BlankValue.
            // see RPTFIELD of HSSF.
            if (item == null)
            {
                writer.WriteStartElement("m");
                writer.WriteEndElement();
            }
            else
            {
                switch (item.ItemType)
                {
                    case Aspose.Cells.Pivot.SharedItemType.BlankValue:
                        this.WriteSharedItem(writer, item, "m", null);
                        break;
                    case Aspose.Cells.Pivot.SharedItemType.StringValue:
                        this.WriteSharedItem(writer, item, "s", item.StringValue);
                        break;
                    case Aspose.Cells.Pivot.SharedItemType.ErrorValue:
                        this.WriteSharedItem(writer, item, "e", item.StringValue);
                        break;
                    case Aspose.Cells.Pivot.SharedItemType.BooleanValue:
                        // Booleans are the one type whose value text is built here, as "1" or "0",
                        // instead of coming from StringValue.
                        this.WriteSharedItem(writer, item, "b", item.BooleanValue ? "1" : "0");
                        break;
                    case Aspose.Cells.Pivot.SharedItemType.NumberValue:
                        this.WriteSharedItem(writer, item, "n", item.StringValue);
                        break;
                    case Aspose.Cells.Pivot.SharedItemType.DateTimeValue:
                        this.WriteSharedItem(writer, item, "d", item.StringValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one cacheField: attributes first, then sharedItems (or a formula), then
        /// fieldGroup, mpMap entries and extLst, following the schema sequence in the comment
        /// below.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteOneCacheField(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheField fdb)
        {
            // <xsd:element name="cacheField" minOccurs="1" maxOccurs="unbounded">
            //     <xsd:complexType>
            //         <xsd:sequence>
            //             <xsd:element name="sharedItems" type="CT_CacheFieldSharedItems" minOccurs="0" maxOccurs="1"/>
            //             <xsd:element name="fieldGroup" type="CT_TableGroupField" minOccurs="0" maxOccurs="1"/>
            //             <xsd:element name="mpMap" type="CT_MissingProperties" minOccurs="0" maxOccurs="unbounded"/>
            //         <xsd:attribute name="name" use="required" type="ST_Xstring" />
            //         <xsd:attribute name="caption" use="optional" type="ST_Xstring" />
            //         <xsd:attribute name="numFmtId" type="ST_NumFmtId" use="optional" default="0"/>
            //     </xsd:sequence>
            int maplistCount = fdb._mpMapList == null ? 0 : fdb._mpMapList.Length;
            writer.WriteStartElement("cacheField");
            writer.WriteAttributeString("name", fdb._name);
            if (fdb._caption != null)
            { // caption optional
                writer.WriteAttributeString("caption", fdb._caption);
            }
            if (fdb._propertyName != null)
            {
                writer.WriteAttributeString("propertyName", fdb._propertyName);
            }
            // Sentinels keep defaults out of the output: -1 for numFmtId, SQL_UNKONOWN for
            // sqlType, and 0 for hierarchy and level.
            if (fdb._numFmtId != -1)
            {
                writer.WriteAttributeString("numFmtId", PalFormatter.IntToStr(fdb._numFmtId));
            }

            if (fdb.sqlType != SqlType.SQL_UNKONOWN)
            {
                writer.WriteInnerAttributeString("sqlType", PalFormatter.IntToStr((int)fdb.sqlType));
            }

            if (fdb._hierarchy != 0)
            {
                writer.WriteAttributeString("hierarchy", PalFormatter.IntToStr(fdb._hierarchy));
            }
            if (fdb._level != 0)
            {
                writer.WriteAttributeString("level", PalFormatter.IntToStr(fdb._level));
            }
            // mappingCount equals the number of mpMap children written further down, so attribute
            // and children stay consistent.
            if (maplistCount != 0)
            {
                writer.WriteAttributeString("mappingCount",PalFormatter.IntToStr(maplistCount));
            }

            if (fdb.IsOlapMemPropField)
            {
                writer.WriteInnerAttributeString("memberPropertyField", "1");
            }

            // The field being written is recorded on the cache before its formula is rendered
            // below.
            this._cache.CurrentCacheField = fdb;

            string formulas = null;
            // Only fields with a binary formula get a formula string. The builder is created on
            // demand here, since WriteCacheFields only resets an existing one.
            if (fdb._binaryFormula != null)
            {
                if (_expWhole.FormulaBuilder == null)
                    _expWhole.InitFormulaBuilder();
                formulas = fdb.GetFormula(CellsProcessType.Saving, _expWhole.FormulaBuilder);
            }

            // A formula field writes its text without the leading equal mark and
            // databaseField="0", and gets no sharedItems element.
            if (formulas != null)//由自定义公式导入数据
            {
                writer.WriteAttributeString("formula", OpenXMLUtil.TrimEqualMark(formulas));
                writer.WriteAttributeString("databaseField", "0");
            }
            else
            {
                // A field that is not from the source also gets databaseField="0", but writes
                // sharedItems only when it holds data. Source fields always get a sharedItems
                // element, even an empty one.
                if (fdb.IsNotSrcField)
                {
                    writer.WriteAttributeString("databaseField", "0");
                    if (fdb._data != null && fdb._data.Count > 0) //写入一个公式中间列
                    {
                        this.WriteSharedItems(writer, fdb);
                    }
                }
                else
                {
                    this.WriteSharedItems(writer, fdb);
                }
            }

            // The field group comes after shared items and before mpMap, as the schema sequence
            // requires.
            if (fdb._group != null)
            {
                this.WriteFieldGroup(writer, fdb);
            }
            if (maplistCount > 0)
            {
                for (int i = 0; i < maplistCount; i++)
                {
                    int item = fdb._mpMapList[i];
                    writer.WriteStartElement("mpMap");
                    writer.WriteInnerAttributeString("v", PalFormatter.IntToStr(item));
                    writer.WriteEndElement();
                }
            }

            // Write extLst.
            this.WriteCacheFieldExtLst(writer, fdb);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the cache field extension list. The x14 ext carries ignore="1" only when _ignore
        /// is set, and the x15 ext carries the cached unique names with their indexes.
        /// </summary>
        private void WriteCacheFieldExtLst(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheField fdb)
        {
            if (!fdb.HasExt)
            {
                return;
            }

            writer.WriteStartElement("extLst");

            // 1st: Write Ext14.
            if (fdb.HasExt14)
            {
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{63CAB8AC-B538-458d-9737-405883B0398D}");
                writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

                writer.WriteStartElement("x14:cacheField");
                if (fdb._ignore) writer.WriteAttributeString("ignore", "1");

                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            // 2nd: Write Ext15.
            if (fdb.HasExt15)
            {
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{4F2E5C28-24EA-4eb8-9CBF-B6C8F9C3D259}");
                writer.WriteAttributeString("xmlns:x15", Ecma376SchemasConst.Main201011);

                // A null or empty list leaves the x15 ext element with no children.
                if (fdb.cachedUniqueNames != null && fdb.cachedUniqueNames.Count > 0)
                {
                    writer.WriteStartElement("x15:cachedUniqueNames");

                    foreach (PivotCachedUniqueName cachedUniqueName in fdb.cachedUniqueNames)
                    {
                        writer.WriteStartElement("x15:cachedUniqueName");
                        writer.WriteAttributeString("index", PalFormatter.IntToStr(cachedUniqueName.Index));
                        writer.WriteAttributeString("name", cachedUniqueName.Name);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes sharedItems: type-summary attributes, then min/max bounds, then the items.
        /// All-blank, mixed and all-boolean fields take different attribute paths, and an
        /// all-boolean field gets no type attributes at all.
        /// </summary>
        private void WriteSharedItems(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheField fdb)
        {
            writer.WriteStartElement("sharedItems");

            if (fdb.IsAllBlank)
            {
                // && binds tighter than ||, so this reads as ContainsDates || (RangeGroup &&
                // IsDateTimeType), the same test written with parentheses in the else branch.
                if (fdb.ContainsDates || fdb.GroupType == Aspose.Cells.Pivot.CacheFieldGroupType.RangeGroup && fdb._group._RangeGroupProperties.IsDateTimeType)
                {
                    if (!fdb.ContainsNonDate) // If it contains non date as well, then this attribute should not be written.
                    {
                        writer.WriteAttributeString("containsNonDate", "0");
                    }

                    writer.WriteAttributeString("containsDate", "1");
                }
                else
                {
                    writer.WriteAttributeString("containsNonDate", "0");
                }

                // An all-blank field is declared as blank-only with no strings.
                // containsNonDate="0" is added when it holds no non-dates.
                writer.WriteAttributeString("containsString", "0");
                writer.WriteAttributeString("containsBlank", "1");
            }
            else if (!fdb.IsAllBoolean)
            {
                // containsSemiMixedTypes="0" needs no text and not the blank-plus-number-or-date
                // mix. Numbers only gives "0", but numbers with blanks skip the attribute.
                if (!fdb.ContainsText && !(fdb.ContainsBlanks == true && (fdb.ContainsDates || fdb.ContainsNumbers)))
                {
                    writer.WriteAttributeString("containsSemiMixedTypes", "0");
                }
                if (fdb.ContainsDates || (fdb.GroupType == Aspose.Cells.Pivot.CacheFieldGroupType.RangeGroup && fdb._group._RangeGroupProperties.IsDateTimeType))
                {
                    if (!fdb.ContainsNonDate) // If it contains non date as well, then this attribute should not be written.
                    {
                        writer.WriteAttributeString("containsNonDate", "0");
                    }

                    writer.WriteAttributeString("containsDate", "1");
                }
                else if (fdb.ContainsBlanks == true && (!fdb.ContainsNumbers && !fdb.ContainsText))
                {
                    writer.WriteAttributeString("containsNonDate", "0");
                }
                if (!fdb.ContainsText)
                {
                    writer.WriteAttributeString("containsString", "0");
                }

                if (fdb.ContainsBlanks)
                {
                    writer.WriteAttributeString("containsBlank", "1");
                }

                // Mixed types are judged ignoring blanks, so numbers plus blanks alone do not set
                // containsMixedTypes.
                if (fdb.IsMixedTypesIgnoringBlanks)
                {
                    writer.WriteAttributeString("containsMixedTypes", "1");
                }

                if (fdb.ContainsLongText)
                {
                    writer.WriteAttributeString("longText", "1");
                }

                // containsNumber is written only without dates, because date fields are flagged
                // through containsDate. containsInteger is added when every number is integral.
                if (fdb.ContainsNumbers && (!fdb.ContainsDates))
                {
                    writer.WriteAttributeString("containsNumber", "1");
                    if (fdb.IsAllInteger)
                        writer.WriteAttributeString("containsInteger", "1");
                }
            }

            // _minMax holds the lower bound at index 0 and the upper bound at index 1. Dates take
            // priority over numbers when choosing which attributes to write.
            double[] minMax = fdb._minMax;
            if (minMax != null)
            {
                if (fdb.ContainsDates)
                {
                    double lowerBound = minMax[0];
                    double upperBound = minMax[1];
                    // Each bound is valid within [-1, Constants.MaxDate1900]. A valid bound is
                    // converted with the workbook's 1904 setting and written as
                    // yyyy-MM-ddTHH:mm:ss in invariant culture, without fractional seconds.
                    if (lowerBound >= -1 && lowerBound <= Constants.MaxDate1900)
                    {
                        writer.WriteAttributeString("minDate", CellsHelper.GetDateTimeFromDouble(lowerBound, _expWhole.Workbook.Settings.Date1904).ToString("yyyy-MM-dd\\THH:mm:ss", CultureInfo.InvariantCulture));
                    }
                    else if (upperBound >= -1 && upperBound <= Constants.MaxDate1900)
                    {
                        writer.WriteAttributeString("minDate", "1899-12-31T00:00:00");
                    }

                    if (upperBound >= -1 && upperBound <= Constants.MaxDate1900)
                    {
                        writer.WriteAttributeString("maxDate", CellsHelper.GetDateTimeFromDouble(upperBound, _expWhole.Workbook.Settings.Date1904).ToString("yyyy-MM-dd\\THH:mm:ss", CultureInfo.InvariantCulture));
                    }
                    else if (lowerBound >= -1 && lowerBound <= Constants.MaxDate1900)
                    {
                        writer.WriteAttributeString("maxDate", CellsHelper.GetDateTimeFromDouble(Constants.MaxDate1900, _expWhole.Workbook.Settings.Date1904).ToString("yyyy-MM-dd\\THH:mm:ss", CultureInfo.InvariantCulture));
                    }
                }
                else if (fdb.ContainsNumbers)
                {
                    writer.WriteAttributeString("minValue", OpenXMLUtil.CvtToString(minMax[0]));
                    writer.WriteAttributeString("maxValue", OpenXMLUtil.CvtToString(minMax[1]));
                }
            }

            // count and the item elements appear only for non-empty data. Null entries in the list
            // become m elements through WriteOneSharedItem.
            if (fdb._data != null && fdb._data.Count > 0)
            {
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(fdb._data.Count));

                foreach (Aspose.Cells.Pivot.SharedItem item in fdb._data)
                {
                    this.WriteOneSharedItem(writer, item);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes fieldGroup: optional par and base indexes, then rangePr for range groups or
        /// discretePr for discrete groups, then groupItems when group data exists.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteFieldGroup(XmlTextWriter writer, Aspose.Cells.Pivot.PivotCacheField fdb)
        {
            Aspose.Cells.Pivot.CacheFieldGroupPr range = fdb._group;
            // <xsd:element name="fieldGroup" minOccurs="0" maxOccurs="1">
            //     <xsd:complexType>
            //         <xsd:sequence>
            //             <xsd:element name="rangePr" minOccurs="0" maxOccurs="1">
            //             <xsd:element name="discretePr" minOccurs="0" maxOccurs="1">
            //             <xsd:element name="groupItems" minOccurs="0" maxOccurs="1">
            //                 <xsd:element name="item" minOccurs="0" maxOccurs="unbounded">
            //                     <xsd:attribute name="v" use="required" type="ST_Xstring"/>
            //                 </xsd:element>
            //             </xsd:element>
            //         <xsd:attribute name="par" type="xsd:unsignedInt"/>
            //         <xsd:attribute name="base" type="xsd:unsignedInt"/>
            //    </xsd:sequence>
            //</xsd:complexType>
            //</xsd:element>
            writer.WriteStartElement("fieldGroup");
            // -1 marks an unset parent or base field index, and the attribute is left out.
            if (range._parentIndex != -1)
            {
                writer.WriteAttributeString("par", OpenXMLUtil.CvtToString(range._parentIndex));
            }
            if (range._baseIndex != -1)
            {
                writer.WriteAttributeString("base", OpenXMLUtil.CvtToString(range._baseIndex));
            }
            Aspose.Cells.Pivot.CacheFieldGroupType type = range.GroupType;
            if (type == Aspose.Cells.Pivot.CacheFieldGroupType.RangeGroup)
            {
                Aspose.Cells.Pivot.CacheRangeGroupPr prr = range._RangeGroupProperties;
                // For a range group, rangePr is written only when the group has item data, the
                // same condition that controls groupItems below.
                if (range._data != null)
                {
                    writer.WriteStartElement("rangePr");
                    if (prr._ByType != PivotGroupByType.None)
                    {
                        writer.WriteAttributeString("groupBy", OpenXMLUtil.PivotGroupByTypeToString(prr._ByType));
                    }
                    // autoEnd and autoStart are always written explicitly, as 1 or 0, unlike most
                    // boolean attributes in this file.
                    if (prr._isAutoEnd)
                    {
                        writer.WriteAttributeString("autoEnd", "1");
                    }
                    else
                    {
                        writer.WriteAttributeString("autoEnd", "0");
                    }
                    if (prr._isAutoStart)
                    {
                        writer.WriteAttributeString("autoStart", "1");
                    }
                    else
                    {
                        writer.WriteAttributeString("autoStart", "0");
                    }
                    // Grouping by range of values writes numeric startNum and endNum. Every other
                    // groupBy writes startDate and endDate with milliseconds, for example
                    // 2020-01-01T00:00:00.000.
                    if (prr._ByType == PivotGroupByType.RangeOfValues)
                    {
                        writer.WriteAttributeString("startNum", OpenXMLUtil.CvtToString(prr._startNum));
                        writer.WriteAttributeString("endNum", OpenXMLUtil.CvtToString(prr._endNum));
                    }
                    else
                    {
                        DateTime dv = prr._startDate;
                        writer.WriteAttributeString("startDate", dv.ToString("yyyy-MM-dd\\THH:mm:ss.fff", CultureInfo.InvariantCulture));
                        dv = prr._endDate;
                        writer.WriteAttributeString("endDate", dv.ToString("yyyy-MM-dd\\THH:mm:ss.fff", CultureInfo.InvariantCulture));
                    }
                    // An interval of 1 is treated as the default and omitted.
                    if (prr._groupInterval != 1)
                    {
                        writer.WriteAttributeString("groupInterval", OpenXMLUtil.CvtToString(prr._groupInterval));
                    }
                    writer.WriteEndElement();
                }
            }
            else if (type == Aspose.Cells.Pivot.CacheFieldGroupType.DiscreteGroup)
            {
                // discretePr lists, for each source item, the index of the group item it falls
                // into. Values {0, 0, 1} give count="3" with three x children.
                writer.WriteStartElement("discretePr");
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(range._discretePr.Count));
                for (int i = 0; i < range._discretePr.Count; i++)
                {
                    writer.WriteStartElement("x");
                    writer.WriteAttributeString("v", OpenXMLUtil.CvtToString(range._discretePr[i]));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (range._data != null)
            {
                this.WriteGroupItems(writer, range);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes groupItems with a count equal to the group's data size. Each entry goes through
        /// WriteOneSharedItem, so a null entry becomes an m element.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteGroupItems(XmlTextWriter writer, Aspose.Cells.Pivot.CacheFieldGroupPr range)
        {
            // <xsd:element name="groupItems" type="CT_GroupItems" minOccurs="0" maxOccurs="1">
            //     <xsd:complexType>
            //         <xsd:sequence>
            //             <xsd:element name="m" type="CT_Missing" minOccurs="0" maxOccurs="1"/>
            //             <xsd:choice maxOccurs="unbounded">
            //                 <xsd:element name="n" type="CT_Number" minOccurs="0" maxOccurs="1"/>
            //                 <xsd:element name="b" type="CT_Boolean" minOccurs="0" maxOccurs="1"/>
            //                 <xsd:element name="e" type="CT_Error" minOccurs="0" maxOccurs="1"/>
            //                 <xsd:element name="s" type="CT_String" minOccurs="0" maxOccurs="1"/>
            //                 <xsd:element name="d" type="CT_DateTime" minOccurs="0" maxOccurs="1"/>
            //             </xsd:choice>
            //         </xsd:sequence>
            //         <xsd:attribute name="count" type="xsd:unsignedInt" use="optional"/>
            //     </xsd:complexType>
            // </xsd:element>
            writer.WriteStartElement("groupItems");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(range._data.Count));
            foreach (Aspose.Cells.Pivot.SharedItem item in range._data)
            {
                this.WriteOneSharedItem(writer, item);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Chooses the cacheSource form from the data source type. Sheet and consolidation sources
        /// have their own writers, and external sources are written inline with a connection id.
        /// </summary>
        private void WriteCacheSource(XmlTextWriter writer)
        {
            switch (_cache._DataSource.Type)
            {
                case Aspose.Cells.Pivot.PivotTableSourceType.Sheet:
                    this.WriteWorksheetSource(writer);
                    break;
                case Aspose.Cells.Pivot.PivotTableSourceType.Consolidation:
                    this.WriteConsolidation(writer);
                    break;
                case Aspose.Cells.Pivot.PivotTableSourceType.External:
                    writer.WriteStartElement("cacheSource");
                    writer.WriteAttributeString("type", "external");
                    // For an external type the data source is cast to its external class, which
                    // provides the connection id and the x14 connection name.
                    ExternalPivotCacheDataSource pcds = (ExternalPivotCacheDataSource)_cache._DataSource;
                    string str = OpenXMLUtil.CvtToString(pcds.ConnectionId);
                    writer.WriteAttributeString("connectionId", str);

                    // Write extLst.
                    this.WriteCacheSourceExtLst(writer, pcds);

                    writer.WriteEndElement();
                    break;
            }
        }

        /// <summary>
        /// Writes the x14 sourceConnection extension only when a connection name is set. The inner
        /// check repeats the early-return test, so the ext is always written once the extLst opens.
        /// </summary>
        private void WriteCacheSourceExtLst(XmlTextWriter writer, ExternalPivotCacheDataSource ds)
        {
            if (ds.X14ConnectionName == null)
            {
                return;
            }

            writer.WriteStartElement("extLst");

            // 1st: Write Ext14.
            if (ds.X14ConnectionName != null)
            {
                writer.WriteStartElement("ext");
                writer.WriteAttributeString("uri", "{F057638F-6D5F-4e77-A914-E7F072B9BCA8}");
                writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

                writer.WriteStartElement("x14:sourceConnection");
                writer.WriteAttributeString("name", ds.X14ConnectionName);

                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a consolidation cacheSource. autoPage appears only when false, and pages and
        /// rangeSets are each written only when their arrays are non-null.
        /// </summary>
        private void WriteConsolidation(XmlTextWriter writer)
        {
            ConsolidationPivotCacheDataSource ds = (ConsolidationPivotCacheDataSource)_cache._DataSource;

            writer.WriteStartElement("cacheSource");
            writer.WriteAttributeString("type", "consolidation");
            writer.WriteStartElement("consolidation");
            if (!ds._autoPage)
            {
                writer.WriteAttributeString("autoPage", "0");
            }
            if (ds.PageItems != null)
            {
                this.WritePages(writer, ds.PageItems);
            }
            if (ds.RangeSets != null)
            {
                this.WriteRangeSets(writer, ds.RangeSets);
            }
            // These two EndElement calls close consolidation and then cacheSource.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes page fields: one page per outer array entry and one pageItem per name.
        /// {{"A","B"},{"C"}} gives pages count="2", then pages with count="2" and count="1".
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WritePages(XmlTextWriter writer, string[][] PageItems)
        {
            //<xsd:complexType name="CT_Pages">
            //    <xsd:sequence>
            //        <xsd:element name="page" type="CT_PCDSCPage" minOccurs="0" maxOccurs="unbounded"/>
            //    </xsd:sequence>
            //    <xsd:attribute name="count" type="xsd:unsignedInt" use="optional" default="0"/>
            //</xsd:complexType>
            //<xsd:complexType name="CT_PCDSCPage">
            //    <xsd:sequence>
            //        <xsd:element name="pageItem" type="CT_PageItem" minOccurs="0" maxOccurs="unbounded"/>
            //    </xsd:sequence>
            //    <xsd:attribute name="count" type="xsd:unsignedInt" use="optional" default="0"/>
            //</xsd:complexType>
            //<xsd:complexType name="CT_PageItem">
            //    <xsd:attribute name="name" type="ST_Xstring" use="optional"/>
            //</xsd:complexType>
            writer.WriteStartElement("pages");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(PageItems.Length));
            for (int i = 0; i < PageItems.Length; i++)
            {
                string[] page = PageItems[i];
                WritePage(writer, page);
            }
            writer.WriteEndElement();
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WritePage(XmlTextWriter writer, string[] page)
        {
            writer.WriteStartElement("page");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(page.Length));
            for (int j = 0; j < page.Length; j++)
            {
                string item = page[j];
                writer.WriteStartElement("pageItem");
                writer.WriteAttributeString("name", item);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Pairs rangeSets[i] with _dataCache._DataExpDcons[i] by position, so the export data
        /// needs at least as many records as there are range sets.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteRangeSets(XmlTextWriter writer, ConsolidationRangeSet[] rangeSets)
        {
            //<xsd:element name="rangeSet" type="CT_PCDSCRangeSet" minOccurs="0" maxOccurs="unbounded"/>
            //<xsd:complexType name="CT_PCDSCRangeSet">
            //    <xsd:attribute name="i1" use="optional" type="xsd:unsignedInt"/>
            //    <xsd:attribute name="i2" use="optional" type="xsd:unsignedInt"/>
            //    <xsd:attribute name="i3" use="optional" type="xsd:unsignedInt"/>
            //    <xsd:attribute name="i4" use="optional" type="xsd:unsignedInt"/>
            //    <xsd:attribute name="ref" type="ST_Ref" use="optional"/>
            //    <xsd:attribute name="name" type="ST_Xstring" use="optional"/>
            //    <xsd:attribute name="sheet" type="ST_Sheet" use="optional"/>
            //    <xsd:attribute ref="r:id" use="optional" type="ST_RelationshipId"/>
            //</xsd:complexType> 
            writer.WriteStartElement("rangeSets");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(rangeSets.Length));
            for (int i = 0; i < rangeSets.Length; i++)
            {
                int[] rangeset = rangeSets[i]._sxTBPG;
                DataExpDcon dcr = _dataCache._DataExpDcons[i];
                WriteRangeSet(writer, rangeset, dcr);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one rangeSet. The page indexes are written in the order i4, i3, i2, i1, depending
        /// on array length, and the reference comes from the matching export record.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteRangeSet(XmlTextWriter writer, int[] rangeset, Aspose.Cells.Pivot.DataExpDcon dcon)
        {
            writer.WriteStartElement("rangeSet");

            // Each index is written only if the array is long enough, and i2 is also skipped at
            // -1. {1, -1} gives only i1="1"; {1, 2, 0} gives i3="0", i2="2", i1="1".
            if (rangeset.Length >= 4)
            {
                writer.WriteAttributeString("i4", OpenXMLUtil.CvtToString(rangeset[3]));
            }
            if (rangeset.Length >= 3)
            {
                writer.WriteAttributeString("i3", OpenXMLUtil.CvtToString(rangeset[2]));
            }
            if (rangeset.Length >= 2 && rangeset[1] != -1)
            {
                writer.WriteAttributeString("i2", OpenXMLUtil.CvtToString(rangeset[1]));
            }
            if (rangeset.Length >= 1)
            {
                writer.WriteAttributeString("i1", OpenXMLUtil.CvtToString(rangeset[0]));
            }
            // A cell reference writes ref. Otherwise a name is written, falling back to
            // dconRef.KeptSource when ReferTo is null or empty.
            if (dcon.IsRef)
            {
                writer.WriteAttributeString("ref", dcon.ReferTo);
            }
            else //name
            {
                if (false == string.IsNullOrEmpty(dcon.ReferTo))
                {
                    writer.WriteAttributeString("name", dcon.ReferTo);
                }
                else
                {
                    writer.WriteAttributeString("name", dcon.dconRef.KeptSource);
                }
            }
            // Here sheet is skipped only when null, whereas WriteWorksheetSource also skips an
            // empty sheet name.
            if (dcon.SheetName != null)
                writer.WriteAttributeString("sheet", dcon.SheetName);
            if (dcon.ExpRelId != null)
            {
                writer.WriteAttributeString("r:id", dcon.ExpRelId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a worksheet cacheSource from the first export record only, as ref or name plus
        /// optional sheet and r:id.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WriteWorksheetSource(XmlTextWriter writer)
        {
            // <xsd:element name="cacheSource" type="CT_CacheSource">
            //     <xsd:element name="worksheetSource" type="CT_WorksheetSource"/>
            //    <xsd:attribute name="type" type="ST_SourceType"/>
            // <xsd:complexType name="CT_WorksheetSource">
            //     <xsd:attribute name="ref" type="ST_Ref" use="optional"/>
            //    <xsd:attribute name="name" type="ST_Xstring" use="optional"/>
            //    <xsd:attribute name="sheet" type="ST_Sheet" use="optional"/>
            //    <xsd:attribute ref="r:id" use="optional" type="ST_RelationshipId"/>
            writer.WriteStartElement("cacheSource");
            writer.WriteAttributeString("type", "worksheet");

            writer.WriteStartElement("worksheetSource");

            DataExpDcon dcon = _dataCache._DataExpDcons[0];
            if (dcon.IsRef)
            {
                // When the area spans rows 0 through 1048575, the ref is rebuilt from the area's
                // indexes instead of using ReferTo. Columns 0 to 2 give text of the form
                // A1:C1048576.
                if (dcon.Ca.EndRow == 1048575 && dcon.Ca.StartRow == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    CellsHelper.CellIndexToName(sb, dcon.Ca.StartRow, dcon.Ca.StartColumn);
                    sb.Append(":");
                    CellsHelper.CellIndexToName(sb, dcon.Ca.EndRow, dcon.Ca.EndColumn);

                    writer.WriteAttributeString("ref", sb.ToString());
                }
                else
                {
                    writer.WriteAttributeString("ref", dcon.ReferTo);
                }
            }
            else
            {
                // A non-ref source writes its name, falling back to dconRef.KeptSource when
                // ReferTo is null or empty.
                if (false == string.IsNullOrEmpty(dcon.ReferTo))
                {
                    writer.WriteAttributeString("name", dcon.ReferTo);
                }
                else
                {
                    writer.WriteAttributeString("name", dcon.dconRef.KeptSource);
                }
            }
            // The sheet attribute is left out when the sheet name is null or empty.
            if (false == String.IsNullOrEmpty(dcon.SheetName))
                writer.WriteAttributeString("sheet", dcon.SheetName);
            if (dcon.ExpRelId != null)
            {
                writer.WriteAttributeString("r:id", dcon.ExpRelId);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the root's namespace declarations and attributes. Most attributes appear only
        /// when they differ from their defaults; createdVersion and recordCount are always written.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void WritePivotCacheDefinitionAttr(XmlTextWriter writer)
        {
            // truth is that this part need for 'r' only in the r:id attribute
            writer.WriteAttributeString("xmlns", "r", null, _expWhole.SchemasHelper.Relationships);
            writer.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            // mc:Ignorable lists the xr prefix, so consumers that do not know the revision
            // namespace can skip the xr:uid attribute written at the end.
            writer.WriteAttributeString("mc:Ignorable", "xr");
            writer.WriteAttributeString("xmlns:xr", "http://schemas.microsoft.com/office/spreadsheetml/2014/revision");

            // The r:id links the definition to its records part and is written only when a
            // relationship id was assigned.
            if (_dataCache.RecordRelId != null)
            {
                writer.WriteAttributeString("r:id", _dataCache.RecordRelId);
            }
            if (_cache.IsInvalid)
            {
                writer.WriteInnerAttributeString("invalid", "1");
            }
            // saveData="0" is written when data is not kept. Because of short-circuiting, SaveData
            // is called only when IsDataSaved is true.
            if (!_cache.IsDataSaved || !_cache.SaveData(FileFormatType.Xlsx)) //增加强制不保存数据选项
            {
                writer.WriteAttributeString("saveData", "0");
            }
            if (_cache.RefreshOnFileOpen)
            {
                writer.WriteAttributeString("refreshOnLoad", "1");
            }
            if (_cache.OptimizeCache) //数据存储选项
            {
                writer.WriteAttributeString("optimizeMemory", "1");
            }
            if (!_cache.EnableRefresh)
            {
                writer.WriteAttributeString("enableRefresh", "0");
            }
            // refreshedDate is written only alongside a non-empty refreshedBy, and only when its
            // serial value is positive, formatted with DoubleToStrG.
            if (!string.IsNullOrEmpty(_cache.refreshedByWho))
            {
                writer.WriteAttributeString("refreshedBy", _cache.refreshedByWho);
                if (_cache._refreshDateDValue > 0)
                {
                    writer.WriteAttributeString("refreshedDate", PalFormatter.DoubleToStrG(_cache._refreshDateDValue));
                }

            }
            if (_cache.IsBackgroundQuery)
            {
                writer.WriteInnerAttributeString("backgroundQuery", "1");
            }
            if (_cache._missingItemsLimit != -1)
            {
                writer.WriteAttributeString("missingItemsLimit", PalFormatter.IntToStr(_cache._missingItemsLimit));
            }
            // createdVersion is always written. refreshedVersion and minRefreshableVersion are
            // omitted when 0.
            writer.WriteAttributeString("createdVersion", PalFormatter.IntToStr((int)_cache._createdVersion));

            if (_cache._refreshedVersion != 0)
            {
                writer.WriteAttributeString("refreshedVersion", PalFormatter.IntToStr((int)_cache._refreshedVersion));
            }

            if (_cache._minRefreshableVersion != 0)
            {
                writer.WriteAttributeString("minRefreshableVersion", PalFormatter.IntToStr((int)_cache._minRefreshableVersion));
            }

            writer.WriteAttributeString("recordCount", OpenXMLUtil.CvtToString(_cache.RecordCount));
            if (_cache.UpgradeOnRefresh)
            {
                // "upgradeOnRefresh" is a boolean attribute.
                writer.WriteInnerAttributeString("upgradeOnRefresh", "1");
            }
            if (_cache.IsTupleCache)
            {
                writer.WriteInnerAttributeString("tupleCache", "1");
            }
            if (_cache.SupportSubquery)
            {
                writer.WriteInnerAttributeString("supportSubquery", "1");
            }
            if (_cache.SupportAdvancedDrill)
            {
                writer.WriteInnerAttributeString("supportAdvancedDrill", "1");
            }

            // When the cache has a uid, it is written as a GUID string under the xr prefix
            // declared above.
            if (_cache._uid != null)
            {
                writer.WriteInnerAttributeString("xr:uid", OpenXMLUtil.GuidToString(_cache._uid));

            }
        }

    }
}
