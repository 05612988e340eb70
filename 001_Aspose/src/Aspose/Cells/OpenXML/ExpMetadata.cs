/*
 * Serializes the workbook's metadata settings as a SpreadsheetML metadata part. The constructor
 * captures the workbook's MetaSettings object, and Write then emits the root element in a fixed
 * order: metadataTypes, then metadataStrings, then all MDX blocks, then all future-metadata
 * blocks, and finally the cell and value metadata blocks. Each section reads its own slice of that
 * shared settings object. Per-record helpers nest their elements under the section element their
 * caller has opened, and they close only the elements they opened themselves.
 */
using Aspose.Cells.Metas;
using Aspose.Cells.Xml;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Entry writer for the metadata part; it reads the export state passed in and writes no other
    /// part.
    /// </summary>
    class ExpMetadata : EntryWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        DataExpWhole _expData;
        /// <summary>
        /// Holds the MetaSettings object reached at construction, so Write sees changes made to
        /// that object but not a later reassignment of _MetaSettings.
        /// </summary>
        MetaSettings settings;
        internal ExpMetadata(DataExpWhole expWhole)
        :base(){
            this._expData = expWhole;
            settings = expWhole.Workbook.Worksheets._MetaSettings;
        }

        /// <summary>
        /// Fixed priority reported to the EntryWriter base; how it ranks this entry against others
        /// is decided there.
        /// </summary>
        internal override int WritePriority
        {
            get
            {
                return 98;
            }
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement("metadata");
            writer.WriteAttributeString("xmlns", _expData.SchemasHelper.SpreadsheetmlMain);
            // The xda and xlrd prefixes are declared on the root so the prefixed elements written
            // in WriteFutureBk resolve.
            writer.WriteAttributeString("xmlns:xda", "http://schemas.microsoft.com/office/spreadsheetml/2017/dynamicarray");
            writer.WriteAttributeString("xmlns:xlrd", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata");
            // metadataTypes is written even when there are no metas, giving count 0, whereas
            // metadataStrings is skipped entirely when empty.
            WriteMetaTypes(writer);
            WriteMetadataStrings(writer);
            // Two separate passes place every mdxMetadata before every futureMetadata whatever
            // their order in the list; metas ordered [Future, Mdx] still come out as mdxMetadata,
            // then futureMetadata.
            foreach(AbstractMeta meta in settings.metas){
                if(meta.ElementType == MetaInfoType.Mdx)
                {
                    WriteMdxMeta(writer, meta.Mdx);
                }
            }
            foreach (AbstractMeta meta in settings.metas)
            {
                if (meta.ElementType == MetaInfoType.Future)
                {
                    WriteFutureMeta(writer, meta.Future);
                }
            }
            // A null or block-less setting omits its element completely rather than writing count
            // 0.
            if(settings._Cells != null && settings._Cells.Blocks.Count >0){
                WriteValueMeta(writer, settings._Cells, "cellMetadata");
            }
            if (settings._Values != null && settings._Values.Blocks.Count > 0)
            {
                WriteValueMeta(writer, settings._Values, "valueMetadata");
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void WriteMetaTypes(XmlTextWriter writer)
        {
            writer.WriteStartElement("metadataTypes");
            // One metadataType is written per meta of any element type, so this count matches the
            // children written below.
            writer.WriteInnerAttributeString("count", settings.metas.Count);
            foreach (AbstractMeta meta in settings.metas)
            {
                var metaTypeDef = meta.MetaTypeDefinition;
                writer.WriteStartElement("metadataType");
                // Name is omitted when null or empty, and minSupportedVersion is omitted when 0.
                if(!string.IsNullOrEmpty(metaTypeDef.Name))writer.WriteAttributeString("name", metaTypeDef.Name);
                if(metaTypeDef.minSupportedVersion!= 0)writer.WriteInnerAttributeString("minSupportedVersion", metaTypeDef.minSupportedVersion);
                
                // Each capability flag is written as "1" only when true; false flags produce no
                // attribute at all, never "0".
                if(metaTypeDef.IsGhostRow)writer.WriteInnerAttributeString("ghostRow", "1");
                if(metaTypeDef.IsGhostCol)writer.WriteInnerAttributeString("ghostCol", "1");
                if(metaTypeDef.IsEdit)writer.WriteInnerAttributeString("edit", "1");
                if(metaTypeDef.IsDelete)writer.WriteInnerAttributeString("delete", "1");
                if(metaTypeDef.IsCopy)writer.WriteInnerAttributeString("copy", "1");
                if(metaTypeDef.IsPasteAll)writer.WriteInnerAttributeString("pasteAll", "1");
                if(metaTypeDef.IsPasteFormulas)writer.WriteInnerAttributeString("pasteFormulas", "1");
                if(metaTypeDef.IsPasteValues)writer.WriteInnerAttributeString("pasteValues", "1");
                if(metaTypeDef.IsPasteFormats)writer.WriteInnerAttributeString("pasteFormats", "1");
                if(metaTypeDef.IsPasteComments)writer.WriteInnerAttributeString("pasteComments", "1");
                if(metaTypeDef.IsPasteDataValidation)writer.WriteInnerAttributeString("pasteDataValidation", "1");
                if(metaTypeDef.IsPasteBorders)writer.WriteInnerAttributeString("pasteBorders", "1");
                if(metaTypeDef.IsPasteColWidths)writer.WriteInnerAttributeString("pasteColWidths", "1");
                if(metaTypeDef.IsPasteNumberFormats)writer.WriteInnerAttributeString("pasteNumberFormats", "1");

                if(metaTypeDef.IsMerge)writer.WriteInnerAttributeString("merge", "1");
                if(metaTypeDef.IsSplitFirst)writer.WriteInnerAttributeString("splitFirst", "1");
                if(metaTypeDef.IsSplitAll)writer.WriteInnerAttributeString("splitAll", "1");
                if(metaTypeDef.IsRowColShift)writer.WriteInnerAttributeString("rowColShift", "1");
                if(metaTypeDef.IsClearAll)writer.WriteInnerAttributeString("clearAll", "1");
                if(metaTypeDef.IsClearFormats)writer.WriteInnerAttributeString("clearFormats", "1");
                if(metaTypeDef.IsClearContents)writer.WriteInnerAttributeString("clearContents", "1");
                if(metaTypeDef.IsClearComments)writer.WriteInnerAttributeString("clearComments", "1");
                if(metaTypeDef.IsAssign)writer.WriteInnerAttributeString("assign", "1");
                if(metaTypeDef.IsCoerce)writer.WriteInnerAttributeString("coerce", "1");
                if(metaTypeDef.IsAdjust)writer.WriteInnerAttributeString("adjust", "1");
                if(metaTypeDef.IsCellMeta)writer.WriteInnerAttributeString("cellMeta", "1");

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        private void WriteMetadataStrings(XmlTextWriter writer)
        {
            // A null or empty list writes nothing, so no metadataStrings element appears.
            if(settings.Strings == null || settings.Strings.Count == 0)return;
            writer.WriteStartElement("metadataStrings");
            writer.WriteInnerAttributeString("count", settings.Strings.Count); 
            foreach(string str in settings.Strings){
                writer.WriteStartElement("s");
                // Strings are written in list order, one s element each, with the text in the v
                // attribute.
                writer.WriteAttributeString("v", str);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void WriteFutureMeta(XmlTextWriter writer, FutureMeta meta)
        {
            writer.WriteStartElement("futureMetadata");
            // count is taken from Records.Count, which equals the number of bk children the loop
            // writes.
            writer.WriteInnerAttributeString("name", meta.Name);
            writer.WriteInnerAttributeString("count", meta.Records.Count);
            foreach(FutureMetadataRecord rec in meta.Records){
                WriteFutureBk(writer, rec);
            }
            // ExtLst goes through WriteRaw after all bk records, so its content lands last inside
            // futureMetadata.
            writer.WriteRaw(meta.ExtLst);
            writer.WriteEndElement();
        }

        private void WriteFutureBk(XmlTextWriter writer, FutureMetadataRecord record)
        {
            // Each record is wrapped as bk/extLst/ext. The uri attribute written in the switch
            // attaches to ext, and the three closing calls below end ext, extLst and bk in that
            // order.
            writer.WriteStartElement("bk");
            writer.WriteStartElement("extLst");
            writer.WriteStartElement("ext");
            // A record type outside these three cases leaves an empty ext with no uri.
            switch (record.Type)
            {
                case FutureMetadataRecordType.Ext:
                {
                    // The cast depends on record.Type matching the runtime class; a mismatch
                    // throws InvalidCastException.
                    var bkext = (FutureBKExt)record;
                    writer.WriteInnerAttributeString("uri", bkext.Uri);
                    writer.WriteRaw(bkext.Data);
                    break;
                }
                case FutureMetadataRecordType.Rvb:
                {
                    var bkrvb = (FutureRvb)record;
                    // Fixed uri for the rich-value block; the record's Value goes into the i
                    // attribute of xlrd:rvb.
                    writer.WriteInnerAttributeString("uri", "{3e2802c4-a4d2-4d8b-9148-e3be6c30e623}");
                    writer.WriteStartElement("xlrd:rvb");
                    writer.WriteInnerAttributeString("i", bkrvb.Value);
                    writer.WriteEndElement();
                    break;
                }
                case FutureMetadataRecordType.DynamicArray :
                {
                    var bkrvb = (FutureDynamicArrayProperties)record;
                    writer.WriteInnerAttributeString("uri", "{bdbb8cdc-fa1e-496e-a857-3c3f30c029c3}");
                    writer.WriteStartElement("xda:dynamicArrayProperties");
                    // Unlike the metadataType flags, both dynamic-array flags are always written,
                    // as "1" or "0".
                    writer.WriteInnerAttributeString("fDynamic", bkrvb.IsDynamic ? "1" : "0");
                    writer.WriteInnerAttributeString("fCollapsed", bkrvb.IsCollapsed ? "1" : "0");
                    writer.WriteEndElement();
                    break;
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void WriteMdxMeta(XmlTextWriter writer, MdxMeta meta)
        {
            writer.WriteStartElement("mdxMetadata");
            writer.WriteInnerAttributeString("count", meta.Records.Count);
            foreach(MdxMetaRecord record in meta.Records){
                writer.WriteStartElement("mdx");
                // Each mdx element always carries n (the connection name index) and f (the cube
                // function tag converted to its string form).
                writer.WriteInnerAttributeString("n", record.ConnectionNameIndex);
                writer.WriteInnerAttributeString("f", MdxMetaRecord.ToTagFnMdxTypeString(record.CubeFunctionTag));
                // Record types outside these four cases leave mdx with only its n and f
                // attributes.
                switch (record.Type)
                {
                    case MdxMetaRecordType.SetType:
                        WriteMs(writer, (MdxSetMetaRecord)record);
                        break;
                    case MdxMetaRecordType.KPI:
                        WriteKpi(writer, (MdxKpiMetaRecord)record);
                        break;
                    case MdxMetaRecordType.Tuple:
                        WriteTuple(writer, (MdxTupleMetaRecord)record);
                        break;
                    case MdxMetaRecordType.MemberProperty:
                        WriteMemberProperty(writer, (MdxPropertyMetaRecord)record);
                        break;
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            
        }
        private void WriteTuple(XmlTextWriter writer, MdxTupleMetaRecord record)
        {
            writer.WriteStartElement("t");
            // c is omitted when the count is 0, and ct is omitted when the currency format is
            // null.
            if(record.MemberIndexCount != 0)writer.WriteInnerAttributeString("c", record.MemberIndexCount);
            if(record.CurrencyNumberFormat != null)writer.WriteAttributeString("ct", record.CurrencyNumberFormat);
            // The number format index goes to si when it refers into metadataStrings and to fi
            // otherwise; for example, an in-strings index of 3 yields si="3". Nothing is written
            // when formatting is not applied.
            if(record.IsNumberFormattingApplied){
                if(record.IsNumberFormatInMetaStrings){
                    writer.WriteInnerAttributeString("si", record.NumberFormatIndex);
                }else{
                    writer.WriteInnerAttributeString("fi", record.NumberFormatIndex);
                }
            }
            // bc and fc are formatted through PalFormatter.IntToStrX8 and are written only when
            // their applied flags are set.
            if(record.IsBackColorApplied)writer.WriteInnerAttributeString("bc", Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX8(record.bc));
            if(record.IsForeColorApplied)writer.WriteInnerAttributeString("fc", Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX8(record.fc));
            if(record.IsItalicApplied)writer.WriteInnerAttributeString("i", "1");
            if(record.IsUnderlineApplied)writer.WriteInnerAttributeString("u", "1");
            if(record.IsStrikethroughApplied)writer.WriteInnerAttributeString("st", "1");
            if(record.IsBoldApplied)writer.WriteInnerAttributeString("b", "1");
            // Member name indices follow as n child elements once all attributes of t are written.
            WriteNameIndices(writer, record.nameIndices);
            writer.WriteEndElement();
        }
        private void WriteKpi(XmlTextWriter writer, MdxKpiMetaRecord record)
        {
            writer.WriteStartElement("k");
            // All three KPI attributes are written unconditionally; p is the KPI property
            // converted to its string form.
            writer.WriteInnerAttributeString("n", record.UniqueNameIndex);
            writer.WriteInnerAttributeString("np", record.KPIIndex);
            writer.WriteInnerAttributeString("p", MdxMetaRecord.ToMdxKpiPropertyString(record.KPIProperty));
            writer.WriteEndElement();
        }

        private void WriteMemberProperty(XmlTextWriter writer, MdxPropertyMetaRecord record)
        {
            writer.WriteStartElement("p");
            // The member unique-name index and the property-name index are both written on every p
            // element.
            writer.WriteInnerAttributeString("n", record.MemberUniqueNameIndex);
            writer.WriteInnerAttributeString("np", record.PropertyNameIndex);
            writer.WriteEndElement();
        }
        private void WriteMs(XmlTextWriter writer, MdxSetMetaRecord record)
        {
            writer.WriteStartElement("ms");
            // ns and c are always written, while o appears only when OrderType is not None.
            writer.WriteInnerAttributeString("ns", record.stringRefIndex);
            writer.WriteInnerAttributeString("c", record.CountOfSortNumbers);
            if(record.OrderType != Metas.OrderType.None)writer.WriteInnerAttributeString("o", MdxMetaRecord.ToMDXSetOrderTypeString(record.OrderType));
            WriteNameIndices(writer, record.nameIndices);
            writer.WriteEndElement();
        }

        private void WriteNameIndices(XmlTextWriter writer, List<MemberUniqueNameIndex> indices)
        {
            // A null or empty list writes no n children, leaving the parent element
            // attribute-only.
            if(indices == null || indices.Count == 0) return;
            foreach(MemberUniqueNameIndex index in indices){
                writer.WriteStartElement("n");
                writer.WriteInnerAttributeString("x", index.Index);
                // s="1" is added only for indices flagged IsSet. Other indices write x
                // alone.
                if (index.IsSet) {
                    writer.WriteInnerAttributeString("s", "1");
                }
                writer.WriteEndElement();
            }
        }
        private void WriteValueMeta(XmlTextWriter writer, ValueMetaSetting meta, string name)
        {
            // The name parameter selects cellMetadata or valueMetadata; both share this layout.
            writer.WriteStartElement(name);
            writer.WriteInnerAttributeString("count", meta.Blocks.Count);
            // Each block becomes a bk, and each reference inside it becomes an rc with t =
            // TypeIndex and v = ValueIndex. For example, blocks [[(1,0)], [(1,1),(2,0)]] give
            // count="2", a first bk with one rc and a second bk with two.
            foreach(List<MetaRecordRef> list in meta.Blocks){
                writer.WriteStartElement("bk");
                foreach(MetaRecordRef record in list){
                    writer.WriteStartElement("rc");
                    writer.WriteInnerAttributeString("t", record.TypeIndex);
                    writer.WriteInnerAttributeString("v", record.ValueIndex);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
