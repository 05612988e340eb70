/*
 * Parses the workbook metadata XML part into the workbook's shared MetaSettings object. Read
 * checks the root element, takes the MetaSettings from the workbook's worksheets and hands each
 * top-level child to a helper. Metadata types become AbstractMeta objects, strings fill a list,
 * and cell and value metadata become block lists of record references. MDX and future metadata
 * attach their records to metas looked up by name. Every helper returns early with Skip on an
 * empty element, otherwise steps into the children and consumes each child before
 * MoveToNextElement is asked for the next one.
 */
using System;
using Aspose.Cells.Xml;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXML
{
    internal class ImpMetadata
    {
        /// <summary>
        /// Import context; only its Workbook is used, to reach the MetaSettings that receives
        /// everything parsed here.
        /// </summary>
        private DataImpWhole _impData;
        /// <summary>
        /// Set by Read and written by every helper, so the helpers only work after Read has
        /// assigned it.
        /// </summary>
        private MetaSettings metadata;

        /// <summary>
        /// Only stores the import context; nothing is parsed until Read is called.
        /// </summary>
        internal ImpMetadata(DataImpWhole impData)
        {
            this._impData = impData;
        }

        /// <summary>
        /// Entry point: the reader must be positioned at or before the metadata root element;
        /// results go into MetaSettings in place rather than being returned.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            // Root validation runs before any state is touched, so a wrong part throws without
            // partially filling MetaSettings.
            this.DoPrepare(rdr);
            this.metadata = this._impData.Workbook.Worksheets.MetaSettings;
            // Steps from the root element into its first child so the loop below walks the root's
            // children.
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case XmlConst.metadataTypes:
                        this.ReadMetadataTypes(rdr);
                        break;
                    case XmlConst.metadataStrings:
                        this.ReadMetadataStrings(rdr);
                        break;
                    case XmlConst.mdxMetadata:
                        this.ReadMdxMedatadata(rdr);
                        break;
                    case XmlConst.futureMetadata:
                        this.ReadFutureMedatadata(rdr);
                        break;
                    case XmlConst.cellMetadata:
                        // Assigned rather than merged, so a repeated cellMetadata or valueMetadata
                        // element replaces the earlier result.
                        this.metadata._Cells = this.ReadMedatadata(rdr);
                        break;
                    case XmlConst.valueMetadata:
                        this.metadata._Values = this.ReadMedatadata(rdr);
                        break;
                    case XmlConst.extLst:
                        // The extension list is kept as raw XML text instead of being interpreted.
                        this.metadata.ExtLst = rdr.ReadOuterXml();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Collects the v attribute of each s child in document order, so a string's position in
        /// Strings is its index for records that refer to metadata strings.
        /// </summary>
        void ReadMetadataStrings(XmlTextReader rdr)
        {
            // The list is created before the empty check, so after this element has been seen
            // Strings is non-null even when it holds no entries.
            this.metadata.Strings = new System.Collections.Generic.List<string>();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.s)
                {
                    string ss = rdr.GetAttribute(XmlConst.v, null);
                    this.metadata.Strings.Add(ss);
                }
                // Runs for s and non-s children alike, moving past the current child so the loop
                // can advance.
                rdr.Skip();
            }
        }
        /// <summary>
        /// Walks the metadataType children; any other child is skipped.
        /// </summary>
        private void ReadMetadataTypes(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case XmlConst.metadataType:
                        this.ReadMetadataType(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }
        /// <summary>
        /// Builds one AbstractMeta from a metadataType element and fills its type definition from
        /// the attributes.
        /// </summary>
        private void ReadMetadataType(XmlTextReader rdr)
        {
            string name = rdr.GetAttribute(XmlConst.name, null);
            // The name is read up front because AbstractMeta.Create picks the meta from it before
            // the attribute loop runs.
            AbstractMeta meta = AbstractMeta.Create(name);
            MetaTypeDefinition typeDef = meta.MetaTypeDefinition;
            // Added before its attributes are parsed, so metas keeps the document order of
            // metadataType elements.
            this.metadata.metas.Add(meta);
            if (rdr.HasAttributes)
            {
                // Only attributes present on the element are visited, so an absent flag leaves
                // whatever value Create gave the type definition.
                while (rdr.MoveToNextAttribute())
                    switch (rdr.LocalName)
                    {
                        case XmlConst.name:
                            typeDef.Name = rdr.GetStringValue();
                            break;
                        case XmlConst.minSupportedVersion:
                            typeDef.minSupportedVersion = rdr.GetIntValue(-1);
                            break;
                        case XmlConst.ghostRow:
                            typeDef.IsGhostRow = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.ghostCol:
                            typeDef.IsGhostCol = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.edit:
                            typeDef.IsEdit = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.delete:
                            typeDef.IsDelete = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.copy:
                            typeDef.IsCopy = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteAll:
                            typeDef.IsPasteAll = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteFormulas:
                            typeDef.IsPasteFormulas = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteValues:
                            typeDef.IsPasteValues = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteFormats:
                            typeDef.IsPasteFormats = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteComments:
                            typeDef.IsPasteComments = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteDataValidation:
                            typeDef.IsPasteDataValidation = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteBorders:
                            typeDef.IsPasteBorders = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteColWidths:
                            typeDef.IsPasteColWidths = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.pasteNumberFormats:
                            typeDef.IsPasteNumberFormats = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.merge:
                            typeDef.IsMerge = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.splitFirst:
                            typeDef.IsSplitFirst = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.splitAll:
                            typeDef.IsSplitAll = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.rowColShift:
                        typeDef.IsRowColShift = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.clearAll:
                            typeDef.IsClearAll = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.clearFormats:
                            typeDef.IsClearFormats = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.clearContents:
                            typeDef.IsClearContents = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.clearComments:
                            typeDef.IsClearComments = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.assign:
                            typeDef.IsAssign = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.coerce:
                            typeDef.IsCoerce = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.adjust:
                            typeDef.IsAdjust = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.cellMeta:
                            typeDef.IsCellMeta = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                // Moves back from the last attribute to the element node; Skip has to act on the
                // element itself to pass over the whole metadataType.
                rdr.MoveToElement();
            }
            rdr.Skip();
        }
        /// <summary>
        /// Shared by cellMetadata and valueMetadata: each bk child becomes one entry in Blocks, in
        /// document order. Example: two bk children holding 2 and 0 rc elements give Blocks with
        /// lists of 2 and 0 refs.
        /// </summary>
        private ValueMetaSetting ReadMedatadata(XmlTextReader rdr)
        {
            ValueMetaSetting vmSet = new ValueMetaSetting();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return vmSet;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.bk)
                {
                    // ReadBK has already consumed the bk element, so the loop continues without a
                    // Skip.
                    vmSet.Blocks.Add(this.ReadBK(rdr));
                    continue;
                }
                rdr.Skip();
            }
            return vmSet;
        }
        /// <summary>
        /// Gathers the rc children of one bk; an empty bk still returns an empty list, which keeps
        /// later block positions unchanged.
        /// </summary>
        private List<MetaRecordRef> ReadBK(XmlTextReader rdr)
        {            
            List<MetaRecordRef> recordRefs = new List<MetaRecordRef>();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return recordRefs;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.rc)
                {
                    recordRefs.Add(this.ReadRC(rdr));
                    continue;
                }
                rdr.Skip();
            }
            return recordRefs;
        }
        /// <summary>
        /// Dispatches on the first letter of each attribute name: a name starting with t sets
        /// TypeIndex and one starting with v sets ValueIndex. Example: rc with t="1" v="0" gives
        /// TypeIndex 1, ValueIndex 0.
        /// </summary>
        private MetaRecordRef ReadRC(XmlTextReader rdr)
        {
            MetaRecordRef v = new MetaRecordRef();
            while (rdr.MoveToNextAttribute())
            {
                switch (rdr.LocalName[0])
                {
                    case 't':
                        v.TypeIndex = rdr.GetIntValue(0);
                        break;
                    case 'v':
                        v.ValueIndex = rdr.GetIntValue(0);
                        break;
                    default:
                        break;
                }
            }
            // Returns to the element node after the attribute walk so Skip passes the whole rc
            // element.
            rdr.MoveToElement();
            rdr.Skip();
            return v;
        }
        /// <summary>
        /// Adds one record per mdx child to the Mdx part of the meta registered under the name
        /// XLMDX.
        /// </summary>
        private void ReadMdxMedatadata(XmlTextReader rdr)
        {            
            // Precondition: GetMetaByName must return a meta here, because its Mdx is read at
            // once.
            AbstractMeta meta = this.metadata.GetMetaByName("XLMDX");
            MdxMeta mdxMeta = meta.Mdx;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.mdx)
                {
                    this.ReadMdx(rdr, mdxMeta);
                    continue;
                }
                rdr.Skip();
            }
        }
        /// <summary>
        /// Reads one mdx element, whose f and n attributes are shared by the record built for each
        /// of its ms, t, p or k children.
        /// </summary>
        private void ReadMdx(XmlTextReader rdr, MdxMeta mdxMeta)
        {
            // Read before descending, since after rdr.Read the reader sits on a child and these
            // attributes are no longer reachable.
            TagFnMdxType fn = MdxMetaRecord.ToTagFnMdxType(rdr.GetAttribute(XmlConst.f, null));
            int n = rdr.GetAttributeIntValue(XmlConst.n, null, 0);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case XmlConst.ms:
                        // Each record is appended before its contents are read, so Records follows
                        // document order even when a child is empty.
                        MdxSetMetaRecord msRcord = new MdxSetMetaRecord(fn, n);
                        mdxMeta.Records.Add(msRcord);
                        this.ReadMs(rdr, msRcord);
                        break;
                    case XmlConst.t:
                        MdxTupleMetaRecord tRcord = new MdxTupleMetaRecord(fn, n);
                        mdxMeta.Records.Add(tRcord);
                        this.ReadT(rdr, tRcord);
                        break;
                    case XmlConst.p:
                        MdxPropertyMetaRecord pRcord = new MdxPropertyMetaRecord(fn, n);
                        mdxMeta.Records.Add(pRcord);
                        this.ReadP(rdr, pRcord);
                        break;
                    case XmlConst.k:
                        MdxKpiMetaRecord kpiRecord = new MdxKpiMetaRecord(fn, n);
                        mdxMeta.Records.Add(kpiRecord);
                        this.ReadK(rdr, kpiRecord);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }
        /// <summary>
        /// Fills a property record from the p element's n and np attributes, both 0 when absent,
        /// then skips past it.
        /// </summary>
        private void ReadP(XmlTextReader rdr, MdxPropertyMetaRecord record)
        {
            record.MemberUniqueNameIndex = rdr.GetAttributeIntValue(XmlConst.n, null, 0);
            record.PropertyNameIndex = rdr.GetAttributeIntValue(XmlConst.np, null, 0);
            rdr.Skip();
        }
        /// <summary>
        /// Same pattern for a KPI record: n and np become index fields and the p attribute is
        /// turned into a KPI property type.
        /// </summary>
        private void ReadK(XmlTextReader rdr, MdxKpiMetaRecord record)
        {
            record.UniqueNameIndex = rdr.GetAttributeIntValue(XmlConst.n, null, 0);
            record.KPIIndex = rdr.GetAttributeIntValue(XmlConst.np, null, 0);
            record.KPIProperty = MdxMetaRecord.ToMdxKpiPropertyType(rdr.GetAttribute(XmlConst.p, null));
            rdr.Skip();
        }
        /// <summary>
        /// Reads formatting attributes of a tuple, then collects its n children as member name
        /// indices.
        /// </summary>
        private void ReadT(XmlTextReader rdr, MdxTupleMetaRecord record)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                    switch (rdr.LocalName)
                    {
                        case XmlConst.c:
                            record.MemberIndexCount = rdr.GetIntValue(0);
                            break;
                        // The attributes are handled in the order they appear and later ones
                        // overwrite earlier flags: with ct followed by si, IsCurrencyFormatting
                        // ends false and NumberFormatIndex comes from si.
                        case XmlConst.ct:
                            record.CurrencyNumberFormat = rdr.GetStringValue();
                            record.IsCurrencyFormatting = true;
                            record.IsNumberFormattingApplied = true;
                            break;
                        // si and fi both set NumberFormatIndex; they differ only in
                        // IsNumberFormatInMetaStrings, true for si and false for fi.
                        case XmlConst.si:
                            record.NumberFormatIndex = rdr.GetIntValue(0);
                            record.IsCurrencyFormatting = false;
                            record.IsNumberFormattingApplied = true;
                            record.IsNumberFormatInMetaStrings = true;
                            break;
                        case XmlConst.fi:
                            record.NumberFormatIndex = rdr.GetIntValue(0);
                            record.IsCurrencyFormatting = false;
                            record.IsNumberFormattingApplied = true;
                            record.IsNumberFormatInMetaStrings = false;
                            break;
                        case XmlConst.bc:
                            // Colors are parsed as hexadecimal, and the matching Applied flag
                            // records that the attribute was present.
                            record.bc = rdr.GetHexIntValue(0, 8);
                            record.IsBackColorApplied = true;
                            break;
                        case XmlConst.fc:
                            record.fc = rdr.GetHexIntValue(0, 8);
                            record.IsForeColorApplied = true;
                            break;
                        case XmlConst.i:
                            record.IsItalicApplied = rdr.GetBooleanValue(false);                            
                            break;
                        case XmlConst.u:
                            record.IsUnderlineApplied = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.st:
                            record.IsStrikethroughApplied = rdr.GetBooleanValue(false);
                            break;
                        case XmlConst.b:
                            record.IsBoldApplied = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                // IsEmptyElement refers to the element node, so the reader must leave the
                // attribute nodes before it is checked.
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case XmlConst.n:
                        // nameIndices stays null until the first n child appears, so a tuple
                        // without n children keeps a null list.
                        if (record.nameIndices == null)
                            record.nameIndices = new List<MemberUniqueNameIndex>();
                        record.nameIndices.Add(this.ReadN(rdr));
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }
        /// <summary>
        /// Reads a set record's ns, c and o attributes, then gathers its n children the same way as
        /// ReadT.
        /// </summary>
        private void ReadMs(XmlTextReader rdr, MdxSetMetaRecord record)
        {
            record.stringRefIndex = rdr.GetAttributeIntValue(XmlConst.ns, null, 0);
            record.CountOfSortNumbers = rdr.GetAttributeIntValue(XmlConst.c, null, 0);
            record.OrderType = MdxMetaRecord.ToMDXSetOrderType(rdr.GetAttribute(XmlConst.o, null));            
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case XmlConst.n:
                        if (record.nameIndices == null)
                            record.nameIndices = new List<MemberUniqueNameIndex>();
                        record.nameIndices.Add(this.ReadN(rdr));
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }
        /// <summary>
        /// Builds one member name index from the x and s attributes, 0 and false when absent, and
        /// consumes the element.
        /// </summary>
        private MemberUniqueNameIndex ReadN(XmlTextReader rdr)
        {
            MemberUniqueNameIndex index = new MemberUniqueNameIndex();
            index.Index = rdr.GetAttributeIntValue(XmlConst.x, null, 0);
            index.IsSet = rdr.GetAttributeBooleanValue(XmlConst.s, null, false);
            rdr.Skip();
            return index;
        }
        /// <summary>
        /// Attaches bk and extLst children to the Future part of the meta named by this element's
        /// name attribute.
        /// </summary>
        private void ReadFutureMedatadata(XmlTextReader rdr)
        {
            string name = rdr.GetAttribute(XmlConst.name, null);
            // Precondition: a meta with this name must be available, because its Future is used
            // right away.
            AbstractMeta meta = this.metadata.GetMetaByName(name);
            FutureMeta futureMeta = meta.Future;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.bk)
                {
                    this.ReadFutureBK(rdr, futureMeta);
                    continue;
                }
                if (rdr.LocalName == XmlConst.extLst)    
                {    
                    // A futureMetadata-level extension list is stored whole as raw XML on the
                    // FutureMeta.
                    futureMeta.ExtLst = rdr.ReadOuterXml();
                    continue;
                }
                rdr.Skip();
            }
        }
        /// <summary>
        /// Every bk of one futureMetadata writes into the same FutureMeta; inside a bk only extLst
        /// children are read.
        /// </summary>
        private void ReadFutureBK(XmlTextReader rdr, FutureMeta block)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == XmlConst.extLst)
                {
                    this.ReadFutureBKExtList(rdr, block);
                    continue;
                }
                rdr.Skip();
            }
        }
        /// <summary>
        /// Passes each ext child to ReadFutureBKExt and skips everything else.
        /// </summary>
        private void ReadFutureBKExtList(XmlTextReader rdr, FutureMeta block)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "ext")
                {
                    this.ReadFutureBKExt(rdr, block);
                    continue;
                }
                rdr.Skip();
            }
        }
        /// <summary>
        /// An empty ext is skipped without adding anything; otherwise its uri decides whether the
        /// contents are parsed or kept raw.
        /// </summary>
        private void ReadFutureBKExt(XmlTextReader rdr, FutureMeta block)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            string uri = rdr.GetAttribute(XmlConst.uri, null);            
            // Only these two uri values have their children parsed: rvb indices and dynamic array
            // properties go through the block's Add methods, other children are skipped.
            switch (uri)
            {
                case "{bdbb8cdc-fa1e-496e-a857-3c3f30c029c3}":
                case "{3e2802c4-a4d2-4d8b-9148-e3be6c30e623}":
                    rdr.Read();
                    while (rdr.MoveToNextElement())
                    {
                        switch (rdr.LocalName)
                        {
                            case XmlConst.rvb:
                                block.AddRvb(this.ReadRvb(rdr));
                                break;
                            case XmlConst.dynamicArrayProperties:
                                block.AddDynamicArrayProperties(this.ReadDynamicArrayProperties(rdr));
                                break;
                            default:
                                rdr.Skip();
                                break;
                        }
                    }

                    break;                
                default:
                    // Any other uri, including a missing one, is kept as its inner XML paired with
                    // the uri, and added to Records.
                    FutureBKExt extBK = new FutureBKExt(uri, rdr.ReadInnerXml());
                    block.Records.Add(extBK);
                    break;
            }           
        }
        /// <summary>
        /// Returns the rvb element's i attribute, 0 when absent, after consuming the element.
        /// </summary>
        private int ReadRvb(XmlTextReader rdr)
        {
            int i = rdr.GetAttributeIntValue(XmlConst.i, null, 0);
            rdr.Skip();
            return i;
        }

        /// <summary>
        /// Builds the dynamic array flags from attributes; the element's contents, if any, are
        /// stored as raw XML.
        /// </summary>
        private FutureDynamicArrayProperties ReadDynamicArrayProperties(XmlTextReader rdr)
        {
            FutureDynamicArrayProperties prop = new FutureDynamicArrayProperties();
            // When fDynamic or fCollapsed is absent, the flag reads as false.
            prop.IsDynamic= rdr.GetAttributeBooleanValue(XmlConst.fDynamic, null, false);
            prop.IsCollapsed = rdr.GetAttributeBooleanValue(XmlConst.fCollapsed, null, false);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return prop;
            }
            // ReadInnerXml both captures the children and moves past the element, so no Skip
            // follows on this path.
            prop.ExtLst = rdr.ReadInnerXml();
            return prop;
        }

        /// <summary>
        /// MoveToContent passes over the declaration and whitespace to the first content node;
        /// anything other than a metadata element there raises an InvalidData CellsException.
        /// </summary>
        private void DoPrepare(XmlTextReader tr)
        {
            tr.MoveToContent();            
            if (tr.NodeType != XmlNodeType.Element || tr.LocalName != XmlConst.metadata)
                throw new CellsException(ExceptionType.InvalidData, "Table root element eror");
        }
    }
}
