/*
 * Loads a pivot cache definition part of a SpreadsheetML package into an existing PivotCache,
 * covering its attributes, data source, fields with their shared and grouped items, calculated
 * items and OLAP metadata. Read first checks the root element, then copies the root attributes and
 * walks the top-level children. List containers go to ReadList, which dispatches each child
 * element by name to a dedicated reader. Nested readers pass context through instance fields: an
 * outer reader sets the current hierarchy, group level, group, calculated member or cache field,
 * and the inner or extension readers write into it. Calculated field formulas are parsed with the
 * shared formula parser only after every cache field has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells.Pivot;
using Aspose.Cells.Xml;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Collections;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXML
{
    // 解析pivotCache
    class ImpPivotCacheDefinition
    {
        /// <summary>
        /// Next free slot in cacheHierarchy.setLevels. ReadCacheHierarchyExt resets it to 0 before
        /// each setLevels list, and each ReadSetLevel call advances it by one.
        /// </summary>
        private int setSevelIndex = 0;
        /// <summary>
        /// The member most recently created by ReadCalculatedMember. It is not cleared afterwards,
        /// so the x14 calculatedMember extension and its tuple set readers write into whichever
        /// member was read last.
        /// </summary>
        private PivotOlapCalculatedMember calculatedMember = null;
        /// <summary>
        /// Shared import state. Its formula parser is created lazily here and reset before cache
        /// fields and before source ranges are parsed.
        /// </summary>
        [CXXRawPointerMember]
        private DataImpWhole _impData;
        [CXXRawPointerMember]
        private DataPivotCache _DataCache;
        /// <summary>
        /// The cache being filled. Every reader writes its results here or into objects hanging off
        /// it.
        /// </summary>
        [CXXRawPointerMember]
        private PivotCache _cache;
        /// <summary>
        /// Owning workbook, reached through the cache's collection. ParseCalculateFormula uses it
        /// for the worksheets context, and the source readers use it to resolve references.
        /// </summary>
        [CXXRawPointerMember]
        private Workbook _book;
        /// <summary>
        /// Relationships of this part, holding DataRelationship values. The source readers use it
        /// to resolve id attributes, and unsupported sources copy the non-records entries from it.
        /// </summary>
        private Hashtable relMap;
        /// <summary>
        /// Value of the root recordCount attribute. It is stored on the importer rather than on the
        /// cache, so the caller must read it after Read returns.
        /// </summary>
        internal int RecordCount = 0;

        /// <summary>
        /// Next free slot in cacheHierarchy.fieldUsages. It is reset to 0 for each fieldsUsage list
        /// and advanced by ReadFieldUsage.
        /// </summary>
        private int _FieldUsageIndex;
        /// <summary>
        /// The group level whose groups list is being read. ReadGroup appends to it, and it is
        /// nulled once that level's children are consumed.
        /// </summary>
        private PivotOlapGroupLevel groupLevel;
        /// <summary>
        /// The OLAP group whose groupMembers are being read. ReadGroupMember appends to it, and it
        /// is nulled when the group element ends.
        /// </summary>
        private PivotOlapGroup group;
        /// <summary>
        /// The hierarchy currently being read. ReadFieldUsage, ReadSetLevel, ReadGroupLevel and
        /// ReadCacheHierarchyExt depend on it, and it is nulled after a non-empty cacheHierarchy
        /// element finishes.
        /// </summary>
        private PivotCacheHierarchy cacheHierarchy;
        /// <summary>
        /// The last cache field that had an extLst child. The ignore flag and cached unique names
        /// found in extensions are attached to it.
        /// </summary>
        private PivotCacheField cacheField;
        /// <summary>
        /// The root id attribute, kept as a raw string for the caller to resolve against the part's
        /// relationships.
        /// </summary>
        internal string rId;

        /// <summary>
        /// Captures the cache from the data wrapper and finds the workbook through the cache's
        /// owning collection, so _cache must already be linked to a collection with worksheets.
        /// </summary>
        internal ImpPivotCacheDefinition(DataPivotCache DataCache, Hashtable rels, DataImpWhole impData)
        {
            _impData = impData;
            _DataCache = DataCache;
            _cache = _DataCache._cache;
            relMap = rels;
            _book = _cache._u_pivotCaches._worksheets.Workbook;
        }


        /// <summary>
        /// Entry point, which expects the reader positioned at or before the root element. Root
        /// attributes are applied first, then each recognised child is routed to its reader and
        /// unknown children are skipped. The reader is left after the last child.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            // Moves past any declaration or whitespace and throws InvalidData unless the root is
            // pivotCacheDefinition, so the checks below always see that root.
            DoPrepare(rdr);

            // An empty root carries no children, and in this branch its attributes are not read
            // either.
            if (rdr.IsEmptyElement)
            {

            }
            else
            {
                // ReadPivotCacheDefinition only copies attributes on a non-empty element and does
                // not move past it, so the reader stays on the root for the Read call that
                // follows.
                if (rdr.LocalName == "pivotCacheDefinition" && rdr.NodeType == XmlNodeType.Element)
                {
                    ReadPivotCacheDefinition(rdr);
                }

                // Steps from the root start tag into its content, so MoveToNextElement then visits
                // the direct children one by one.
                rdr.Read();

                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        // The source must be read before cacheFields: calculated formulas and
                        // range references are parsed with the parser state prepared here.
                        case "cacheSource":
                            ReadCacheSource(rdr);
                            break;

                        // The parser is reset for the pivot cache context before formulas are
                        // parsed. A null parser is left alone here and created later on demand by
                        // ParseCalculateFormula.
                        case "cacheFields":
                            if (_impData.formulaParser != null)
                            {
                                _impData.formulaParser.ResetForPivotCache();
                            }
                            // An existing list is kept, so fields already present stay ahead of
                            // the newly read ones and are also revisited by ParseCalculateFormula.
                            if(_cache._PivotCacheFields == null)
                            {
                                _cache._PivotCacheFields = new ArrayList();
                            }
                            ReadList(rdr);
                            // Parsing only starts after the whole list is read, so every field is
                            // already in _PivotCacheFields when any formula is parsed.
                            ParseCalculateFormula(_cache._PivotCacheFields);

                            break;

                        // Each of these containers replaces the corresponding cache list with a
                        // fresh one before ReadList fills it, so a repeated container drops the
                        // entries read earlier.
                        case "kpis":
                            _cache._olapKpis = new List<PivotOlapKpi>();
                            ReadList(rdr);
                            break;

                        // No list is created here, because ReadCalculatedItem creates the cache's
                        // PivotFormulas collection on its first item.
                        case "calculatedItems":
                            ReadList(rdr);
                            break;


                        // The hierarchy readers add to this list without checking for null, so it
                        // must exist before ReadList runs.
                        case "cacheHierarchies":
                            _cache._CacheHierarchies = new List<PivotCacheHierarchy>();
                            ReadList(rdr);
                            break;

                        case "measureGroups":
                            _cache._olapMeasureGroups = new List<PivotOlapMeasureGroup>();
                            ReadList(rdr);
                            break;

                        case "maps":
                            _cache._olapMaps = new List<PivotOlapMap>();
                            ReadList(rdr);
                            break;

                        case "dimensions":
                            _cache._olapDimensions = new List<PivotOlapDimension>();
                            ReadList(rdr);
                            break;

                        // Root-level extensions, for example the one holding the cache's x14
                        // options, are handled by ReadExtLst and ReadExt.
                        case "extLst":
                            ReadExtLst(rdr);
                            break;

                        // Holds the OLAP calculated members. ReadCalculatedMember adds to this
                        // list unconditionally.
                        case "calculatedMembers":
                            _cache._olapCalculatedMembers = new List<PivotOlapCalculatedMember>();
                            ReadList(rdr);
                            break;
                        // The whole element is kept as a raw XML string, and ReadOuterXml also
                        // moves the reader past it.
                        case "tupleCache":
                            _cache.tupleCache = rdr.ReadOuterXml();
                            break;

                        // Unrecognised children are skipped whole, so their descendants never
                        // reach the switch.
                        default:
                            rdr.Skip();
                            break;
                    }

                }
            }
            
        }
        /// <summary>
        /// Shared dispatcher for every list container. It recognises all item element names no
        /// matter which container holds them, and the chosen reader depends on the context fields
        /// set by the caller. An empty container is skipped, and unknown items are skipped whole.
        /// </summary>
        internal void ReadList(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "cacheField":
                            ReadCacheField(rdr);
                            break;

                        case "cacheHierarchy":
                            ReadCacheHierarchy(rdr);
                            break;

                        case "calculatedItem":
                            ReadCalculatedItem(rdr);
                            break;


                        case "map":
                            ReadMap(rdr);
                            break;

                        case "measureGroup":
                            ReadMeasureGroup(rdr);
                            break;

                        case "kpi":
                            ReadKpi(rdr);
                            break;

                        case "dimension":
                            ReadDimension(rdr);
                            break;

                        
                        // fieldUsage relies on ReadCacheHierarchy having allocated fieldUsages and
                        // reset _FieldUsageIndex. Without that setup the value is dropped.
                        case "fieldUsage":
                            ReadFieldUsage(rdr);
                            break;

                        // groupLevel needs a current cacheHierarchy, because ReadGroupLevel adds
                        // the level to it.
                        case "groupLevel":
                            ReadGroupLevel(rdr);
                            break;

                        case "group":
                            ReadGroup(rdr);
                            break;

                        case "groupMember":
                            ReadGroupMember(rdr);
                            break;

                        case "calculatedMember":
                            ReadCalculatedMember(rdr);
                            break;

                        case "setLevel":
                            ReadSetLevel(rdr);
                            break;

                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }

            
        }

        /// <summary>
        /// Stores the hierarchy attribute into the next setLevels slot. The value is dropped when
        /// there is no current hierarchy, no allocated array, or the array is full. Example:
        /// count="2" with three setLevel children keeps only the first two values.
        /// </summary>
        private void ReadSetLevel(XmlTextReader rdr)
        {
            int value = rdr.GetAttributeIntValue("hierarchy");
            if (cacheHierarchy != null && cacheHierarchy.setLevels != null && setSevelIndex < cacheHierarchy.setLevels.Length)
            {
                cacheHierarchy.setLevels[setSevelIndex++] = value;
            }
            rdr.Skip();
        }

        /// <summary>
        /// Creates the member, adds it to the cache list that Read created for calculatedMembers,
        /// and leaves it in calculatedMember. Its extension, read later through ReadExt, then adds
        /// the x14 attributes and tuple set to the same object.
        /// </summary>
        private void ReadCalculatedMember(XmlTextReader rdr)
        {
            calculatedMember = new PivotOlapCalculatedMember();
            _cache._olapCalculatedMembers.Add(calculatedMember);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            calculatedMember.name = rdr.GetStringValue();
                            break;

                        case "mdx":
                            calculatedMember.mdx = rdr.GetStringValue();
                            break;

                        case "memberName":
                            calculatedMember.memberName = rdr.GetStringValue();
                            break;

                        case "hierarchy":
                            calculatedMember.hierarchy = rdr.GetStringValue();
                            break;

                        case "parent":
                            calculatedMember.parent = rdr.GetStringValue();
                            break;

                        // solveOrder and set are passed defaults of 0 and false. Attributes this
                        // switch does not name are ignored.
                        case "solveOrder":
                            calculatedMember.solveOrder = rdr.GetIntValue(0);
                            break;

                        case "set":
                            calculatedMember.isSet = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                // Returns from the last attribute to the element, so IsEmptyElement and Read below
                // act on the element itself.
                rdr.MoveToElement();
            }


            // Only extLst children are read. They go to ReadExt, where a calculatedMember
            // extension updates the member just created.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "extLst")
                    {
                        ReadExtLst(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
            

        }

        /// <summary>
        /// Same pattern as ReadSetLevel. The x attribute goes into the next fieldUsages slot,
        /// bounded by the count read from fieldsUsage.
        /// </summary>
        private void ReadFieldUsage(XmlTextReader rdr)
        {
            int x = rdr.GetAttributeIntValue("x");
            if (cacheHierarchy != null && cacheHierarchy.fieldUsages != null && _FieldUsageIndex < cacheHierarchy.fieldUsages.Length)
            {
                cacheHierarchy.fieldUsages[_FieldUsageIndex++] = x;
            }
            rdr.Skip();
        }

        /// <summary>
        /// Appends a level to the current hierarchy, creating its list on first use. The level
        /// stays in groupLevel while its groups are read, so ReadGroup can add to it.
        /// </summary>
        private void ReadGroupLevel(XmlTextReader rdr)
        {
            groupLevel = new PivotOlapGroupLevel();
            if(cacheHierarchy.groupLevels == null) cacheHierarchy.groupLevels = new List<PivotOlapGroupLevel>();
            cacheHierarchy.groupLevels.Add(groupLevel);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "uniqueName":
                            groupLevel.uniqueName = rdr.GetStringValue();
                            break;
                        case "caption":
                            groupLevel.caption = rdr.GetStringValue(); ;
                            break;

                        case "user":
                            groupLevel.IsUser = rdr.GetBooleanValue(false);
                            break;

                        case "customRollUp":
                            groupLevel.IsCustomRollUp = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            // An empty level has no groups. The field is cleared at once so a later stray group
            // cannot attach to it.
            if(rdr.IsEmptyElement)
            {
                groupLevel = null;
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while(PalXmlUtil.MoveToNextElement(rdr))
                {
                    if(rdr.LocalName == "groups")
                    {
                        // The groups list is created before descending, because ReadGroup adds to
                        // groupLevel.pivotOlapGroups without a null check.
                        groupLevel.pivotOlapGroups = new List<PivotOlapGroup>();
                        ReadList(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }

                // Cleared after the level's children so the next level starts clean.
                groupLevel = null;
            }
        }

        /// <summary>
        /// Appends a group to the current level's groups and keeps it in group while groupMembers
        /// are read. id is read as an integer with a default of 0.
        /// </summary>
        private void ReadGroup(XmlTextReader rdr)
        {
            group = new PivotOlapGroup();

            groupLevel.pivotOlapGroups.Add(group);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            group.name = rdr.GetStringValue();
                            break;
                        case "uniqueName":
                            group.uniqueName = rdr.GetStringValue();
                            break;

                        case "caption":
                            group.caption = rdr.GetStringValue();
                            break;

                        case "uniqueParent":
                            group.uniqueParent = rdr.GetStringValue();
                            break;

                        case "id":
                            group.id = rdr.GetIntValue(0);
                            break;
                    }

                }
                rdr.MoveToElement();
            }

            // An empty group clears the field immediately. Otherwise only groupMembers children
            // are read and all others are skipped.
            if (rdr.IsEmptyElement)
            {
                group = null;
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "groupMembers")
                    {
                        ReadList(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }

                group = null;
            }
            
        }

        /// <summary>
        /// Adds a member to the current group. Only uniqueName and the group flag are read, and the
        /// element is then skipped whole with any children it has.
        /// </summary>
        private void ReadGroupMember(XmlTextReader rdr)
        {
            PivotOlapGroupMember member = new PivotOlapGroupMember();
            group.groupMembers.Add(member);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "uniqueName":
                            member.uniqueName = rdr.GetStringValue();
                            break;

                        case "group":
                            member.IsGroup = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            // Skip consumes the whole element, so the caller's loop continues at the next sibling.
            rdr.Skip();
        }

        /// <summary>
        /// Reads a dimension and measure group pair, both integers defaulting to 0, into the maps
        /// list created by Read, then skips any content.
        /// </summary>
        private void ReadMap(XmlTextReader rdr)
        {           
            PivotOlapMap map = new PivotOlapMap();
            _cache._olapMaps.Add(map);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "dimension")
                    {
                        map.dimension = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "measureGroup")
                    {
                        map.measureGroup = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            
            rdr.Skip();
        }

        /// <summary>
        /// Copies every KPI attribute as a string without checking it, then skips the element. The
        /// list must have been created by Read for the kpis container.
        /// </summary>
        internal void ReadKpi(XmlTextReader rdr)
        {
            PivotOlapKpi kpi = new PivotOlapKpi();
            _cache._olapKpis.Add(kpi);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "uniqueName":
                            kpi.uniqueName = rdr.GetStringValue();
                            break;

                        case "caption":
                            kpi.caption = rdr.GetStringValue();
                            break;

                        case "displayFolder":
                            kpi.displayFolder = rdr.GetStringValue();
                            break;

                        case "measureGroup":
                            kpi.measureGroup = rdr.GetStringValue();
                            break;

                        case "parent":
                            kpi.parent = rdr.GetStringValue();
                            break;

                        case "value":
                            kpi.value = rdr.GetStringValue();
                            break;

                        case "goal":
                            kpi.goal = rdr.GetStringValue();
                            break;

                        case "status":
                            kpi.status = rdr.GetStringValue();
                            break;

                        case "trend":
                            kpi.trend = rdr.GetStringValue();
                            break;

                        case "weight":
                            kpi.weight = rdr.GetStringValue();
                            break;

                        case "time":
                            kpi.time = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads the measure flag and the naming attributes of one dimension. Any child content is
        /// skipped.
        /// </summary>
        internal void ReadDimension(XmlTextReader rdr)
        {
            PivotOlapDimension dimension = new PivotOlapDimension();
            _cache._olapDimensions.Add(dimension);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "measure":
                            dimension._IsMeasure = rdr.GetBooleanValue(false);
                            break;

                        case "name":
                            dimension._Name = rdr.GetStringValue();
                            break;

                        case "uniqueName":
                            dimension._UniqueName = rdr.GetStringValue();
                            break;

                        case "caption":
                            dimension._Caption = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            rdr.Skip();
        }

        /// <summary>
        /// Unlike the other OLAP readers, this one creates the list when it is missing, so a
        /// measureGroup reached without its container still gets stored.
        /// </summary>
        internal void ReadMeasureGroup(XmlTextReader rdr)
        {
            PivotOlapMeasureGroup group = new PivotOlapMeasureGroup();
            if(_cache._olapMeasureGroups == null)
            {
                _cache._olapMeasureGroups = new List<PivotOlapMeasureGroup>();
            }
            _cache._olapMeasureGroups.Add(group);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "caption")
                    {
                        group.caption = rdr.GetStringValue();
                    }
                    else if (rdr.LocalName == "name")
                    {
                        group.name = rdr.GetStringValue();
                    }
                }
                rdr.MoveToElement();
            }
            
            rdr.Skip();
        }
        
        /// <summary>
        /// Creates the hierarchy, adds it to the list made for cacheHierarchies, and keeps it in
        /// cacheHierarchy. Nested fieldsUsage, groupLevels and extension readers all write into
        /// that shared field.
        /// </summary>
        internal void ReadCacheHierarchy(XmlTextReader rdr)
        {
            cacheHierarchy = new PivotCacheHierarchy();
            _cache._CacheHierarchies.Add(cacheHierarchy);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "uniqueName":
                            cacheHierarchy.uniqueName = rdr.GetStringValue();
                            break;

                        case "caption":
                            cacheHierarchy.caption = rdr.GetStringValue();
                            break;

                        case "measure":
                            cacheHierarchy.IsMeasure = rdr.GetBooleanValue(false);
                            break;


                        case "set":
                            cacheHierarchy.IsSet = rdr.GetBooleanValue(false);
                            break;

                        case "parentSet":
                            // parentSet and memberValueDatatype are passed -1 as their default,
                            // while the other numeric attributes are passed 0.
                            cacheHierarchy.parentSet = rdr.GetIntValue(-1);
                            break;

                        case "iconSet":
                            cacheHierarchy.iconSet = rdr.GetIntValue(0);
                            break;

                        case "attribute":
                            cacheHierarchy.IsAttributeHierarchy = rdr.GetBooleanValue(false);
                            break;

                        case "time":
                            cacheHierarchy.IsTimeHierarchy = rdr.GetBooleanValue(false);
                            break;

                        case "keyAttribute":
                            cacheHierarchy.IsKeyHierarchy = rdr.GetBooleanValue(false);
                            break;

                        case "defaultMemberUniqueName":
                            cacheHierarchy.defaultMemberUniqueName = rdr.GetStringValue();
                            break;

                        case "allUniqueName":
                            cacheHierarchy.allUniqueName = rdr.GetStringValue();
                            break;

                        case "allCaption":
                            cacheHierarchy.allCaption = rdr.GetStringValue();
                            break;

                        case "dimensionUniqueName":
                            cacheHierarchy.dimensionUniqueName = rdr.GetStringValue();
                            break;

                        case "displayFolder":
                            cacheHierarchy.displayFolder = rdr.GetStringValue();
                            break;

                        case "measureGroup":
                            cacheHierarchy.measureGroup = rdr.GetStringValue();
                            break;

                        case "measures":
                            cacheHierarchy.IsMeasuresHierarchy = rdr.GetBooleanValue(false);
                            break;

                        case "oneField":
                            cacheHierarchy.IsOnlyOneField = rdr.GetBooleanValue(false);
                            break;

                        case "hidden":
                            cacheHierarchy.IsHidden = rdr.GetBooleanValue(false);
                            break;

                        case "unbalanced":
                            cacheHierarchy.IsUnbalanced = rdr.GetBooleanValue(false);
                            break;

                        case "unbalancedGroup":
                            cacheHierarchy.IsUnbalancedGroup = rdr.GetBooleanValue(false);
                            break;

                        case "memberValueDatatype":
                            cacheHierarchy.MemberValueDatatype = rdr.GetIntValue(-1);
                            break;

                        // The count attribute is stored as levelCount and is not used to size any
                        // array here.
                        case "count":
                            cacheHierarchy.levelCount = rdr.GetIntValue(0);
                            break;

                       
                    }
                }
                rdr.MoveToElement();
            }
            
            
            

            // An empty hierarchy is skipped without nulling cacheHierarchy, so the field still
            // points at it afterwards.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        // Allocates fieldUsages from count, clamped at 0, and resets the index
                        // before ReadList hands each fieldUsage to ReadFieldUsage. Example:
                        // count="3" gives three slots filled in document order.
                        case "fieldsUsage":
                            int count = rdr.GetAttributeIntValue("count");
                            _FieldUsageIndex = 0;
                            cacheHierarchy.fieldUsages = new int[Math.Max(0, count)];
                            ReadList(rdr);
                            break;

                        // The groupLevel children are dispatched through ReadList to
                        // ReadGroupLevel, which needs cacheHierarchy set as it is here.
                        case "groupLevels":
                            ReadList(rdr);
                            break;


                        // The cacheHierarchy extension inside this extLst reaches
                        // ReadCacheHierarchyExt, which updates the hierarchy still held in
                        // cacheHierarchy.
                        case "extLst":
                            ReadExtLst(rdr);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }

                // Cleared only after all children, so every nested reader above has seen the
                // correct hierarchy.
                cacheHierarchy = null;
            }
            
        }

        /// <summary>
        /// Walks the ext children of an extLst and hands each to ReadExt. Other children are
        /// skipped.
        /// </summary>
        internal void ReadExtLst(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "ext")
                    {
                        ReadExt(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }

}
        /// <summary>
        /// Handles the content of one ext element and also of nested containers such as
        /// cachedUniqueNames. Each child is routed by name, and the result depends on the context
        /// fields set by the caller.
        /// </summary>
        internal void ReadExt(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // uri is read while still on the ext element, because Read moves the reader onto
                // its first child.
                string uri = rdr.GetAttribute("uri");

                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "pivotCacheDefinition")
                    {
                        PivotCacheX14Options opt = null;
                        // Cache options are created only for an ext whose uri matches this fixed
                        // identifier. A pivotCacheDefinition child under any other uri is just
                        // skipped.
                        if (uri == "{725AE2AE-9491-48be-B2B4-4EB974FC3084}")
                        {
                            opt = _cache.X14Options = new PivotCacheX14Options();
                            if (rdr.HasAttributes)
                            {
                                while (rdr.MoveToNextAttribute())
                                {
                                    switch (rdr.LocalName)
                                    {
                                        // Keeps a running maximum over every cache in the
                                        // collection. Example: caches with ids 3 and then 7 leave
                                        // _maxX14Id at 7, and a later id of 5 leaves it unchanged.
                                        case "pivotCacheId":
                                            opt.pivotCacheId = rdr.GetIntValue(0);
                                            if (opt.pivotCacheId > _cache._u_pivotCaches._maxX14Id)
                                            {
                                                _cache._u_pivotCaches._maxX14Id = opt.pivotCacheId;
                                            }
                                            break;

                                        case "slicerData":
                                            opt.IsSlicerData = rdr.GetBooleanValue(false);
                                            break;

                                        case "supportSubqueryNonVisual":
                                            opt.supportSubqueryNonVisual = rdr.GetBooleanValue(false);
                                            break;

                                        case "supportAddCalcMems":
                                            opt.supportAddCalcMems = rdr.GetBooleanValue(false);
                                            break;

                                        case "supportSubqueryCalcMem":
                                            opt.supportSubqueryCalcMem = rdr.GetBooleanValue(false);
                                            break;
                                    }
                                }
                                rdr.MoveToElement();
                            }
                        }

                        // The element is skipped whether or not its attributes were applied.
                        rdr.Skip();
                    }
                    else if (rdr.LocalName == "cacheField")
                    {
                        // Marks the field as ignored only when the attribute is true and a current
                        // cache field exists. The element is skipped in both cases.
                        if (rdr.GetAttributeBooleanValue("ignore") && cacheField != null)
                        {
                            cacheField._ignore = true;
                        }

                        rdr.Skip();

                    }
                    else if (rdr.LocalName == "cachedUniqueNames")
                    {
                        // The same method is reused for the container, so each cachedUniqueName
                        // child inside it reaches ReadCachedUniqueName.
                        ReadExt(rdr);
                    }
                    else if (rdr.LocalName == "cachedUniqueName")
                    {
                        // The name is attached to the cache field whose extLst is being read, as
                        // set by ReadCacheField.
                        ReadCachedUniqueName(rdr);
                    }
                    else if (rdr.LocalName == "cacheHierarchy")
                    {
                        // Applies extension attributes and set levels to the current
                        // cacheHierarchy.
                        ReadCacheHierarchyExt(rdr);
                    }
                    else if (rdr.LocalName == "sourceConnection")
                    {
                    // The connection name is recorded only when the cache's source is External,
                    // where the cast to ExternalPivotCacheDataSource holds. Otherwise the
                    // attribute is ignored.
                    string connName = rdr.GetAttribute("name");
                        if (connName != null)
                        {
                            if (_cache._DataSource.Type == PivotTableSourceType.External)
                            {
                                ExternalPivotCacheDataSource source = (ExternalPivotCacheDataSource)_cache._DataSource;
                                source.X14ConnectionName= connName;
                            }
                        }
                        rdr.Skip();
                    }
                    else if (rdr.LocalName == "calculatedMember")
                    {
                        // Extends the member left in calculatedMember by ReadCalculatedMember.
                        ReadX14CalculatedMember(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }

        }

        /// <summary>
        /// Appends an index and name pair to the current cache field, creating its list on first
        /// use. When no cache field has been set, the element is skipped.
        /// </summary>
        private void ReadCachedUniqueName(XmlTextReader rdr)
        {
            if (cacheField == null)
            {
                rdr.Skip();
                return;
            }
            if (cacheField.cachedUniqueNames == null)
            {
                cacheField.cachedUniqueNames = new List<PivotCachedUniqueName>();
            }
            int index = rdr.GetAttributeIntValue("index");
            string name = rdr.GetAttribute("name");
            PivotCachedUniqueName uniqueName = new PivotCachedUniqueName(index, name);
            cacheField.cachedUniqueNames.Add(uniqueName);
            rdr.Skip();
        }

        /// <summary>
        /// Adds the x14 attributes to the current calculated member, then reads its tuple set if
        /// one is present. flattenHierarchies and hierarchizeDistinct are passed a default of true.
        /// </summary>
        private void ReadX14CalculatedMember(XmlTextReader rdr)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "displayFolder":
                            calculatedMember.displayFolder = rdr.GetStringValue();
                            break;

                        case "flattenHierarchies":
                            calculatedMember.IsFlattenHierarchies = rdr.GetBooleanValue(true);
                            break;

                        case "dynamicSet":
                            calculatedMember.IsDynamicSet = rdr.GetBooleanValue(false);
                            break;

                        case "hierarchizeDistinct":
                            calculatedMember.IsHierarchizeDistinct = rdr.GetBooleanValue(true);
                            break;
                        case "mdxLong":
                            calculatedMember.mdxLong = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            // Empty elements return here after Skip. Otherwise every child other than tupleSet is
            // skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "tupleSet")
                {
                    ReadTupleSet(rdr);
                }
                else
                    rdr.Skip();
            }
        }

        /// <summary>
        /// rowCount and columnCount are read from the tupleSet element before descending, because
        /// they size the header and row arrays built by its children.
        /// </summary>
        private void ReadTupleSet(XmlTextReader rdr)
        {
            int rowCount = rdr.GetAttributeIntValue("rowCount");
            int columnCount = rdr.GetAttributeIntValue("columnCount");
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "headers":
                        ReadReadTupleSetHeaders(rdr, columnCount);
                        break;
                    case "rows":
                        ReadReadTupleSetRows(rdr, rowCount, columnCount);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Allocates one row slot per declared row, clamped at 0, and fills them in order. row
        /// elements beyond rowCount, and children not named row, are skipped. Example: rowCount="2"
        /// and columnCount="3" give two arrays of three items each.
        /// </summary>
        private void ReadReadTupleSetRows(XmlTextReader rdr, int rowCount, int columnCount)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();


            int index = 0;
            // The rows array is only created when the rows element has content. An empty rows
            // element leaves calculatedMember.rows as it was.
            calculatedMember.rows = new TupleSetRowItem[Math.Max(0, rowCount)][];
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "row" && index < calculatedMember.rows.Length)
                {
                    TupleSetRowItem[] rowItems = new TupleSetRowItem[Math.Max(0, columnCount)];
                    calculatedMember.rows[index++] = rowItems;
                    ReadReadTupleSetRow(rdr, rowItems);
                }
                else
                    rdr.Skip();
            }
        }

        /// <summary>
        /// Fills the given array with rowItem entries holding u as uniqueName and d as displayName.
        /// Items beyond its length are ignored, and unfilled slots stay null.
        /// </summary>
        private void ReadReadTupleSetRow(XmlTextReader rdr, TupleSetRowItem[] rowItems)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();


            int index = 0;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "rowItem" && index < rowItems.Length)
                {
                    TupleSetRowItem item = new TupleSetRowItem();
                    rowItems[index++] = item;
                    item.uniqueName = rdr.GetAttribute("u");
                    item.displayName = rdr.GetAttribute("d");
                }
                // Skip runs for every child, handled or not, so the loop always moves to the next
                // sibling.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Builds one header per declared column from its uniqueName and hierarchyName attributes.
        /// Headers beyond columnCount are skipped, and unfilled slots stay null.
        /// </summary>
        private void ReadReadTupleSetHeaders(XmlTextReader rdr, int columnCount)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();


            int index = 0;
            calculatedMember.headers = new TupleSetHeader[Math.Max(0, columnCount)];
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "header" && index < calculatedMember.headers.Length)
                {
                    TupleSetHeader header = new TupleSetHeader();
                    header.uniqueName = rdr.GetAttribute("uniqueName");
                    header.hierarchyName = rdr.GetAttribute("hierarchyName");
                    calculatedMember.headers[index++] = header;
                }
                rdr.Skip();
            }
        }

        /// <summary>
        /// Applies extension attributes to the current cacheHierarchy, then reads setLevels.
        /// aggregatedColumn is passed a default of -1, and ignore sets Ignorable.
        /// </summary>
        private void ReadCacheHierarchyExt(XmlTextReader rdr)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "aggregatedColumn":
                            cacheHierarchy.aggregatedColumn = rdr.GetIntValue(-1);
                            break;

                        case "flattenHierarchies":
                            cacheHierarchy.IsFlattenHierarchies = rdr.GetBooleanValue(true);
                            break;

                        case "measuresSet":
                            cacheHierarchy.IsMeasureSet = rdr.GetBooleanValue(false);
                            break;

                        case "hierarchizeDistinct":
                            cacheHierarchy.IsHidden = rdr.GetBooleanValue(true);
                            break;

                        case "ignore":
                            cacheHierarchy.Ignorable = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    // Allocates setLevels from count, clamped at 0, and resets setSevelIndex
                    // before ReadList hands each setLevel to ReadSetLevel.
                    if (rdr.LocalName == "setLevels")
                    {
                        int count = rdr.GetAttributeIntValue("count");
                        cacheHierarchy.setLevels = new int[Math.Max(0, count)];
                        setSevelIndex = 0;
                        ReadList(rdr);
                    }
                    else
                        rdr.Skip();
                }
            }


        }

        /// <summary>
        /// Adds a calculated item to the cache's PivotFormulas, creating the collection on first
        /// use. It then reads the formula and the pivotArea that places the item.
        /// </summary>
        [JavaThrows(true)]
        private void ReadCalculatedItem(XmlTextReader rdr)
        {
            PivotCalculatedItem item = new PivotCalculatedItem(_cache);
            if (_cache.PivotFormulas == null) { _cache.PivotFormulas = new PivotCalculateItemCollection(); }
            _cache.PivotFormulas.Add(item);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        // Normalises the formula to start with '='. Example: Sales*2 becomes
                        // =Sales*2, while a value already starting with '=' is kept unchanged.
                        case "formula":
                            string f = rdr.Value0;
                            if (!f.StartsWith("="))
                            {
                                f = "=" + f;
                            }
                            item._Formula = f;
                            break;
                    }
                }

                rdr.MoveToElement();
            }

            // Only pivotArea children are read. When more than one appears, each replaces the
            // item's SxRule in turn.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "pivotArea")
                    {
                        ReadPivotArea(rdr, item);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a PivotArea and assigns it to the item at once, then fills it from the
        /// attributes and the references children.
        /// </summary>
        [JavaThrows(true)]
        private void ReadPivotArea(XmlTextReader rdr, PivotCalculatedItem item)
        {
            PivotArea sxRule = new PivotArea(null);
            item.SxRule = sxRule;

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "cacheIndex":
                            sxRule.CacheBased = rdr.GetBooleanValue(false);
                            break;

                        case "outline":
                            sxRule.IsOutline = rdr.GetBooleanValue(false);
                            break;

                        case "fieldPosition":
                            // fieldPosition is cast to byte, so only its low 8 bits are kept.
                            sxRule.Dim = (byte)rdr.GetIntValue(0);
                            break;
                    }
                }

                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "references")
                    {
                        ReadReferences(rdr, sxRule, item);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Iterates the reference children. Each one adds a filter to the same PivotArea and may
        /// also set the item's base field.
        /// </summary>
        [JavaThrows(true)]
        private void ReadReferences(XmlTextReader rdr, PivotArea sxRule, PivotCalculatedItem item)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "reference")
                    {
                        ReadReference(rdr, sxRule, item);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                } 
            }
        }

        /// <summary>
        /// Appends a filter to the area. The field attribute sets the filter's base field and the
        /// item's base cache field, and each x child adds an item index.
        /// </summary>
        [JavaThrows(true)]
        private void ReadReference(XmlTextReader rdr, PivotArea sxRule, PivotCalculatedItem item)
        {
            PivotAreaFilter filter = new PivotAreaFilter();
            sxRule._filters.Add(filter);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        // The ushort casts keep only the low 16 bits of the field index. The
                        // item's index is stored as a full int.
                        case "field":
                            filter.BaseFieldIndex = (ushort)rdr.GetIntValue(0);
                            item.BaseCacheFieldIndex = rdr.GetIntValue(0);
                            // Option2 is the field index with bit 1024 set. Example: field="3"
                            // gives 3 | 1024 = 1027.
                            filter.Option2 = (ushort)(item.BaseCacheFieldIndex | 1024);
                            filter.SubtotalsSet = 1;
                            break;
                    }
                }

                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    // Each x child contributes its v attribute as an item index, and the list is
                    // created on the first one.
                    if (rdr.LocalName == "x")
                    {

                        int val = rdr.GetAttributeIntValue("v");
                        if (filter.ItemIndexes == null)
                        {
                            filter.ItemIndexes = new IntArrayList();
                        }
                        filter.ItemIndexes.Add(val);
                        rdr.Skip();
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Parses the formula text of each calculated field into binary form. The worksheets
        /// collection and the parser are pointed at this cache, and CurrentCacheField is set to the
        /// field while it is parsed.
        /// </summary>
        internal void ParseCalculateFormula(ArrayList sxFdbs)
        {
            int count = sxFdbs.Count;
            for (int i = 0; i < count; i++)
            {
                PivotCacheField f = (PivotCacheField)sxFdbs[i];
                if (f.IsCalculated)
                {
                    try
                    {
                        // CurrentPivotCacheObject is set only around the Parse call. After a
                        // successful parse it is reset to null.
                        WorksheetCollection activewksts = _book.Worksheets;

                        activewksts.CurrentPivotCacheObject = _cache;
                        // The parser is created on demand and reset for the pivot cache context,
                        // because Read skips that reset when no parser existed yet.
                        if (_impData.formulaParser == null)
                        {
                            _impData.InitFormulaParser();
                            _impData.formulaParser.ResetForPivotCache();
                        }
                        // Owner and CurrentCacheField are set for every field, so each parse sees
                        // the field being parsed.
                        _impData.formulaParser.Owner = _cache;
                        _cache.CurrentCacheField = f;
                        // If Parse throws, the catch below drops the exception, _binaryFormula is
                        // left unassigned, and the loop goes on to the next field.
                        f._binaryFormula = _impData.formulaParser.Parse(f._formula, true);
                        activewksts.CurrentPivotCacheObject = null;
                    }
                    catch (Exception)
                    {
                        
                    }
                }

            }
        }

        /// <summary>
        /// Adds a new field to _PivotCacheFields and fills it from the attributes and the children.
        /// The local variable shadows the cacheField member, which is assigned only when an extLst
        /// child is met.
        /// </summary>
        [JavaThrows(true)]
        private void ReadCacheField(XmlTextReader rdr)
        {
            // ContainsStrings starts as true and is later overwritten by the containsString
            // attribute of sharedItems when one is present.
            PivotCacheField cacheField = new PivotCacheField(_cache, (string)null, true);
            cacheField.ContainsStrings = true;
            _cache._PivotCacheFields.Add(cacheField);

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            cacheField._name = rdr.GetStringValue();
                            // The shared item collection is created when the name is read and the
                            // field is both gathered and a base field. ReadSharedItems then adds
                            // to fdb._data.
                            if (cacheField.IsGatherd && cacheField.IsBaseField)
                            {
                                cacheField._data = new SharedItemCollection();
                            }
                            break;

                        case "caption":
                            cacheField._caption = rdr.GetStringValue();
                            break;

                        case "propertyName":
                            cacheField._propertyName = rdr.GetStringValue();
                            break;

                        case "hierarchy":
                            cacheField._hierarchy = rdr.GetIntValue(0);
                            break;

                        case "level":
                            cacheField._level = rdr.GetIntValue(0);
                            break;

                        case "memberPropertyField":
                            cacheField.IsOlapMemPropField = rdr.GetBooleanValue(false);
                            break;

                        case "serverField":
                            cacheField.IsServerBased = rdr.GetBooleanValue(false);
                            break;

                        case "numFmtId":
                            cacheField._numFmtId = rdr.GetIntValue(0);
                            break;

                        // databaseField defaults to true, so a missing or true value leaves
                        // IsNotSrcField false and only databaseField="0" makes it true.
                        case "databaseField":
                            cacheField.IsNotSrcField = !rdr.GetBooleanValue(true);
                            break;

                        // The stored formula always gets a leading '=', which
                        // ParseCalculateFormula later parses. The _sxNames list is created
                        // alongside it.
                        case "formula":
                            cacheField._formula = "=" + rdr.Value0;
                            if (cacheField._sxNames == null)
                                cacheField._sxNames = new List<SxName>();
                            break;

                        case "sqlType":
                            cacheField.sqlType = (short)rdr.GetIntValue(0);
                            break;

                        case "uniqueList":
                            cacheField.IsUniqueList = rdr.GetBooleanValue(true);
                            break;

                        // mappingCount sizes _mpMapList, clamped at 0. Without it the list stays
                        // null and every mpMap child is ignored.
                        case "mappingCount":
                            int cacount = rdr.GetIntValue(0);
                            cacheField._mpMapList = new int[Math.Max(0, cacount)];
                            break;
                    }

                }
                rdr.MoveToElement();
            }

            // A field element with no children has no shared items, so it is marked not gathered.
            if (rdr.IsEmptyElement)
            {
                cacheField.IsGatherd = false;
                rdr.Skip();
            }
            else
            {
                rdr.Read();

                // Counts the mpMap values stored so far. Values beyond the mappingCount size are
                // dropped.
                int mpIndex = 0;

                while (PalXmlUtil.MoveToNextElement(rdr))
                {

                    rdr.MoveToContent();
                    if (rdr.LocalName == "sharedItems")
                    {
                        ReadSharedItems(rdr, cacheField);
                    }
                    else if (rdr.LocalName == "fieldGroup")
                    {
                        ReadFieldGroup(rdr, cacheField);
                    }
                    else if (rdr.LocalName == "mpMap")
                    {
                        // The value is read before Skip, because Skip leaves the element and its
                        // attributes.
                        int mptmp = rdr.GetAttributeIntValue("v");
                        rdr.Skip();
                        if (cacheField._mpMapList != null && mpIndex < cacheField._mpMapList.Length)
                        {
                            cacheField._mpMapList[mpIndex++] = mptmp;
                        }
                    }
                    else if (rdr.LocalName == "extLst")
                    {
                        // The member field is pointed at this cache field so the extension readers
                        // can attach ignore flags and cached unique names to it.
                        this.cacheField = cacheField;
                        ReadExtLst(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Attaches a new group definition to the field, then reads its range, discrete and item
        /// children. base and par are passed 1 as their default.
        /// </summary>
        [JavaThrows(true)]
        private void ReadFieldGroup(XmlTextReader rdr, PivotCacheField fdb)
        {
            CacheFieldGroupPr group = new CacheFieldGroupPr(fdb);
            fdb._group = group;

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "base":
                            group._baseIndex = rdr.GetIntValue(1);
                            break;

                        case "par":
                            group._parentIndex = rdr.GetIntValue(1);
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();

                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();

                    // ReadRangePr only reads attributes and leaves the reader on rangePr, so the
                    // caller skips the element itself. The other two readers consume their own
                    // elements.
                    if (rdr.LocalName == "rangePr")
                    {
                        ReadRangePr(rdr, group);
                        rdr.Skip();
                    }
                    else if (rdr.LocalName == "discretePr")
                    {
                        ReadDiscretePr(rdr, group);
                    }
                    else if (rdr.LocalName == "groupItems")
                    {
                        ReadGroupItems(rdr, group);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }

        }

        /// <summary>
        /// Collects the v attribute of each x child into a new _discretePr list. An empty element
        /// leaves the list unset.
        /// </summary>
        [JavaThrows(true)]
        private void ReadDiscretePr(XmlTextReader rdr, CacheFieldGroupPr range)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                range._discretePr = new IntArrayList();
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "x")
                    {
                        range._discretePr.Add(rdr.GetAttributeIntValue("v"));
                        rdr.Skip();
                    }
                }

            }

        }

        /// <summary>
        /// Copies the range grouping attributes into the group's inner range properties. The reader
        /// is left on rangePr for the caller to skip.
        /// </summary>
        [JavaThrows(true)]
        private void ReadRangePr(XmlTextReader rdr, CacheFieldGroupPr group)
        {
            CacheRangeGroupPr range = group.InnnerRangeGroupingProperties;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "groupBy":
                            // groupBy is mapped through OpenXMLUtil. The numeric bounds and the
                            // interval are read as doubles with a default of 0.
                            range._ByType = OpenXMLUtil.PivotGroupByTypeFromString(rdr.Value0);
                            break;

                        case "autoEnd":
                            range._isAutoEnd = rdr.GetBooleanValue(false);
                            break;

                        case "autoStart":
                            range._isAutoStart = rdr.GetBooleanValue(false);
                            break;

                        // Dates are parsed from the raw attribute text by
                        // PalDateTimeUtil.ParseUTC, without the first-digit check used for shared
                        // items.
                        case "startDate":
                            range._startDate = PalDateTimeUtil.ParseUTC(rdr.Value0);
                            break;

                        case "endDate":
                            range._endDate = PalDateTimeUtil.ParseUTC(rdr.Value0);
                            break;

                        case "startNum":
                            range._startNum = rdr.GetDoubleValue(0);
                            break;

                        case "endNum":
                            range._endNum = rdr.GetDoubleValue(0);
                            break;

                        case "groupInterval":
                            range._groupInterval = rdr.GetDoubleValue(0);
                            break;
                    }
                }

                rdr.MoveToElement();
            }
        }

        /// <summary>
        /// Adds one item of the given kind to the collection, routing attributes by their first
        /// letter. It then stores member property indexes from its x children.
        /// </summary>
        private void ReadSharedItem(XmlTextReader rdr, SharedItemCollection _data, char type)
        {
            SharedItem item = null;

            bool isCal = false, unUsed = false;
            string cap = null;
            int itemCount = 0;
            if (rdr.HasAttributes)
            {

                while (rdr.MoveToNextAttribute())
                {
                    string name = rdr.LocalName;
                    // Attributes are routed by their first character. Single-letter f, u and c set
                    // the flags and caption, and any longer name beginning with c supplies the
                    // member property count.
                    switch (name[0])
                    {
                        // The item is created only when a v attribute is met. Its kind comes from
                        // type, whatever the element is named.
                        case 'v':
                            switch (type)
                            {
                                case 'm':
                                    item = _data.AddBlank();
                                    break;
                                case 's':
                                    item = _data.AddString(rdr.GetStringValue());
                                    break;
                                case 'n':
                                    item = _data.AddNumber(rdr.GetDoubleValue(0));
                                    break;
                                // A date value that does not start with a digit is replaced by the
                                // current local time rather than parsed.
                                case 'd':
                                    string val = rdr.Value0;
                                    if (IsValidUTC(val))
                                    {
                                        item = _data.AddDateTime(PalDateTimeUtil.ParseUTC(val));
                                    }
                                    else
                                    {
                                        item = _data.AddDateTime(DateTime.Now);
                                    }
                                    break;
                                case 'b':
                                    item = _data.AddBoolean(rdr.GetBooleanValue(false));
                                    break;
                                case 'e':
                                    item = _data.AddError((ErrorType)EnumHelper.ToErrorType(rdr.GetStringValue()));
                                    break;
                            }
                            break;
                        // A bare f attribute is passed a default of true. Longer names beginning
                        // with f are ignored.
                        case 'f':
                            if (name.Length == 1)
                                isCal = rdr.GetBooleanValue(true);
                            break;
                        case 'u':
                            if (name.Length == 1)
                                unUsed = rdr.GetBooleanValue(false);
                            break;
                        // Example: c="East" sets the caption, while a longer c-prefixed attribute
                        // with value 2 makes itemCount 2 and enables the x children below.
                        case 'c':
                            if (name.Length == 1)
                            {
                                cap = rdr.GetStringValue();
                            }
                            else
                            {
                                itemCount = rdr.GetIntValue(0);
                            }
                            break;
                    }
                }
                rdr.MoveToElement();

            }

            // Without a v attribute, any element kind still produces an item, added as a blank.
            if (item == null)
            {
                item = _data.AddBlank();
            }

            item._isCalculated = isCal;
            item._unUsed = unUsed;
            item.Caption = cap;

            // Children are read only when a positive count was given. Otherwise the element is
            // skipped along with any x children.
            if (rdr.IsEmptyElement || itemCount <= 0)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                int index = 0;
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "x")
                    {
                        // The array is sized by itemCount on the first x child. Further x children
                        // beyond that count are read and discarded.
                        if (item._MemberProperties == null)
                        {
                            item._MemberProperties = new int[itemCount];
                        }
                        if (index < item._MemberProperties.Length)
                        {
                            item._MemberProperties[index++] = rdr.GetAttributeIntValue("v");
                        }
                    }
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Creates a fresh collection for the group's items and fills it from s, n, d, b, m and e
        /// children. Each child's first letter selects the item kind.
        /// </summary>
        [JavaThrows(true)]
        private void ReadGroupItems(XmlTextReader rdr, CacheFieldGroupPr group)
        {

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                group._data = new SharedItemCollection();
                rdr.Read();

                while (PalXmlUtil.MoveToNextElement(rdr))
                {

                    switch (rdr.LocalName)
                    {
                        case "s":
                        case "n":
                        case "d":
                        case "b":
                        case "m":
                        case "e":
                            // The element name doubles as the type code, so an n element here goes
                            // through ReadSharedItem rather than the decimal-aware path in
                            // ReadSharedItems.
                            ReadSharedItem(rdr, group._data, rdr.LocalName[0]);
                            break;
                        default:
                            rdr.Skip();
                            break;

                    }

                }
            }
        }

        /// <summary>
        /// Accepts text whose first character is a digit and rejects null or empty text. The full
        /// parse is left to PalDateTimeUtil.ParseUTC.
        /// </summary>
        private static bool IsValidUTC(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            char c = str[0];
            if (!char.IsDigit(c)) return false;

            return true;
        }

        /// <summary>
        /// Applies the type summary attributes and min/max values to the field, then adds each
        /// child item to fdb._data in document order. Number items are parsed here directly so
        /// their original text can be kept.
        /// </summary>
        private void ReadSharedItems(XmlTextReader rdr, PivotCacheField fdb)
        {
            bool longDouble = false;

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "containsBlank":
                            fdb.ContainsBlanks = rdr.GetBooleanValue(false);
                            break;

                        case "containsDate":
                            fdb.ContainsDates = rdr.GetBooleanValue(false);
                            break;

                        case "containsMixedTypes":
                            break;

                        case "containsNumber":
                            fdb.ContainsDoubles = rdr.GetBooleanValue(false);
                            break;

                        // A true containsInteger is remembered so that ContainsDoubles can be
                        // cleared after the loop, whatever the attribute order.
                        case "containsInteger":
                            longDouble = rdr.GetBooleanValue(false);
                            fdb.ContainsInts = longDouble;
                            break;

                        case "containsNonDate":
                            break;

                        case "containsString":
                            fdb.ContainsStrings = rdr.GetBooleanValue(true);
                            break;

                        case "containsSemiMixedTypes":
                            break;

                        // minDate and maxDate are applied only when the text starts with a digit.
                        // Otherwise the bound is left unchanged.
                        case "minDate":
                            string minDate = rdr.Value0;
                            if (IsValidUTC(minDate))
                            {
                                fdb.SetMinMax(true, PalDateTimeUtil.ParseUTC(minDate));
                            }
                            break;

                        case "maxDate":
                            string maxDate = rdr.Value0;

                            if (IsValidUTC(maxDate))
                            {
                                fdb.SetMinMax(false, PalDateTimeUtil.ParseUTC(rdr.Value0));
                            }
                            break;

                        // Numeric bounds are passed 0 as their default and stored through the same
                        // SetMinMax call as the dates, with true selecting the minimum.
                        case "minValue":
                            fdb.SetMinMax(true, rdr.GetDoubleValue(0));
                            break;

                        case "maxValue":
                            fdb.SetMinMax(false, rdr.GetDoubleValue(0));
                            break;

                        case "longText":
                            fdb.ContainsLongText = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }


            // An integer-only field is recorded as not holding doubles, but any n child read below
            // sets ContainsDoubles back to true.
            if (longDouble)
            {
                fdb.ContainsDoubles = false;
            }

            // An empty sharedItems element means the field has no item list, so it is marked not
            // gathered.
            if (rdr.IsEmptyElement)
            {
                fdb.IsGatherd = false;
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    // The field counts as gathered as soon as any child element is met, including
                    // ones that are later skipped.
                    fdb.IsGatherd = true;
                    if (rdr.LocalName == "s")
                    {
                        ReadSharedItem(rdr, fdb._data, 's');
                    }
                    else if (rdr.LocalName == "n")
                    {
                        // Number items are parsed here so that their original text can be kept in
                        // ReadString next to the parsed value.
                        string vStr = rdr.GetAttribute("v");
                        double v = 0;
                        // Text with no exponent and either no '.' or more than 16 characters goes
                        // through decimal, and everything else through double. Examples: 42 takes
                        // the decimal path, 12.5 and 1.5E3 take the double path, and a
                        // 19-character value with a point and no exponent takes the decimal path.
                        if (!((vStr.Length > 16 || vStr.IndexOf('.') == -1) && vStr.IndexOf('e') == -1 && vStr.IndexOf('E') == -1))
                        {
                            v = OpenXMLUtil.ParseDouble(vStr);

                        }
                        else
                        {
                            double t = (double)OpenXMLUtil.ParseDecimal(vStr);
                            v = t;
                        }

                        // AddNumber's result is cast to NumberSharedItem to reach ReadString. The
                        // f and u flags are checked as the exact text "1".
                        NumberSharedItem ns = (NumberSharedItem)fdb._data.AddNumber(v);
                        if (rdr.GetAttribute("f") == "1")
                        {
                            ns._isCalculated = true;

                        }
                        if (rdr.GetAttribute("u") == "1")
                        {
                            ns._unUsed = true;
                        }
                        ns.ReadString = vStr;
                        // Any n item marks the field as holding doubles.
                        fdb.ContainsDoubles = true;
                        rdr.Skip();
                    }
                    else if (rdr.LocalName == "d")
                    {
                        ReadSharedItem(rdr, fdb._data, 'd');
                    }
                    else if (rdr.LocalName == "b")
                    {
                        ReadSharedItem(rdr, fdb._data, 'b');
                    }
                    else if (rdr.LocalName == "m")
                    {
                        // A missing-value item also marks the field as containing blanks, whatever
                        // containsBlank said.
                        ReadSharedItem(rdr, fdb._data, 'm');
                        fdb.ContainsBlanks = true;
                    }
                    else if (rdr.LocalName == "e")
                    {
                        ReadSharedItem(rdr, fdb._data, 'e');
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }


        /// <summary>
        /// Copies the root attributes onto the cache. The reader is left on the element, and no
        /// children are read here.
        /// </summary>
        [JavaThrows(true)]
        private void ReadPivotCacheDefinition(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                _cache.SetSxDbOption(true, 1);


                if (rdr.HasAttributes)
                {
                    while (rdr.MoveToNextAttribute())
                    {
                        switch (rdr.LocalName)
                        {
                            // id is kept on the importer in rId and not on the cache.
                            case "id":
                                rId = rdr.GetStringValue();
                                break;
                            // Version numbers are cast to byte, so only their low 8 bits are
                            // stored.
                            case "createdVersion":
                                _cache._createdVersion = (byte)rdr.GetIntValue(0);
                                break;
                            case "refreshedVersion":
                                _cache._refreshedVersion = (byte)rdr.GetIntValue(0);
                                break;

                            case "minRefreshableVersion":
                                _cache._minRefreshableVersion = (byte)rdr.GetIntValue(0);
                                break;

                            // This attribute can only switch RefreshOnFileOpen on. A false value
                            // leaves the cache's current setting alone.
                            case "refreshOnLoad":
                                if (rdr.GetBooleanValue(false))
                                {
                                    _cache.RefreshOnFileOpen = true;
                                }
                                break;

                            case "saveData":
                                _cache.IsDataSaved = rdr.GetBooleanValue(true);
                                break;

                            // recordCount and missingItemsLimit are passed 1 as their default, and
                            // the count goes to the importer's RecordCount, not to the cache.
                            case "recordCount":
                                RecordCount = rdr.GetIntValue(1);
                                break;

                            case "missingItemsLimit":
                                _cache._missingItemsLimit = rdr.GetIntValue(1);
                                break;

                            case "refreshedDate":
                                _cache._refreshDateDValue = rdr.GetDoubleValue(0);
                                break;

                            case "refreshedBy":
                                _cache.refreshedByWho = rdr.GetStringValue();
                                break;

                            case "backgroundQuery":
                                _cache.IsBackgroundQuery = rdr.GetBooleanValue(false);
                                break;

                            case "supportSubquery":
                                _cache.SupportSubquery = rdr.GetBooleanValue(false);
                                break;

                            case "supportAdvancedDrill":
                                _cache.SupportAdvancedDrill = rdr.GetBooleanValue(false);
                                break;

                            case "invalid":
                                _cache.IsInvalid = rdr.GetBooleanValue(false);
                                break;

                            case "enableRefresh":
                                _cache.EnableRefresh = rdr.GetBooleanValue(true);
                                break;

                            case "upgradeOnRefresh":
                                _cache.UpgradeOnRefresh = rdr.GetBooleanValue(false);
                                break;

                            case "tupleCache":
                                _cache.IsTupleCache = rdr.GetBooleanValue(false);
                                break;

                            case "optimizeMemory":
                                _cache.OptimizeCache = rdr.GetBooleanValue(false);
                                break;

                            // The uid is parsed as a GUID and stored as its byte array.
                            case "uid":
                                _cache._uid = rdr.GetGuidValue().ToByteArray();
                                break;

                        }
                    }
                    rdr.MoveToElement();
                }
            }
        }
        /// <summary>
        /// Creates the cache's data source from the type attribute. An unsupported source type gets
        /// an external source with connection and relationship data, while other types have their
        /// worksheet or consolidation children read.
        /// </summary>
        private void ReadCacheSource(XmlTextReader rdr)
        {
            string type = rdr.GetAttribute("type");
            // A missing type attribute passes null to the converter. Whatever it returns decides
            // which data source class Create builds.
            PivotTableSourceType typeCS = OpenXMLUtil.PivotTableSourceTypeFromString(type);
            _cache._DataSource = PivotCacheDataSource.Create(_cache, typeCS);

            // IsNotSupported is checked after Create. This branch casts the source to
            // ExternalPivotCacheDataSource, so it relies on Create having built that type.
            if (_cache.IsNotSupported)
            {
                ExternalPivotCacheDataSource ds = (ExternalPivotCacheDataSource)_cache._DataSource;
                // connectionId falls back to -1 when absent, and a matching workbook connection
                // gets this cache's Id written into its DConnId.
                ds.ConnectionId = rdr.GetAttributeIntValue("connectionId", -1);
                Aspose.Cells.ExternalConnections.ExternalConnection dconn = _impData.Workbook.DataConnections.GetExternalConnectionById(ds.ConnectionId);

                if (dconn != null)
                {
                    dconn.DConnId = _cache.Id;
                }

                // Every relationship of this part except those of the two pivotCacheRecords
                // relationship types is kept on the source, and Rels is assigned only when at
                // least one remains.
                if (relMap != null)
                {
                    ArrayList rels = new ArrayList();
                    foreach (DataRelationship rel in relMap.Values)
                    {
                        switch (rel.Type)
                        {
                            case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords":
                            case "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheRecords":
                                break;
                            default:
                                rels.Add(rel);
                                break;
                        }
                    }
                    
                    if (rels.Count > 0)
                    {
                        ds.Rels = rels;
                    }
                }

                if (rdr.IsEmptyElement)
                {
                    rdr.Skip();
                }
                else
                {
                    rdr.Read();
                    while (PalXmlUtil.MoveToNextElement(rdr))
                    {
                        if (rdr.LocalName == "extLst")
                        {
                            ReadExtLst(rdr);
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                }

            }
            else if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {

                rdr.Read();

                // The existing parser is reset for source references and its sheet cleared before
                // any range is parsed. A missing parser is created later by the range readers.
                if (_impData.formulaParser != null)
                {
                    _impData.formulaParser.ResetForPivotSource();
                    _impData.formulaParser.ClearSheet();
                }

                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    if (rdr.LocalName == "worksheetSource")
                    {
                        ReadWorksheetSource(rdr);
                    }
                    else if (rdr.LocalName == "consolidation")
                    {
                        ReadConsolidationSource(rdr);
                    }
                    else if (rdr.LocalName == "extLst")
                    {
                        // Extensions of a supported source are skipped whole.
                        rdr.Skip();
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }
        /// <summary>
        /// Reads a multiple-range source into the consolidation source. Pages must come before
        /// rangeSets for the range sets to know the page count, and when no pages are given a
        /// single auto page named Page1 is supplied.
        /// </summary>
        private void ReadConsolidationSource(XmlTextReader rdr)
        {
            ConsolidationPivotCacheDataSource csds = (ConsolidationPivotCacheDataSource)_cache._DataSource;
            csds._autoPage = rdr.GetAttributeBooleanValue("autoPage", true);

            // An empty consolidation element has no range sets and is treated as corrupt data.
            if (rdr.IsEmptyElement)
            {
                throw new CellsException(ExceptionType.InvalidData, "The file is corrupted.");
            }
            rdr.Read();
            int pageCount = 0;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                // pageCount is taken from the PageItems just built. Example: autoPage true gives a
                // single slot, so pageCount is 1.
                if (rdr.LocalName == "pages")
                {
                    ReadPages(rdr);
                    pageCount = csds.PageItems == null ? 0 : csds.PageItems.Length;
                }
                else if (rdr.LocalName == "rangeSets")
                {
                    // Range sets read before any pages element receive a pageCount of 0.
                    ReadRangeSets(rdr, pageCount);
                }
                else
                {
                    rdr.Skip();
                }
            }

            // Without pages, a single auto page named Page1 is set up so later code always finds
            // at least one page.
            if (csds.PageItems == null)
            {
                csds._autoPage = true;
                csds.PageItems = new string[1][];
                csds.PageItems[0] = new string[1] { "Page1" };
            }


        }

        /// <summary>
        /// Allocates the range set array from count, clamped at 0, and fills it in order. rangeSet
        /// elements beyond count, and other children, are skipped.
        /// </summary>
        private void ReadRangeSets(XmlTextReader rdr, int pageCount)
        {
            int index = 0;
            int count = rdr.GetAttributeIntValue("count");
            ConsolidationPivotCacheDataSource cds = (ConsolidationPivotCacheDataSource)_cache._DataSource;

            cds.RangeSets = new ConsolidationRangeSet[Math.Max(0, count)];

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.MoveToContent();
                    // Each range set is created with the page count, so its page index array
                    // matches the pages read earlier.
                    if (rdr.LocalName == "rangeSet" && index < cds.RangeSets.Length)
                    {
                        ConsolidationRangeSet range = new ConsolidationRangeSet(cds, pageCount);
                        cds.RangeSets[index] = range;
                        ReadOneRangeSet(rdr, range);
                        index++;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Builds PageItems from the page children. When autoPage is set the array has exactly one
        /// slot, so only the first page is kept.
        /// </summary>
        [JavaThrows(true)]
        private void ReadPages(XmlTextReader rdr)
        {
            int index = 0;
            int count = rdr.GetAttributeIntValue("count");

            ConsolidationPivotCacheDataSource cds =
                (ConsolidationPivotCacheDataSource)_cache._DataSource;


            // Example: count="3" with autoPage false gives three page slots. With autoPage true
            // only the first of the three pages is stored.
            if (!cds._autoPage)
            {
                cds.PageItems = new string[Math.Max(0, count)][];
            }
            else
            {
                cds.PageItems = new string[1][];
            }


            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "page" && index < cds.PageItems.Length)
                    {
                        cds.PageItems[index] = ReadPage(rdr);
                        index++;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }
        /// <summary>
        /// Returns an array sized by count, clamped at 0, holding the pageItem names in order.
        /// Extra pageItems are skipped, unfilled slots stay null, and an empty page returns an
        /// array of nulls.
        /// </summary>
        [JavaThrows(true)]
        private string[] ReadPage(XmlTextReader rdr)
        {
            int index = 0;
            int count = rdr.GetAttributeIntValue("count");
            string[] page = new string[Math.Max(0, count)];

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return page;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "pageItem" && index < page.Length)
                {
                    page[index] = rdr.GetAttribute("name");
                    index++;
                }
                rdr.Skip();
            }
            return page;
        }

        /// <summary>
        /// Reads one range set's page indexes and reference attributes, skips the element, then
        /// resolves and stores its source range through the formula parser.
        /// </summary>
        private void ReadOneRangeSet(XmlTextReader rdr, ConsolidationRangeSet rangeSet)
        {

            string name = null, sheet = null, refto = null;
            if (rdr.HasAttributes)
            {

                // The index array is sized from the highest of i4, i3 and i2 that is present,
                // before the loop writes into it. Example: i1 and i3 give length 3, with index 1
                // left at 0.
                if (rdr.GetAttribute("i4") != null)
                {
                    rangeSet._sxTBPG = new int[4];

                }
                else if (rdr.GetAttribute("i3") != null)
                {
                    rangeSet._sxTBPG = new int[3];
                }
                else if (rdr.GetAttribute("i2") != null)
                {
                    rangeSet._sxTBPG = new int[2];
                }
                else
                {
                    rangeSet._sxTBPG = new int[1];
                }

                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "i1":
                            rangeSet._sxTBPG[0] = rdr.GetIntValue(0);
                            break;
                        case "i2":
                            rangeSet._sxTBPG[1] = rdr.GetIntValue(0);
                            break;
                        case "i3":
                            rangeSet._sxTBPG[2] = rdr.GetIntValue(0);
                            break;
                        case "i4":
                            rangeSet._sxTBPG[3] = rdr.GetIntValue(0);
                            break;
                        // ref and name both feed name, so when both are present the later
                        // attribute wins.
                        case "ref":
                        case "name":
                            name = rdr.GetStringValue();
                            break;
                        case "sheet":
                            sheet = rdr.GetStringValue();
                            break;
                        case "id":
                            refto = rdr.GetStringValue();
                            break;
                    }

                }

                rdr.MoveToElement();

            }
            // The element is skipped before resolving, so the reader has moved on to the next
            // sibling either way.
            rdr.Skip();

            // The parser is created on demand and reset for source references, because
            // ReadCacheSource only resets an existing parser.
            if (_impData.formulaParser == null)
            {
                _impData.InitFormulaParser();
                _impData.formulaParser.ResetForPivotSource();
            }
            // ToRefto turns the id, sheet and name attributes into a pair of strings, and both are
            // passed to SetSource with the parser.
            string[] names = SheetPivotCacheDataSource.ToRefto(_book, relMap, refto, sheet, name);
            rangeSet._source.SetSource(names[0], names[1], _impData.formulaParser);
        }


        /// <summary>
        /// Resolves the worksheet source from its attributes and sets it on the cache's sheet data
        /// source. It does nothing when the resolved first part is null or empty.
        /// </summary>
        private void ReadWorksheetSource(XmlTextReader rdr)
        {
            string name = null, sheet = null, refto = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    // ref and name both feed name, so whichever appears later wins. For name the
                    // value is taken raw.
                    if (rdr.LocalName == "ref")
                    {
                        name = rdr.GetStringValue();
                    }
                    else if (rdr.LocalName == "name")
                    {
                        // A leading '=' is removed from a defined name. Example: =SalesRange
                        // becomes SalesRange.
                        name = rdr.Value0;
                        if (name.StartsWith("="))
                        {
                            name = name.Substring(1);
                        }
                    }
                    else if (rdr.LocalName == "sheet")
                    {
                        sheet = rdr.GetStringValue();
                    }
                    else if (rdr.LocalName == "id")
                    {
                        refto = rdr.GetStringValue();
                    }
                }

                rdr.MoveToElement();
            }
            rdr.Skip();
            string[] names = SheetPivotCacheDataSource.ToRefto(_book, relMap, refto, sheet, name);
            // SetSource is called only when the resolved first part is non-empty, and it casts the
            // source to SheetPivotCacheDataSource.
            if (!String.IsNullOrEmpty(names[0]))
            {
                if (_impData.formulaParser == null)
                {
                    _impData.InitFormulaParser();
                    _impData.formulaParser.ResetForPivotSource();
                }
                ((SheetPivotCacheDataSource)_cache._DataSource).SetSource(names[0], names[1], _impData.formulaParser);
            }

        }

        /// <summary>
        /// Skips any declaration and whitespace with MoveToContent, then throws InvalidData unless
        /// the current node is a pivotCacheDefinition element.
        /// </summary>
        private void DoPrepare(XmlTextReader tr)
        {
            tr.MoveToContent();
            if (tr.NodeType != XmlNodeType.Element || tr.LocalName != "pivotCacheDefinition")
            {
                throw new CellsException(ExceptionType.InvalidData, "pivotCacheDefinition root element eror");
            }
        }
    }
}
