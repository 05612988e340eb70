/*
 * Serialises the workbook's metadata settings into one binary zip entry as a sequence of records:
 * an opening header, the metadata type list, the optional metadata strings, each type's own
 * records, then cell and value metadata blocks, and a closing header. Write is the only entry
 * point and fixes that order. Each private writer emits a begin record, its children and an end
 * record, some through record classes and some as hand-built byte arrays. Every count and list
 * comes from the MetaSettings given to the constructor.
 */
using Aspose.Cells.Metas;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbMetaWriter : XlsbEntryWriter
    {
        private DataExpWhole _expData;
        /// <summary>
        /// Source of every list and count that the methods below write.
        /// </summary>
        private MetaSettings settings;
        internal XlsbMetaWriter(DataExpWhole data, MetaSettings ss)
        {
            _expData = data;
            settings = ss;
        }

        /// <summary>
        /// Opens the entry named by the base class, then writes in a fixed order: header 332, type
        /// list, strings, per-type records in settings.metas order, cell blocks, value blocks, and
        /// finally 333, the id XlsbMetadataReader.Read stops on.
        /// </summary>
        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(EntryName, stream);

            XlsbRecord.WriteHeaderRecord(332, stream);

            WriteMetaTypes(stream);

            WriteMetadataStrings(stream);

            // Every entry whose ElementType is not Mdx is cast to FutureMeta, so the list is
            // expected to hold only these two kinds.
            foreach (var meta in settings.metas)
            {
                if (meta.ElementType == MetaInfoType.Mdx)
                {
                    WriteMdxMetadata((MdxMeta)meta, stream);
                }
                else
                {
                    WriteFutureMetadata((FutureMeta)meta, stream);
                }
            }

            // A null or empty block set writes no section at all, not even a begin/end pair; cell
            // blocks always precede value blocks.
            if (settings._Cells != null && settings._Cells.Blocks.Count > 0)
            {
                WriteValueMetadata(settings._Cells, true, stream);
            }

            if (settings._Values != null && settings._Values.Blocks.Count > 0)
            {
                WriteValueMetadata(settings._Values, false, stream);
            }
            XlsbRecord.WriteHeaderRecord(333, stream);
        }

        private void WriteMetaTypes(ZipOutputStream stream)
        {
            // The 4-byte count equals settings.metas.Count, which matches the one type record
            // written per meta below; with no metas the section is still written with count 0.
            XlsbRecord.WriteBeginCountRecord(334, settings.metas.Count, 4, stream);
            foreach (var meta in settings.metas)
            {
                BrtMdtinfoRecord mdtinfoRecord = new BrtMdtinfoRecord(meta.MetaTypeDefinition);
                mdtinfoRecord.WriteRecord(stream);
            }
            XlsbRecord.WriteHeaderRecord(336, stream);

        }

        private void WriteMetadataStrings(ZipOutputStream stream)
        {
            // Without strings the whole section, including its begin and end records, is omitted.
            if (settings.Strings == null || settings.Strings.Count == 0) return;

            XlsbRecord.WriteBeginCountRecord(380, settings.Strings.Count, 4, stream);

            foreach (var str in settings.Strings)
            {
                // Each string becomes its own record with id 59, which the reader turns back into
                // one list entry.
                XlsbRecord.WriteXLWideStringRecord(59, str, stream);
            }

            XlsbRecord.WriteHeaderRecord(381, stream);
        }

        private void WriteMdxMetadata(MdxMeta meta, ZipOutputStream stream)
        {
            // The count equals the number of MDX records; each record is framed by a fixed begin
            // block and a closing record 55.
            XlsbRecord.WriteBeginCountRecord(372, meta.Records.Count, 4, stream);

            foreach (var mdx in meta.Records)
            {
                // Ten-byte block whose first two bytes are constant; bytes 2 to 5 take
                // ConnectionNameIndex, byte 6 the low byte of CubeFunctionTag, and the rest stay
                // zero. A fresh array per record keeps earlier values out.
                byte[] b = new byte[10] { 54, 8, 0, 0, 0, 0, 0, 0, 0, 0 };
                Array.Copy(BitConverter.GetBytes(mdx.ConnectionNameIndex), 0, b, 2, 4);
                b[6] = (byte)mdx.CubeFunctionTag;
                stream.Write(b, 0, b.Length);

                switch (mdx.Type)
                {
                    case Metas.MdxMetaRecordType.SetType:
                        {
                            var set = (Metas.MdxSetMetaRecord)mdx;
                            BrtBeginMdxSetRecord breord = new BrtBeginMdxSetRecord(set);
                            breord.WriteRecord(stream);
                            // Member name entries are optional; a null or empty list writes none,
                            // and the set is still closed with 375.
                            if (set.nameIndices != null && set.nameIndices.Count > 0)
                            {
                                foreach (var nameIdx in set.nameIndices)
                                {
                                    var mbrRecord = new BrtMdxMbrIstrRecord(nameIdx);
                                    mbrRecord.WriteRecord(stream);
                                }
                            }
                            XlsbRecord.WriteHeaderRecord(375, stream);
                        }

                        break;
                    case Metas.MdxMetaRecordType.Tuple:
                        {
                            var tuple = (Metas.MdxTupleMetaRecord)mdx;
                            BrtBeginMdxTupleRecord breord = new BrtBeginMdxTupleRecord(tuple);
                            breord.WriteRecord(stream);
                            if (tuple.nameIndices != null && tuple.nameIndices.Count > 0)
                            {
                                foreach (var nameIdx in tuple.nameIndices)
                                {
                                    var mbrRecord = new BrtMdxMbrIstrRecord(nameIdx);
                                    mbrRecord.WriteRecord(stream);
                                }
                            }
                            // Tuples close with 57; the reader's tuple loop also stops on 57.
                            XlsbRecord.WriteHeaderRecord(57, stream);
                        }
                        break;
                    case Metas.MdxMetaRecordType.KPI:
                        BrtBeginMdxKPIRecord kpiRecord = new BrtBeginMdxKPIRecord((Metas.MdxKpiMetaRecord)mdx);
                        kpiRecord.WriteRecord(stream);
                        XlsbRecord.WriteHeaderRecord(379, stream);
                        break;
                    case Metas.MdxMetaRecordType.MemberProperty:
                        BrtBeginMdxMbrPropRecord mbrProRecord = new BrtBeginMdxMbrPropRecord((Metas.MdxPropertyMetaRecord)mdx);
                        mbrProRecord.WriteRecord(stream);
                        XlsbRecord.WriteHeaderRecord(377, stream);
                        break;
                    // An unrecognised type writes nothing between the begin block and record 55.
                    default:
                        //not support
                        break;
                }
                XlsbRecord.WriteHeaderRecord(55, stream);
            }

            XlsbRecord.WriteHeaderRecord(373, stream);
        }

        private void WriteFutureMetadata(FutureMeta meta, ZipOutputStream stream)
        {
            var fmd = new BrtBeginEsfmdRecord(meta);
            fmd.WriteRecord(stream);

            foreach (var rec in meta.Records)
            {
                // Each future record is wrapped with 52 before it and 36 then 53 after it,
                // whatever its type.
                XlsbRecord.WriteHeaderRecord(52, stream);
                // Byte 2 is set per type: 1 for Rvb, 2 for DynamicArray, and left 0 for any other
                // type such as Ext.
                byte[] b = new byte[6] { 35, 4, 0, 0, 2, 0 };
                switch (rec.Type)
                {
                    case FutureMetadataRecordType.Rvb:
                        b[2] = 1;
                        break;
                    case FutureMetadataRecordType.DynamicArray:
                        b[2] = 2;
                        break;
                }
                stream.Write(b, 0, b.Length);
                switch (rec.Type)
                {
                    case FutureMetadataRecordType.Rvb:
                        FutureRvb fRvb = (FutureRvb)rec;
                        XlsbRecord.WriteHeaderRecord(5002, stream);
                        // The Rvb value's four bytes go into positions 7 to 10 of this eleven-byte
                        // block.
                        byte[] fb = { 139, 39, 8, 0, 0, 0, 0, 0, 0, 0, 0 };
                        Array.Copy(BitConverter.GetBytes(fRvb.Value), 0, fb, 7, 4);
                        stream.Write(fb, 0, fb.Length);
                        break;
                    case FutureMetadataRecordType.DynamicArray:
                        FutureDynamicArrayProperties aar = (FutureDynamicArrayProperties)rec;
                        XlsbRecord.WriteHeaderRecord(4096, stream);
                        // Bytes 3 and 4 become 1 when the array is dynamic or collapsed and stay 0
                        // otherwise.
                        byte[] aab = { 129, 32, 2, 0, 0 };
                        if (aar.IsDynamic) aab[3] = 1;
                        if (aar.IsCollapsed) aab[4] = 1;
                        stream.Write(aab, 0, aab.Length);
                        break;
                    case FutureMetadataRecordType.Ext:
                        break;
                }
                XlsbRecord.WriteHeaderRecord(36, stream);
                XlsbRecord.WriteHeaderRecord(53, stream);
            }
            XlsbRecord.WriteHeaderRecord(340, stream);
        }

        private void WriteValueMetadata(ValueMetaSetting valueMeta, bool isCM, ZipOutputStream stream)
        {
            // Begin block built inline: bytes 3 to 6 take the block count and byte 7 marks the
            // kind, 1 for cell metadata and 0 for value metadata.
            byte[] b = new byte[11] { 0xd1, 0x02, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            b[7] = (byte)(isCM ? 1 : 0);
            Array.Copy(BitConverter.GetBytes(valueMeta.Blocks.Count), 0, b, 3, 4);
            stream.Write(b, 0, b.Length);
            // One BrtMdbRecord per block, so the count above matches; three blocks give count 3
            // and three records before 338.
            foreach (var item in valueMeta.Blocks)
            {
                var mbd = new BrtMdbRecord(item);
                mbd.WriteRecord(stream);
            }
            XlsbRecord.WriteHeaderRecord(338, stream);
        }
    }

}
