/*
 * Loads one pivot cache definition from an XML token stream into the PivotCache that the builder
 * supplies. It fills in cache fields, shared items, grouping, the data source, OLAP metadata, page
 * filters and extension data. ReadCacheBody checks the root, reads its attributes, then hands each
 * top-level child to a matching reader. ReadChildElements is a shared dispatcher that routes
 * nested children to per-element readers by element name only. Those readers pass context through
 * the "current" fields (currentFieldInfo, currentIndexList, currentGroupItem, currentGroupLevel,
 * currentDataItem, currentCacheField, fieldUsageIndex), so a child's reader writes into whatever
 * parent its enclosing reader last set. Once the cache field list has been read, field formulas
 * are parsed through the load context's drawingWriter.
 */
#pragma warning disable 465
using Aspose.Cells;
#pragma warning restore 465
#pragma warning disable 589
using Aspose.Cells.Pivot;
#pragma warning restore 589
/// <summary>
/// One instance reads one cache: construct it, call ReadCacheBody, then read RelationshipId and
/// RecordCount, which ReadCacheDefinitionAttributes fills from the root element's attributes.
/// </summary>
internal sealed class PivotCacheReader {
    [FieldFlag]
    private WorkbookLoadContext loadContext;
    [FieldFlag]
    private PivotCacheBuilder cacheBuilder;
    [FieldFlag]
    private Aspose.Cells.Pivot.PivotCache pivotCache;
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    /// <summary>
    /// Relationship entries of the cache part. They are passed to LoadFromTable for sheet
    /// references and filtered into SourceFields for OLAP sources; the null check in
    /// ReadCacheSource allows this to be null there.
    /// </summary>
    private System.Collections.Hashtable relations;
    /// <summary>
    /// Next write position in currentFieldInfo.FieldUsages. ReadFieldInfoExtension resets it to 0
    /// before children are read, and ReadMappingIndex advances it once per entry.
    /// </summary>
    private int fieldUsageIndex;
    /// <summary>
    /// Set by ReadDataItem and never cleared, so ReadDataItemExtension and the cell readers write
    /// into the most recently read data item.
    /// </summary>
    private CacheFieldDataItem currentDataItem;
    /// <summary>
    /// Only non-null while ReadCacheFieldDefinition reads its index-list child; ReadIndexEntry
    /// appends to it.
    /// </summary>
    private IndexList currentIndexList;
    /// <summary>
    /// Set by ReadFieldGroupItem and cleared when that item ends; ReadGroupLevel adds levels to it.
    /// </summary>
    private FieldGroupItem currentGroupItem;
    /// <summary>
    /// Set by ReadGroupLevel and cleared when that level ends; ReadGroupItem adds items to it.
    /// </summary>
    private GroupLevelInfo currentGroupLevel;
    /// <summary>
    /// Set by ReadCacheFieldDefinition. It is the target of ReadFieldGroupItem, ReadMappingIndex
    /// and ReadFieldInfoExtension while that definition's children are read.
    /// </summary>
    private CacheFieldInfo currentFieldInfo;
    /// <summary>
    /// Set just before a cache field's extension list is read and never cleared, so ReadPairedItem
    /// and the range-grouped flag apply to the last field that had such a list.
    /// </summary>
    private CacheField currentCacheField;
    /// <summary>
    /// Filled from a root attribute; stays null when the root has no such attribute or is empty.
    /// </summary>
    internal string RelationshipId;
    /// <summary>
    /// Filled from a root attribute, with 1 passed to ReadValueInt as its default.
    /// </summary>
    internal int RecordCount;
    /// <summary>
    /// The workbook is reached through pivotCache.Owner.Worksheets, so the builder's SourceCache
    /// must already have an owner.
    /// </summary>
    internal PivotCacheReader(PivotCacheBuilder builder, System.Collections.Hashtable relationTable, WorkbookLoadContext context) {
        loadContext=context;
        cacheBuilder=builder;
        pivotCache=cacheBuilder.SourceCache;
        relations=relationTable;
        workbook=pivotCache.Owner.Worksheets.GetWorkbook();
    }
    /// <summary>
    /// Entry point; the reader must be positioned at or before the root element.
    /// </summary>
    internal void ReadCacheBody(XmlTokenReader reader) {
        VerifyRootElement(reader);
        // An empty root returns before its attributes are read, so RelationshipId and RecordCount
        // keep their defaults.
        if(reader.IsEmptyElement())return;
        // The attributes are read before any child, which matters: ReadCacheSource tests
        // IsOlapSource, and that flag is set from a root attribute in
        // ReadCacheDefinitionAttributes.
        if (reader.GetQualifiedName()==StringTable.Get(-301108439)&&reader.GetNodeType()==NodeKind2.Element){ReadCacheDefinitionAttributes(reader);}
        // Steps inside the root; each loop pass then moves to the next child start element and
        // ends when none remain.
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            string name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301118997)){
                ReadCacheSource(reader);
            }else if(name==StringTable.Get(-301118785)){
                // An existing formula parser is told to begin formulas before the fields are read;
                // if none exists, ParseFieldFormulas creates one only when some field actually has
                // a formula.
                if(loadContext.drawingWriter!=null){
                    loadContext.drawingWriter.BeginFormulas();}
                // The field list is created only when missing, so fields already in the cache are
                // kept and new ones appended. The other collections below are replaced on every
                // matching element.
                if(pivotCache.CacheFields==null){
                    pivotCache.CacheFields=new System.Collections.Generic.List<CacheField>();}
                ReadChildElements(reader);
                // Formulas are parsed only after the whole list has been read, so every CacheField
                // exists in the list before any formula is handed to the parser.
                ParseFieldFormulas(pivotCache.CacheFields);
            }else if(name==StringTable.Get(-301108031)){
                pivotCache.ParameterInfos=new System.Collections.Generic.List<CacheParameterInfo>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301107906)){
                // No collection is created for this element; its children go through the
                // dispatcher, so readers reached from here must create their target themselves, as
                // ReadSourceRange and ReadPage do.
                ReadChildElements(reader);
            }else if(name==StringTable.Get(-301108458)){
                pivotCache.FieldInfos=new System.Collections.Generic.List<CacheFieldInfo>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301107616)){
                pivotCache.FieldRanges=new System.Collections.Generic.List<CacheFieldRange>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301108012)){
                pivotCache.GroupItems=new System.Collections.Generic.List<CacheGroupItem>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301107995)){
                pivotCache.Dimensions=new System.Collections.Generic.List<CacheDimension>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301125070)){
                ReadCacheFieldList(reader);
            }else if(name==StringTable.Get(-301107628)){
                pivotCache.DataItems=new System.Collections.Generic.List<CacheFieldDataItem>(); ReadChildElements(reader);
            }else if(name==StringTable.Get(-301117544)){
                // This element is not parsed. Its whole markup is kept as a string on the cache.
                pivotCache.RawXml=reader.ToXmlString();
            }else{
                // Unrecognised top-level elements are skipped as a whole, children included.
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Shared dispatcher for many parents. The reader chosen depends only on the child's name, not
    /// on the parent, so each reader's preconditions must already hold: the target collection or
    /// current object set by the enclosing reader. An empty element is skipped so the stream still
    /// moves past it.
    /// </summary>
    internal void ReadChildElements(XmlTokenReader reader) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            string name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301118736)){ReadPivotCacheField(reader);}
            else if(name==StringTable.Get(-301107457)){ReadIndexEntry(reader);}
            else if(name==StringTable.Get(-301107492)){ReadFieldGroupItem(reader);}
            else if(name==StringTable.Get(-301108353)){ReadCacheFieldDefinition(reader);}
            else if(name==StringTable.Get(-301107936)){ReadPage(reader);}
            else if(name==StringTable.Get(-301242048)){ReadCacheGroupItem(reader);}
            else if(name==StringTable.Get(-301108162)){ReadCacheField(reader);}
            else if(name==StringTable.Get(-301109217)){ReadSourceRange(reader);}
            else if(name==StringTable.Get(-301327403)){ReadCacheRange(reader);}
            else if(name==StringTable.Get(-301284201)){ReadGroupLevel(reader);}
            else if(name==StringTable.Get(-301107598)){ReadGroupItem(reader);}
            else if(name==StringTable.Get(-301107268)){ReadDataItem(reader);}
            else if(name==StringTable.Get(-301153184)){ReadMappingIndex(reader);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Stores one usage value at fieldUsageIndex in the array that ReadFieldInfoExtension sized.
    /// The index is advanced even when it is out of range, so surplus entries are dropped. For
    /// example, with a count of 2 and three entries, slots 0 and 1 are filled, the third value is
    /// discarded, and fieldUsageIndex ends at 3.
    /// </summary>
    private void ReadMappingIndex(XmlTokenReader reader) {
        int value=reader.GetAttributeInt(StringTable.Get(-301107308),null,0);
        int[] usages=currentFieldInfo.FieldUsages;
        if(fieldUsageIndex>=0&&fieldUsageIndex<usages.Length){
            usages[fieldUsageIndex]=value;}
        fieldUsageIndex++;
        reader.SkipElementContent();
    }
    /// <summary>
    /// Appends a new data item to DataItems (created by ReadCacheBody) before reading attributes,
    /// and leaves it as currentDataItem for the extension readers reached through
    /// ReadCacheFieldList.
    /// </summary>
    private void ReadDataItem(XmlTokenReader reader) {
        currentDataItem=new CacheFieldDataItem();
        pivotCache.DataItems.Add(currentDataItem);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301357850)){currentDataItem.Name=reader.ReadValueString();}
                else if(name==StringTable.Get(-301110645)){currentDataItem.Mdx=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107291)){currentDataItem.MemberName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107308)){currentDataItem.Hierarchy=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107324)){currentDataItem.Parent=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107209)){currentDataItem.SolveOrder=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301108413)){currentDataItem.IsSet=reader.ReadValueBool(false);}
            }
            // Moves the reader back from the last attribute to the element, so the IsEmptyElement
            // and Read calls that follow act on the element itself; every attribute loop in this
            // class ends this way.
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if(reader.GetQualifiedName()==StringTable.Get(-301125070)){ReadCacheFieldList(reader);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Appends one index value (default 0) to the list that ReadCacheFieldDefinition opened for its
    /// index child; outside that child currentIndexList is null.
    /// </summary>
    private void ReadIndexEntry(XmlTokenReader reader) {
        int value=reader.GetAttributeInt(StringTable.Get(-301208323),null,0);

        currentIndexList.Add(value);
        reader.SkipElementContent();
    }
    /// <summary>
    /// Adds a group item to currentFieldInfo.Groups, creating the list on first use, and exposes
    /// the item as currentGroupItem while its levels are read.
    /// </summary>
    private void ReadFieldGroupItem(XmlTokenReader reader) {
        currentGroupItem=new FieldGroupItem();
        if(currentFieldInfo.Groups==null){
            currentFieldInfo.Groups=new System.Collections.Generic.List<FieldGroupItem>();}
        currentFieldInfo.Groups.Add(currentGroupItem);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301108382)){currentGroupItem.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301241433)){currentGroupItem.Caption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107517)){currentGroupItem.IsHidden=reader.ReadValueBool(false);}
                else if(name==StringTable.Get(-301107656)){currentGroupItem.IsCustomList=reader.ReadValueBool(false);}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            // Cleared on both exits, so a level element met outside a group item has no parent to
            // attach to.
            currentGroupItem=null;
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if(reader.GetQualifiedName()==StringTable.Get(-301107667)){
                // Levels is created fresh here, and ReadGroupLevel, reached through the
                // dispatcher, appends to it.
                currentGroupItem.Levels=new System.Collections.Generic.List<GroupLevelInfo>(); ReadChildElements(reader);}
            else{reader.SkipElementContent();}
        }
        currentGroupItem=null;
    }
    /// <summary>
    /// Adds a level to the current group item and exposes it as currentGroupLevel while its child
    /// items are read; Id defaults to 0.
    /// </summary>
    private void ReadGroupLevel(XmlTokenReader reader) {
        currentGroupLevel=new GroupLevelInfo();
        currentGroupItem.Levels.Add(currentGroupLevel);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301357850)){currentGroupLevel.Name=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108382)){currentGroupLevel.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301241433)){currentGroupLevel.Caption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107688)){currentGroupLevel.UniqueParent=reader.ReadValueString();}
                else if(name==StringTable.Get(-301379500)){currentGroupLevel.Id=reader.ReadValueInt(0);}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            currentGroupLevel=null;
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            // Only one named child is processed. Its children go through the dispatcher, where
            // ReadGroupItem adds them to this level.
            if(reader.GetQualifiedName()==StringTable.Get(-301107699)){ReadChildElements(reader);}
            else{reader.SkipElementContent();}
        }
        currentGroupLevel=null;
    }
    /// <summary>
    /// Leaf reader. Items is not created here, so this relies on the GroupLevelInfo providing it;
    /// IsGroup defaults to false.
    /// </summary>
    private void ReadGroupItem(XmlTokenReader reader) {
        GroupItemInfo item=new GroupItemInfo();
        currentGroupLevel.Items.Add(item);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301108382)){item.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301284201)){item.IsGroup=reader.ReadValueBool(false);}
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Appends an entry to GroupItems (created by ReadCacheBody) holding two integer indexes, each
    /// 0 when its attribute is missing or unreadable.
    /// </summary>
    private void ReadCacheGroupItem(XmlTokenReader reader) {
        CacheGroupItem item=new CacheGroupItem();
        pivotCache.GroupItems.Add(item);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                if (reader.GetQualifiedName()==StringTable.Get(-301327403)){
                    item.DimensionIndex=reader.ReadValueInt(0);}else if (reader.GetQualifiedName()==StringTable.Get(-301109217)){
                    item.MeasureGroupIndex=reader.ReadValueInt(0);}}
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Appends a CacheParameterInfo to ParameterInfos (created by ReadCacheBody). Every recognised
    /// attribute is kept as a raw string, with no numeric or boolean conversion.
    /// </summary>
    internal void ReadCacheField(XmlTokenReader reader) {
        CacheParameterInfo info=new CacheParameterInfo();
        pivotCache.ParameterInfos.Add(info);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301108382)){info.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301241433)){info.Caption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109205)){info.DisplayFolder=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109217)){info.MeasureGroup=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107324)){info.Parent=reader.ReadValueString();}
                else if(name==StringTable.Get(-301358120)){info.Value=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108172)){info.Goal=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108191)){info.Status=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108196)){info.Trend=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108216)){info.Weight=reader.ReadValueString();}
                else if(name==StringTable.Get(-301406203)){info.Time=reader.ReadValueString();}
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Appends a CacheDimension to Dimensions, which must already exist from the matching case in
    /// ReadCacheBody.
    /// </summary>
    internal void ReadCacheRange(XmlTokenReader reader) {
        CacheDimension dimension=new CacheDimension();
        pivotCache.Dimensions.Add(dimension);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301108399)){dimension.IsMeasure=reader.ReadValueBool(false);}
                else if(name==StringTable.Get(-301357850)){dimension.Name=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108382)){dimension.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301241433)){dimension.Caption=reader.ReadValueString();}
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Unlike the neighbouring readers, this creates FieldRanges on demand, so it also works when
    /// reached from a parent that did not create the list.
    /// </summary>
    internal void ReadSourceRange(XmlTokenReader reader) {
        CacheFieldRange range=new CacheFieldRange();
        if(pivotCache.FieldRanges==null){
            pivotCache.FieldRanges=new System.Collections.Generic.List<CacheFieldRange>();}
        pivotCache.FieldRanges.Add(range);if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                if (reader.GetQualifiedName()==StringTable.Get(-301241433)){
                    range.Caption=reader.ReadValueString();}else if (reader.GetQualifiedName()==StringTable.Get(-301357850)){
                    range.Name=reader.ReadValueString();}}
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }
    /// <summary>
    /// Appends a field info and makes it currentFieldInfo while attributes and children are read;
    /// its group, usage and mapping readers all write through that field.
    /// </summary>
    internal void ReadCacheFieldDefinition(XmlTokenReader reader) {
        currentFieldInfo=new CacheFieldInfo();
        pivotCache.FieldInfos.Add(currentFieldInfo);string name;if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301108382)){currentFieldInfo.UniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109026)){currentFieldInfo.AllCaption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109164)){currentFieldInfo.SetUnbalanced(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301241433)){currentFieldInfo.Caption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108399)){currentFieldInfo.SetMeasure(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301109079)){currentFieldInfo.IconSet=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301109063)){currentFieldInfo.ParentSet=reader.ReadValueInt(-1);}
                else if(name==StringTable.Get(-301382476)){currentFieldInfo.SetAttribute(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301109093)){currentFieldInfo.SetKeyAttribute(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301109217)){currentFieldInfo.MeasureGroup=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109014)){currentFieldInfo.AllUniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109205)){currentFieldInfo.DisplayFolder=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109043)){currentFieldInfo.DimensionUniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301109138)){currentFieldInfo.SetMemberValueDatatype(reader.ReadValueInt(-1));}
                else if(name==StringTable.Get(-301109236)){currentFieldInfo.SetMeasures(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301109123)){currentFieldInfo.SetOneField(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301108413)){currentFieldInfo.SetIsSet(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301406203)){currentFieldInfo.SetTime(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301109112)){currentFieldInfo.DefaultMemberUniqueName=reader.ReadValueString();}
                else if(name==StringTable.Get(-301208464)){currentFieldInfo.SetHidden(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301108805)){currentFieldInfo.SetUnbalancedGroup(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301096491)){currentFieldInfo.Count=reader.ReadValueInt(0);}
            }
            reader.ResetToRoot();
        }
        // The early return leaves currentFieldInfo pointing at this info; only the non-empty path
        // clears it at the end.
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            name=reader.GetQualifiedName();
            if (name==StringTable.Get(-301107575)){
                reader.GetAttributeInt(StringTable.Get(-301096491),null,0);
                // A fresh index list collects the values ReadIndexEntry appends, is copied into
                // FieldIndexes, and is then nulled so stray index entries have no target.
                currentIndexList=new IndexList();
                ReadChildElements(reader);
                currentFieldInfo.FieldIndexes=currentIndexList.ToArray(true);
                currentIndexList=null;}
            else if (name==StringTable.Get(-301107474)){
                // Children go through the dispatcher; ReadFieldGroupItem relies on
                // currentFieldInfo being this definition.
                ReadChildElements(reader);}
            else if (name==StringTable.Get(-301125070)){
                ReadCacheFieldList(reader);}
            else {reader.SkipElementContent();}
        }
        currentFieldInfo=null;
    }
    /// <summary>
    /// Common reader for extension lists reached from the root, data items, field definitions,
    /// cache fields and OLAP sources. Only one child name is processed; everything else is skipped.
    /// </summary>
    internal void ReadCacheFieldList(XmlTokenReader reader) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if(reader.GetQualifiedName()==StringTable.Get(-301125075)){ReadWorksheetSource(reader);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Reads one extension entry. Its URI attribute decides whether the id-tracker element is read;
    /// the other children are dispatched by name and rely on whichever current object the caller
    /// set.
    /// </summary>
    internal void ReadWorksheetSource(XmlTokenReader reader) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        string uri=reader.GetAttributeValue(StringTable.Get(-301081109),null);
        // The URI is read before Read moves into the children, while the reader is still on this
        // element.
        string attributeName,value;reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301108439)){
                if (uri==StringTable.Get(-301108101)){
                    // A tracker is created and attached only for the one matching URI; under any
                    // other URI the element is skipped unread.
                    PivotCacheIdTracker tracker=pivotCache.IdTracker=new PivotCacheIdTracker();
                    if(reader.HasAttributes()) {
                        while(reader.MoveToNextAttribute()) {
                            attributeName=reader.GetQualifiedName();
                            if(attributeName==StringTable.Get(-301107802)){
                                // Keeps the owner's MaxCacheId at least as large as every id read.
                                // For example, with an owner maximum of 3, reading 5 raises it to
                                // 5, while reading 2 leaves it at 3.
                                tracker.CacheId=reader.ReadValueInt(0);if(tracker.CacheId>pivotCache.Owner.MaxCacheId){
                                    pivotCache.Owner.MaxCacheId=tracker.CacheId;}}
                            else if(attributeName==StringTable.Get(-301107785)){tracker.IsHidden=reader.ReadValueBool(false);}
                            else if(attributeName==StringTable.Get(-301107829)){tracker.IsSelected=reader.ReadValueBool(false);}
                            else if(attributeName==StringTable.Get(-301107753)){tracker.IsCollapsed=reader.ReadValueBool(false);}
                            else if(attributeName==StringTable.Get(-301107724)){tracker.IsExpanded=reader.ReadValueBool(false);}
                        }
                        reader.ResetToRoot();
                    }
                }
                reader.SkipElementContent();
            }else if (reader.GetQualifiedName()==StringTable.Get(-301118736)){
                // Only a true flag is applied, and only when a cache field has opened an extension
                // list; a false value never clears an earlier true.
                if(reader.GetAttributeBool(StringTable.Get(-301108761),null,false)&&currentCacheField!=null){
                    currentCacheField.RangeGrouped=true;}
                reader.SkipElementContent();
            }else if (reader.GetQualifiedName()==StringTable.Get(-301153199)){
                // Nested extension content is handled by the same method, so the nested element's
                // own URI attribute is read again.
                ReadWorksheetSource(reader);
            }else if (reader.GetQualifiedName()==StringTable.Get(-301152839)){
                ReadPairedItem(reader);
            }else if (reader.GetQualifiedName()==StringTable.Get(-301108353)){
                ReadFieldInfoExtension(reader);
            }else if (reader.GetQualifiedName()==StringTable.Get(-301152862)){
                value=reader.GetAttributeValue(StringTable.Get(-301357850),null);
                // The value is stored only for external sources, whose Source is cast to
                // PivotSourceInfo; for other source types it is ignored.
                if(value!=null&&pivotCache.Source.GetSourceType()==Aspose.Cells.Pivot.PivotTableSourceType.External){
                    ((PivotSourceInfo)pivotCache.Source).SourceReference=value;}
                reader.SkipElementContent();
            }else if (reader.GetQualifiedName()==StringTable.Get(-301107268)){
                ReadDataItemExtension(reader);
            }else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Adds an id/name pair to the current cache field, creating the list on first use. The id
    /// defaults to 0 and the name may be null; with no current field the element is skipped.
    /// </summary>
    private void ReadPairedItem(XmlTokenReader reader) {
        if(currentCacheField==null){
            reader.SkipElementContent();
            return;
        }
        if(currentCacheField.PairedItems==null){
            currentCacheField.PairedItems=new System.Collections.Generic.List<IdNamePair>();}
        int id=reader.GetAttributeInt(StringTable.Get(-301273720),null,0);
        string name=reader.GetAttributeValue(StringTable.Get(-301357850),null);

        IdNamePair pair=new IdNamePair(id,name);
        currentCacheField.PairedItems.Add(pair);
        reader.SkipElementContent();
    }
    /// <summary>
    /// Adds extension attributes to currentDataItem, then reads any cell table under it. The
    /// flatten and hierarchize flags pass true to ReadValueBool, unlike most flags here.
    /// </summary>
    private void ReadDataItemExtension(XmlTokenReader reader) {
        if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301109205)){currentDataItem.DisplayFolder=reader.ReadValueString();}
                else if(name==StringTable.Get(-301108782)){currentDataItem.SetFlattenHierarchies(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301107426)){currentDataItem.SetDynamicSet(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301108945)){currentDataItem.SetHierarchizeDistinct(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301107443)){currentDataItem.MeasureGroup=reader.ReadValueString();}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301152885)){
                ReadCellTable(reader);}else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Negative counts are clamped to 0, so the arrays sized from them are at worst empty. The
    /// column count also sizes the item records array in ReadItemRecords.
    /// </summary>
    private void ReadCellTable(XmlTokenReader reader) {
        int rowCount=System.Math.Max(0,reader.GetAttributeInt(StringTable.Get(-301107348),null,0));
        int columnCount=System.Math.Max(0,reader.GetAttributeInt(StringTable.Get(-301107363),null,0));
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            string name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301280915)){ReadItemRecords(reader,columnCount);}
            else if(name==StringTable.Get(-301318546)){ReadCellRows(reader,rowCount,columnCount);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// CellRecords is allocated only when the element has content, so an empty element leaves any
    /// earlier value in place.
    /// </summary>
    private void ReadCellRows(XmlTokenReader reader,int rowCount,int columnCount) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int row=0;currentDataItem.CellRecords=new PivotCellRecord[rowCount][];
        while(DocumentHelpers.AdvanceToStart(reader)) {
            // Rows beyond rowCount are still read into their own array, but that array is not
            // stored; row keeps counting past the end.
            if (reader.GetQualifiedName()==StringTable.Get(-301261382)){
                PivotCellRecord[] cells=new PivotCellRecord[columnCount];

                if(row<currentDataItem.CellRecords.Length){
                    currentDataItem.CellRecords[row]=cells;}
                row++;ReadCellRow(reader,cells);}else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Fills one row's slots in document order; cells beyond the row width are created but not
    /// stored.
    /// </summary>
    private void ReadCellRow(XmlTokenReader reader,PivotCellRecord[] cells) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int index=0;
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301152892)){
                PivotCellRecord cell=new PivotCellRecord();

                if(index<cells.Length){
                    cells[index]=cell;}
                index++;cell.UniqueFlag=reader.GetAttributeValue(StringTable.Get(-301285214),null);
                cell.DateText=reader.GetAttributeValue(StringTable.Get(-301457252),null);}
            // Runs for matched and unmatched children alike, so each child is stepped over after
            // its attributes are taken.
            reader.SkipElementContent();
        }
    }
    /// <summary>
    /// Allocates ItemRecords with the cell table's column count and fills it in order; records past
    /// that length are dropped, and unfilled slots stay null.
    /// </summary>
    private void ReadItemRecords(XmlTokenReader reader,int count) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int index=0;currentDataItem.ItemRecords=new PivotItemRecord2[count];
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301241481)){
                PivotItemRecord2 record=new PivotItemRecord2();
                record.UniqueName=reader.GetAttributeValue(StringTable.Get(-301108382),null);

                record.Value=reader.GetAttributeValue(StringTable.Get(-301108064),null);

                if(index<currentDataItem.ItemRecords.Length){
                    currentDataItem.ItemRecords[index]=record;}
                index++;}
            reader.SkipElementContent();
        }
    }
    /// <summary>
    /// Adds extension attributes to currentFieldInfo, then sizes FieldUsages from the usage
    /// element's count before its mapping entries are dispatched.
    /// </summary>
    private void ReadFieldInfoExtension(XmlTokenReader reader) {
        if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301107552)){currentFieldInfo.HierarchyIndex=reader.ReadValueInt(-1);}
                else if(name==StringTable.Get(-301108782)){currentFieldInfo.SetFlattenHierarchies(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301108935)){currentFieldInfo.SetMeasureFilter(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301108945)){currentFieldInfo.SetHidden(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301108761)){currentFieldInfo.SetIgnored(reader.ReadValueBool(false));}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301152778)){
                int count=reader.GetAttributeInt(StringTable.Get(-301096491),null,0);
                // A negative count gives an empty array. Resetting fieldUsageIndex here makes
                // ReadMappingIndex fill from slot 0 for each usage element.
                currentFieldInfo.FieldUsages=new int[System.Math.Max(0,count)];
                fieldUsageIndex=0;ReadChildElements(reader);}else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Creates a page bound to the cache and appends it, creating the page collection on first use.
    /// It then reads the page's formula attribute and pivot area.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPage(XmlTokenReader reader) {
        PageRef page=new PageRef(pivotCache);
        if(pivotCache.Pages==null){
            pivotCache.Pages=new PageCollection();}
        pivotCache.Pages.AddPage(page);
        if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                if (reader.GetQualifiedName()==StringTable.Get(-301334521)){
                    // The prefix string is added only when missing, so the stored formula starts
                    // with it exactly once, whether or not the file already included it.
                    string value=reader.GetValue();if(!value.StartsWith(StringTable.Get(-301352423))){
                        value=StringTable.Get(-301352423)+value;}
                    page.Formula=value;}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if(reader.GetQualifiedName()==StringTable.Get(-301107957)){ReadPivotArea(reader,page);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Each area element replaces page.Area, so with several areas only the last is kept.
    /// FieldPosition is cast to byte, so values above 255 wrap.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPivotArea(XmlTokenReader reader,PageRef page) {
        Aspose.Cells.Pivot.PivotArea area=new Aspose.Cells.Pivot.PivotArea(null);
        page.Area=area;
        if (reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301107845)){area.SetDataOnly(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301107862)){area.IsOutline=reader.ReadValueBool(false);}
                else if(name==StringTable.Get(-301107868)){area.FieldPosition=(byte)reader.ReadValueInt(0);}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if(reader.GetQualifiedName()==StringTable.Get(-301107896)){ReadPivotAreaReferences(reader,area,page);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Container only: each matching child becomes one filter on the given area.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPivotAreaReferences(XmlTokenReader reader,Aspose.Cells.Pivot.PivotArea area,PageRef page) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if(reader.GetQualifiedName()==StringTable.Get(-301425515)){ReadPivotAreaReference(reader,area,page);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Each reference adds one filter. A field attribute sets the field index, cast to ushort, with
    /// a field count of 1, and each child item appends an index to ItemIndexes, which is created on
    /// first use.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPivotAreaReference(XmlTokenReader reader,Aspose.Cells.Pivot.PivotArea area,PageRef page) {
        Aspose.Cells.Pivot.PivotAreaFilter filter=new Aspose.Cells.Pivot.PivotAreaFilter();
        area.Filters.Add(filter);
        if (reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                if (reader.GetQualifiedName()==StringTable.Get(-301328534)) {filter.SetFieldIndex((ushort)reader.ReadValueInt(0));filter.SetFieldCount((ushort)1);}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if(reader.GetQualifiedName()==StringTable.Get(-301208323)){
                int index=reader.GetAttributeInt(StringTable.Get(-301452720),null,0);

                if(filter.ItemIndexes==null){filter.ItemIndexes=new IndexList();}
                filter.ItemIndexes.Add(index);reader.SkipElementContent();}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Parses each field's formula into FormulaTokens, using the shared drawingWriter. The writer
    /// is created and started on the first field that needs it, and SetCurrentField tells it which
    /// field owns the formula.
    /// </summary>
    internal void ParseFieldFormulas(System.Collections.Generic.List<CacheField> fields) {
        int count=fields.Count;
        CacheField field;for(int i=0;i<count;i++){
            field=fields[i];
            if (field.HasFormulaContent()){
                try {
                    _=workbook.Worksheets;
                    if (loadContext.drawingWriter==null){
                        loadContext.InitializeDrawingWriter();loadContext.drawingWriter.BeginFormulas();}
                    loadContext.drawingWriter.SetCurrentField(field);
                    field.FormulaTokens=loadContext.drawingWriter.ParseFormula(field.Formula,true);
                }catch(System.Exception){}}
        }
    }
    [BoolFlag(true)]
    private void ReadPivotCacheField(XmlTokenReader reader) {
        // The field is appended before its attributes are read. Option 64 starts as true and
        // ReadSharedItems may later overwrite it from an attribute.
        CacheField field=new CacheField(pivotCache,null,true);
        field.SetOptionSixtyFour(true);
        pivotCache.CacheFields.Add(field);string name;if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301357850)){
                    // This test uses flags already set by earlier attributes, so whether
                    // SharedItems is replaced here depends on attribute order; an attribute
                    // handled after the name cannot affect it.
                    field.Name=reader.ReadValueString();if(field.IsCompactStorage()&&field.IsFlag4Unset()){
                        field.SharedItems=new ValueCollection2();}}
                else if(name==StringTable.Get(-301241433)){
                    field.Caption=reader.ReadValueString();}
                else if(name==StringTable.Get(-301118745)){
                    field.Label=reader.ReadValueString();}
                else if(name==StringTable.Get(-301107308)){
                    field.ItemCount=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301118779)){
                    field.Level=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301118938)){
                    field.SetFlag8(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301119781)){
                    field.SetFlag1(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301118764)){
                    int id=reader.ReadValueInt(0);
                    // The raw id is mapped through the load context when it has an entry, and used
                    // unchanged otherwise.
                    DxfRef mapped=loadContext.FindShape(id);
                    if(mapped!=null){
                        field.PivotFieldIndex=mapped.FieldIndex;}
                    else{field.PivotFieldIndex=id;}}
                else if(name==StringTable.Get(-301118964)){
                    // The stored flag is the negation of the attribute, which defaults to true, so
                    // a missing value leaves the flag false.
                    field.SetFlag4(!reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301334521)){
                    // The formula text gets the same prefix as page formulas; FieldRefs is
                    // prepared so later code has a list to fill.
                    field.Formula=StringTable.Get(-301352423)+reader.GetValue();if(field.FieldRefs==null){
                        field.FieldRefs=new System.Collections.Generic.List<CacheFieldItems>();}}
                else if(name==StringTable.Get(-301123914)){
                    field.ExtraFlags=(short)reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301152794)){
                    field.IsEnabled=reader.ReadValueBool(true);}
                else if(name==StringTable.Get(-301118927)){
                    int count=reader.ReadValueInt(0);
                    // Sizes SharedIndexes from the count attribute, with negative counts giving an
                    // empty array; the index children below fill it in order.
                    field.SharedIndexes=new int[System.Math.Max(0,count)];}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            // An element without children is marked as not using compact storage.
            field.SetCompactStorage(false);
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int index=0;while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301118522)){ReadSharedItems(reader,field);}
            else if(name==StringTable.Get(-301119440)){ReadFieldGrouping(reader,field);}
            else if(name==StringTable.Get(-301118864)){
                int value=reader.GetAttributeInt(StringTable.Get(-301452720),null,0);

                reader.SkipElementContent();
                // Values past the array, or any values when no count attribute created it, are
                // read but discarded; index still advances.
                if(field.SharedIndexes!=null&&index<field.SharedIndexes.Length){
                    field.SharedIndexes[index]=value;}
                index++;}
            else if(name==StringTable.Get(-301125070)){currentCacheField=field;ReadCacheFieldList(reader);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Attaches a new grouping state to the field, reads its two indexes (default 1 when present
    /// but unreadable), then reads range settings, discrete mappings and group items.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFieldGrouping(XmlTokenReader reader,CacheField field) {
        PivotGroupingState grouping=new PivotGroupingState(field);
        field.Grouping=grouping;
        if (reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301133938)){grouping.ParentIndex=reader.ReadValueInt(1);}
                else if(name==StringTable.Get(-301119449)){grouping.ItemIndex=reader.ReadValueInt(1);}
            }
            reader.ResetToRoot();
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            string name=reader.GetQualifiedName();
            // ReadRangeSettings only reads attributes and leaves the reader on the element, so the
            // caller must skip it afterwards.
            if(name==StringTable.Get(-301119459)){ReadRangeSettings(reader,grouping);reader.SkipElementContent();}
            else if(name==StringTable.Get(-301119083)){ReadDiscreteItems(reader,grouping);}
            else if(name==StringTable.Get(-301119100)){ReadGroupItems(reader,grouping);}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Builds ItemMap from the child index entries in document order; an empty element leaves
    /// ItemMap unassigned.
    /// </summary>
    [BoolFlag(true)]
    private void ReadDiscreteItems(XmlTokenReader reader,PivotGroupingState grouping) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        grouping.ItemMap=new IndexList();
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if (reader.GetQualifiedName()==StringTable.Get(-301208323)){
                grouping.ItemMap.Add(reader.GetAttributeInt(StringTable.Get(-301452720),null,0));
                reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Fills the grouping's range settings from attributes. Start and End can each come from a
    /// number or from a date text converted with the workbook's 1904 setting; if both forms appear,
    /// the later attribute wins.
    /// </summary>
    [BoolFlag(true)]
    private void ReadRangeSettings(XmlTokenReader reader,PivotGroupingState grouping) {
        PivotGroupSettings settings=grouping.EnsureRangeSettings();
        if (reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301119473)){settings.GroupByType=EnumStringConverter.ParseGroupByType(reader.GetValue());}
                else if(name==StringTable.Get(-301119367)){settings.IncludeColumns=reader.ReadValueBool(false);}
                else if(name==StringTable.Get(-301119381)){settings.IncludeRows=reader.ReadValueBool(false);}
                else if(name==StringTable.Get(-301119397)){settings.Start=reader.ReadValueDouble(0d);}
                else if(name==StringTable.Get(-301119404)){settings.End=reader.ReadValueDouble(0d);}
                else if(name==StringTable.Get(-301119417)){settings.Start=Aspose.Cells.CellsHelper.GetDoubleFromDateTime(DateTimeHelper.ParseDateTimeText(reader.GetValue()),workbook.Settings.Date1904);}
                else if(name==StringTable.Get(-301119049)){settings.End=Aspose.Cells.CellsHelper.GetDoubleFromDateTime(DateTimeHelper.ParseDateTimeText(reader.GetValue()),workbook.Settings.Date1904);}
                else if(name==StringTable.Get(-301119071)){settings.Interval=reader.ReadValueDouble(0d);}
            }
            reader.ResetToRoot();
        }
    }
    /// <summary>
    /// Adds one shared value to items, typed by kind. Attributes are told apart by their first
    /// character, and single-letter names for the calculated, shared and caption flags. Any longer
    /// name starting with the caption letter is read as the member count. For kind 's' with a value
    /// attribute and a caption, one string item carrying that caption is added.
    /// </summary>
    private void ReadSharedItem(XmlTokenReader reader,ValueCollection2 items,char kind) {
        FormulaValue3 item=null;char first;string attributeName;int memberCount;bool isCalculated=false;bool isShared=false;string caption=null;memberCount=0;if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                attributeName=reader.GetQualifiedName();
                first=attributeName[0];
                switch(first){
                    case 'v': switch(kind){
                            case 'm': item=items.AddEmpty();break;
                            case 's': item=items.AddString(reader.ReadValueString());break;
                            case 'n': item=items.AddDouble(reader.ReadValueDouble(0d));break;
                            // Dates are parsed with requireDigit false, so text that does not
                            // start with a digit is not rejected; ParseDateValue then computes
                            // from its fallback date.
                            case 'd': string text=reader.GetValue();item=items.AddReal(ParseDateValue(text,workbook.Settings.Date1904,false));break;
                            case 'b': item=items.AddBoolean(reader.ReadValueBool(false));break;
                            // For kind 'e' the value string goes through AlignmentCode.Parse and
                            // is stored as a byte.
                            case 'e': item=items.AddByte(AlignmentCode.Parse(reader.ReadValueString()));break;}break;
                    case 'f': if(attributeName.Length==1){
                            isCalculated=reader.ReadValueBool(true);}break;
                    case 'u': if(attributeName.Length==1){
                            isShared=reader.ReadValueBool(false);}break;
                    case 'c': if(attributeName.Length==1){
                            caption=reader.ReadValueString();}
                        else{memberCount=reader.ReadValueInt(0);}break;}
            }
            reader.ResetToRoot();
        }
        // Without a value attribute an empty item is still added, so every element produces
        // exactly one item and positions stay aligned with the document.
        if(item==null){
            item=items.AddEmpty();}
        item.IsCalculated=isCalculated;
        item.IsShared=isShared;
        item.Caption=caption;
        // Member indexes are read only when a positive count was given; otherwise the children are
        // skipped unread.
        if(reader.IsEmptyElement()||memberCount<=0){
            reader.SkipElementContent();
            return;}
        reader.Read();
        int index=0;while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301208323)){
                // The array is created on the first member entry with the declared count; entries
                // past that count are dropped.
                if(item.MemberIndexes==null){
                    item.MemberIndexes=new int[memberCount];}
                int memberIndex=reader.GetAttributeInt(StringTable.Get(-301452720),null,0);
                if(index<item.MemberIndexes.Length){
                    item.MemberIndexes[index]=memberIndex;}
                index++;}reader.SkipElementContent();
        }
    }
    /// <summary>
    /// Converts date text to a day count from an epoch chosen by date1904, returning -1 for dates
    /// before that epoch. Non-digit text returns -1 when requireDigit is set; otherwise it keeps
    /// the MaxDate fallback and converts that. For example, text parsing to two days after the
    /// chosen epoch returns 2.0, and one day before it returns -1.
    /// </summary>
    internal static double ParseDateValue(string text,bool date1904,bool requireDigit) {
        System.DateTime date=WorkbookConstants.MaxDate;
        if (StartsWithDigit(text)){
            date=DateTimeHelper.ParseDateTimeText(text);}else {
            if (requireDigit){
                return-1;}}double days;if(date1904){
            days=(date-WorkbookConstants.Epoch1904).TotalDays;
            if(days<0){return -1;}
            return days;}
        // Checks that the date does not lie past DateTime.MaxValue before measuring from the
        // epoch.
        double result;System.TimeSpan span=System.DateTime.MaxValue-date;
        if(span.TotalDays<0){
            return-1;}
        span=date-WorkbookConstants.Epoch1899Dec30;
        result=span.TotalDays;
        if(result<0){
            return-1;}
        return result;
    }
    /// <summary>
    /// Replaces the grouping's items only when the element has children, then reads each recognised
    /// value element through ReadSharedItem.
    /// </summary>
    [BoolFlag(true)]
    private void ReadGroupItems(XmlTokenReader reader,PivotGroupingState grouping) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        grouping.Items=new ValueCollection2();
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            string name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301457276)||name==StringTable.Get(-301110655)||name==StringTable.Get(-301457252)||name==StringTable.Get(-301371544)||name==StringTable.Get(-301457268)||name==StringTable.Get(-301416139)){
                // The first character of the element name is passed as the kind, so it selects the
                // value type in ReadSharedItem's switch.
                ReadSharedItem(reader,grouping.Items,reader.GetQualifiedName()[0]);
            }else {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Null or empty text gives false. char.IsDigit also accepts non-ASCII decimal digits. For
    /// example, "7x" gives true, while "-1" and " 7" give false.
    /// </summary>
    internal static bool StartsWithDigit(string text) {
        if(string.IsNullOrEmpty(text)){
            return false;
        }
        if(!char.IsDigit(text[0])){
            return false;
        }
        return true;
    }
    private void ReadSharedItems(XmlTokenReader reader,CacheField field) {
        // Records whether the integer flag was set, so it can be applied after all attributes
        // regardless of their order.
        bool hasIntegers=false;if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301118602)){
                    field.SetOptionOne(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301118690)){
                    field.SetOptionEight(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301119331)){
                    field.SetOptionFour(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301119360)){
                    hasIntegers=reader.ReadValueBool(false);

                    field.SetOptionTwo(hasIntegers);}
                else if(name==StringTable.Get(-301118717)){
                    field.SetOptionSixtyFour(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301119254)){
                    // Minimum and maximum dates require a leading digit; a negative result
                    // (unparsable or before the epoch) leaves that bound unset.
                    double minDate=ParseDateValue(reader.GetValue(),loadContext.SourceWorkbook.InternalSettings.Date1904,true);

                    if(minDate>=0){
                        field.SetRangeBound(true,minDate);}}
                else if(name==StringTable.Get(-301119260)){
                    double maxDate=ParseDateValue(reader.GetValue(),loadContext.SourceWorkbook.InternalSettings.Date1904,true);

                    if(maxDate>=0){
                        field.SetRangeBound(false,maxDate);}}
                else if(name==StringTable.Get(-301119274)){
                    field.SetRangeBound(true,reader.ReadValueDouble(0d));}
                else if(name==StringTable.Get(-301119289)){
                    field.SetRangeBound(false,reader.ReadValueDouble(0d));}
                else if(name==StringTable.Get(-301119316)){
                    field.SetFlag128(reader.ReadValueBool(false));}
            }
            reader.ResetToRoot();
        }
        // Applied after the loop so the integer flag switches option four off wherever it appeared
        // among the attributes; a numeric child below switches it back on.
        if(hasIntegers){
            field.SetOptionFour(false);
        }
        if(reader.IsEmptyElement()){
            // No children means no compact storage; any child switches it on, once per child read.
            field.SetCompactStorage(false);
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            string text;double number;NumericFormulaValue numericItem;reader.MoveToContent();
            field.SetCompactStorage(true);
            string name=reader.GetQualifiedName();
            if(name==StringTable.Get(-301457276)){ReadSharedItem(reader,field.SharedItems,'s');}
            else if(name==StringTable.Get(-301110655)){
                text=reader.GetAttributeValue(StringTable.Get(-301452720),null);

                // Because && binds tighter than ||, text of at most 16 characters containing '.',
                // or any text containing 'e' or 'E', goes through ParseDouble; all other text goes
                // through ParseInteger. For example, "1.5" and "2E3" go through ParseDouble, "42"
                // through ParseInteger.
                if(text.Length<=16&&text.IndexOf('.')!=-1||text.IndexOf('e')!=-1||text.IndexOf('E')!=-1){
                    number=EnumStringConverter.ParseDouble(text);}
                else{number=EnumStringConverter.ParseInteger(text);}numericItem=(NumericFormulaValue)field.SharedItems.AddDouble(number);
                if(reader.GetAttributeValue(StringTable.Get(-301285976),null)==StringTable.Get(-301362082)){
                    numericItem.IsCalculated=true;}if(reader.GetAttributeValue(StringTable.Get(-301285214),null)==StringTable.Get(-301362082)){
                    // The original text is kept as RawText alongside the parsed number, so the
                    // value can be written back without reformatting.
                    numericItem.IsShared=true;}numericItem.RawText=text;field.SetOptionFour(true);reader.SkipElementContent();}
            else if(name==StringTable.Get(-301457252)){ReadSharedItem(reader,field.SharedItems,'d');}
            else if(name==StringTable.Get(-301371544)){ReadSharedItem(reader,field.SharedItems,'b');}
            else if(name==StringTable.Get(-301457268)){ReadSharedItem(reader,field.SharedItems,'m');field.SetOptionOne(true);}
            else if(name==StringTable.Get(-301416139)){ReadSharedItem(reader,field.SharedItems,'e');}
            else{reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Copies root attributes onto the cache and this reader. Version numbers are cast to byte; the
    /// refresh-on-load flag is only ever set, never cleared; the UID is stored as the GUID's bytes.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCacheDefinitionAttributes(XmlTokenReader reader) {
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        // Marks the cache before any attribute is read, so the flag is set even for a root with no
        // attributes.
        pivotCache.SetOptionFlag(true,1);
        if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                string name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301379500)){RelationshipId=reader.ReadValueString();}
                else if(name==StringTable.Get(-301117858)){pivotCache.CreatedVersion=(byte)reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301122188)){pivotCache.RefreshedVersion=(byte)reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301122211)){pivotCache.MinRefreshableVersion=(byte)reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301124988)){
                    if(reader.ReadValueBool(false)){
                        pivotCache.SetRefreshOnLoad(true);}}
                else if(name==StringTable.Get(-301124888)){pivotCache.SetSaveData(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301117887)){RecordCount=reader.ReadValueInt(1);}
                else if(name==StringTable.Get(-301117834)){pivotCache.MissingItemsLimit=reader.ReadValueInt(1);}
                else if(name==StringTable.Get(-301117928)){pivotCache.RefreshedDate=reader.ReadValueDouble(0d);}
                else if(name==StringTable.Get(-301117910)){pivotCache.RefreshedBy=reader.ReadValueString();}
                else if(name==StringTable.Get(-301117940)){pivotCache.SetBackgroundQuery(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117553)){pivotCache.SetSupportSubquery(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117455)){pivotCache.SetOlapSource(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117727)){pivotCache.SetInvalid(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117754)){pivotCache.SetEnableRefresh(reader.ReadValueBool(true));}
                else if(name==StringTable.Get(-301117513)){pivotCache.SetUpgradeOnRefresh(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117544)){pivotCache.SetTupleCache(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301117741)){pivotCache.SetOptimizeMemory(reader.ReadValueBool(false));}
                else if(name==StringTable.Get(-301151669)){pivotCache.Uid=reader.ReadValueGuid().ToByteArray();}
            }
            reader.ResetToRoot();
        }
    }
    /// <summary>
    /// Creates the cache's Source from the type attribute. OLAP caches are linked to their
    /// connection, take a filtered set of relationship entries and read only an extension list;
    /// other sources read sheet references or a consolidation.
    /// </summary>
    private void ReadCacheSource(XmlTokenReader reader) {
        PivotSourceInfo info;Aspose.Cells.Pivot.PivotTableSourceType sourceType=EnumStringConverter.ParsePivotSourceType(reader.GetAttributeValue(StringTable.Get(-301357884),null));

        // IsOlapSource reads a flag that ReadCacheDefinitionAttributes set from the root, so the
        // root attributes must already have been read.
        pivotCache.Source=PivotSource.CreateSource(pivotCache,sourceType);if(pivotCache.IsOlapSource()){
            info=(PivotSourceInfo)pivotCache.Source;info.CacheIndex=reader.GetAttributeInt(StringTable.Get(-301119030),null,-1);

            // The connection id comes from the source attribute, with -1 when it is missing; a
            // matching connection is pointed back at this cache.
            Aspose.Cells.ExternalConnections.ExternalConnection connection=loadContext.SourceWorkbook.DataConnections.GetExternalConnectionById(info.CacheIndex);

            if(connection!=null){
                connection.LinkedCache=pivotCache.CacheReference;}
            if(relations!=null){
                System.Collections.ArrayList files=new System.Collections.ArrayList();

                foreach(FilePathInfo file in relations.Values){
                    // Two relationship types are left out; SourceFields is set only when at least
                    // one other entry remains.
                    string type;type=file.RelationType;if(type==StringTable.Get(-301087411)||type==StringTable.Get(-301152811)){continue;}
                    files.Add(file);}
                if(files.Count>0){
                    info.SourceFields=files;}
            }
            if(reader.IsEmptyElement()){
                reader.SkipElementContent();
                return;
            }
            reader.Read();
            while(DocumentHelpers.AdvanceToStart(reader)) {
                if (reader.GetQualifiedName()==StringTable.Get(-301125070)){
                    ReadCacheFieldList(reader);}else {reader.SkipElementContent();}
            }
            return;
        }
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Position and defined names in an existing formula parser are cleared before sheet
        // references are read.
        if (loadContext.drawingWriter!=null){
            loadContext.drawingWriter.Reset();
            loadContext.drawingWriter.ClearNames();
        }
        while(DocumentHelpers.AdvanceToStart(reader)){
            reader.MoveToContent();
            if (reader.GetQualifiedName()==StringTable.Get(-301117697)){
                ReadSheetReference(reader);
            }else if (reader.GetQualifiedName()==StringTable.Get(-301119113)){
                ReadConsolidation(reader);
            }else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Requires Source to be a PivotFieldSet. An empty element is rejected as invalid data. Page
    /// lists must come before range sets, because each range set is sized by the number of page
    /// lists read so far, or 0 when none were.
    /// </summary>
    private void ReadConsolidation(XmlTokenReader reader) {
        PivotFieldSet fieldSet=(PivotFieldSet)pivotCache.Source;
        fieldSet.IsAutoPage=reader.GetAttributeBool(StringTable.Get(-301119141),null,true);
        if(reader.IsEmptyElement()){
             throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301153019));}
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if (reader.GetQualifiedName()==StringTable.Get(-301119148)){
                ReadPages(reader);}else if (reader.GetQualifiedName()==StringTable.Get(-301117775)){
                int pageCount=fieldSet.PageItems==null?0:fieldSet.PageItems.Length;
                
                ReadRangeSets(reader,pageCount);}else {reader.SkipElementContent();}
        }
        // When no page lists were read, a single automatic page list holding one fixed string is
        // created, so PageItems is never left null.
        if(fieldSet.PageItems==null){
            fieldSet.IsAutoPage=true;fieldSet.PageItems=new string[1][];fieldSet.PageItems[0]=new string[]{StringTable.Get(-301152928)};
        }
    }
    /// <summary>
    /// Allocates RangeSets from the count attribute (negative gives empty) and reads each range set
    /// in order. Range sets past the count are still read but not stored.
    /// </summary>
    private void ReadRangeSets(XmlTokenReader reader,int pageCount) {
        int index=0;
        int count=reader.GetAttributeInt(StringTable.Get(-301096491),null,0);
        PivotFieldSet fieldSet=(PivotFieldSet)pivotCache.Source;
        fieldSet.RangeSets=new ConsolidationItem[System.Math.Max(0,count)];
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if (reader.GetQualifiedName()==StringTable.Get(-301117791)){
                ConsolidationItem item=new ConsolidationItem(fieldSet,pageCount);
                if(index<fieldSet.RangeSets.Length){
                    fieldSet.RangeSets[index]=item;}
                ReadRangeSet(reader,item);index++;}else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// With automatic pages only one slot is allocated, whatever the count says, so only the first
    /// page list is kept. For example, an automatic set with a count of 3 gets a length-1 array.
    /// Otherwise the array follows the count.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPages(XmlTokenReader reader) {
        int index=0;
        int count=reader.GetAttributeInt(StringTable.Get(-301096491),null,0);
        PivotFieldSet fieldSet=(PivotFieldSet)pivotCache.Source;
        if(!fieldSet.IsAutoPage){
            fieldSet.PageItems=new string[System.Math.Max(0,count)][];}
        else {
            fieldSet.PageItems=new string[1][];}if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301306619)){
                string[] pageItems=ReadPageItems(reader);
                if(index<fieldSet.PageItems.Length){
                    fieldSet.PageItems[index]=pageItems;}
                index++;}else {reader.SkipElementContent();}
        }
    }
    /// <summary>
    /// Returns the item names in document order in an array sized by the count attribute; surplus
    /// items are dropped, missing ones stay null, and an empty element yields the sized, all-null
    /// array.
    /// </summary>
    [BoolFlag(true)]
    private string[] ReadPageItems(XmlTokenReader reader) {
        int index=0;
        string[] items=new string[System.Math.Max(0,reader.GetAttributeInt(StringTable.Get(-301096491),null,0))];
        if(reader.IsEmptyElement()){
            reader.SkipElementContent();
            return items;
        }
        reader.Read();
        while(DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName()==StringTable.Get(-301119168)){
                if(index<items.Length){
                    items[index]=reader.GetAttributeValue(StringTable.Get(-301357850),null);}
                index++;}
            reader.SkipElementContent();
        }
        return items;
    }
    private void ReadRangeSet(XmlTokenReader reader,ConsolidationItem item) {
        string reference=null,sheet=null,relationId=null;if(reader.HasAttributes()) {
            // The page index array is sized by the highest page attribute present, checked from
            // the fourth down. For example, attributes for the first and third pages give length 3
            // with the second left at 0. A range set with no attributes gets no array at all.
            if(reader.GetAttributeValue(StringTable.Get(-301136516),null)!=null){
                item.PageIndexes=new int[4];}
            else if(reader.GetAttributeValue(StringTable.Get(-301117806),null)!=null){
                item.PageIndexes=new int[3];}
            else if(reader.GetAttributeValue(StringTable.Get(-301117815),null)!=null){
                item.PageIndexes=new int[2];}
            else{item.PageIndexes=new int[1];}
            string name;
            while(reader.MoveToNextAttribute()) {
                name=reader.GetQualifiedName();
                if(name==StringTable.Get(-301117824)){item.PageIndexes[0]=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301117815)){item.PageIndexes[1]=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301117806)){item.PageIndexes[2]=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301136516)){item.PageIndexes[3]=reader.ReadValueInt(0);}
                else if(name==StringTable.Get(-301379500)){relationId=reader.ReadValueString();}
                else if(name==StringTable.Get(-301281865)){reference=reader.ReadValueString();}
                else if(name==StringTable.Get(-301357850)){reference=reader.ReadValueString();}
                else if(name==StringTable.Get(-301226494)){sheet=reader.ReadValueString();}
            }reader.ResetToRoot();
        }
        // The element is skipped before LoadFromTable, which resolves the sheet from the
        // relationship id, sheet name and reference gathered above.
        reader.SkipElementContent();
        item.SheetSource.LoadFromTable(relations,relationId,sheet,reference);
    }
    /// <summary>
    /// Resolves a worksheet source from its attributes. One reference attribute is taken as is, and
    /// the other has its first character removed when it starts with the formula prefix; both then
    /// go to LoadFromTable.
    /// </summary>
    private void ReadSheetReference(XmlTokenReader reader) {
        string reference=null;
        string sheet=null;
        string relationId=null;

        if(reader.HasAttributes()) {
            while(reader.MoveToNextAttribute()) {
                if (reader.GetQualifiedName()==StringTable.Get(-301281865)) {reference=reader.ReadValueString();}
                else {if (reader.GetQualifiedName()==StringTable.Get(-301357850)){reference=reader.GetValue();
                        if(reference.StartsWith(StringTable.Get(-301352423))){reference=reference.Substring(1);}}
                    else {if (reader.GetQualifiedName()==StringTable.Get(-301226494)) {sheet=reader.ReadValueString();}
                        else {if (reader.GetQualifiedName()==StringTable.Get(-301379500)) {relationId=reader.ReadValueString();}}}}
            }reader.ResetToRoot();
        }
        reader.SkipElementContent();
        ((PivotCacheSheetSource)pivotCache.Source).LoadFromTable(relations,relationId,sheet,reference);
    }
    /// <summary>
    /// Skips leading non-content nodes and throws InvalidData unless the reader is now on an
    /// element with the expected root name, the same name ReadCacheBody checks before reading
    /// attributes.
    /// </summary>
    private void VerifyRootElement(XmlTokenReader reader) {
        reader.MoveToContent();
        if (reader.GetNodeType()!=NodeKind2.Element||reader.GetQualifiedName()!=StringTable.Get(-301108439)){
             throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301152932));}
    }
}
