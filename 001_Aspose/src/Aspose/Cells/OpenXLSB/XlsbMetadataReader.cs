/*
 * Parses the binary metadata part of a workbook and fills the workbook's shared MetaSettings with
 * metadata types, strings, MDX records, future metadata and cell and value blocks. Read walks the
 * top-level records and hands each known begin record to a nested reader. Each nested reader
 * consumes its begin payload, loops over child ids, skips unknown records by their size, and
 * returns on its own end id. All methods share the binary reader, the current id and the current
 * payload as fields. The MDX section looks up the type named XLMDX; the future-metadata section
 * looks up its owner by name.
 */
using Aspose.Cells.Metas;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// 读取metadata.bin文件
    /// </summary>
    class XlsbMetadataReader
    {
        private XlsbReader xlsbReader;
        /// <summary>
        /// 读取二进制流
        /// </summary>
        private XlsbBinaryReader reader;
        /// <summary>
        /// Shared scratch state: id and recordData are overwritten by every nested reader, so after
        /// a call returns they hold the last record read, not the caller's.
        /// </summary>
        private int id;
        private byte[] recordData;
        private MetaSettings metaSettings;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="reader">xlsb reader</param>
        internal XlsbMetadataReader(XlsbReader reader)
        {
            xlsbReader = reader;
            // Results go straight into the workbook's MetaSettings; the lists there are appended
            // to, not replaced.
            metaSettings = reader._workbook.Worksheets.MetaSettings;
        }

        /// <summary>
        /// 读取字节数组
        /// </summary>
        /// <param name="binaryReader">二进制数组</param>
        internal void Read(XlsbBinaryReader binaryReader)
        {

            // Kept in a field so every private method reads from the same stream position.
            reader = binaryReader;
            while (true)
            {
                id = reader.ReadRecordId();
                // Known begin records go to their handlers, 333 ends the part, and anything else
                // is skipped by reading its size and seeking past it. Type records (335) are
                // handled one at a time here, so the records around them fall into the default
                // branch.
                switch (id)
                {
                    case 335:
                        ReadBrtMdtinfo();
                        break;
                    case 380:
                        ReadBrtBeginEsstr();
                        break;
                    case 372:
                        ReadBrtBeginEsmdx();
                        break;
                    case 339:
                        ReadBrtBeginEsfmd();
                        break;
                    case 337:
                        ReadBrtBeginEsmdb();
                        break;
                    case 333:
                        // Each end handler steps one byte past the end id before returning; every
                        // nested loop below uses the same pattern.
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        private void ReadBrtBeginEsstr()
        {
            // The begin payload is read only to advance the stream; strings are collected until
            // 381, whatever count it holds.
            recordData = reader.ReadRecordData();
            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case 59:
                        recordData = reader.ReadRecordData();
                        // The list is created on the first string, so Strings stays null when the
                        // section has none.
                        if(metaSettings.Strings == null) metaSettings.Strings = new System.Collections.Generic.List<string>();
                        metaSettings.Strings.Add(XlsbHelper.ReadString(recordData, 0));
                        break;
                    case 381:
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        private void ReadBrtBeginEsmdx()
        {
            recordData = reader.ReadRecordData();
            // All MDX records go into the meta registered under XLMDX; the cast assumes that
            // lookup yields an MdxMeta.
            MdxMeta mdxMeta = (MdxMeta)metaSettings.GetMetaByName("XLMDX");
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 54:  //BrtBeginMdx
                        BrtBeginMdx(mdxMeta);
                        break;
                    case 373: // BrtEndMdx
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads one MDX entry: the connection index at offset 0 and the function type at offset 4
        /// of the begin payload go into whichever child record follows, and record 55 commits it.
        /// </summary>
        private void BrtBeginMdx(MdxMeta meta)
        {
            recordData = reader.ReadRecordData();
            int connectionNameIdx = BitConverter.ToInt32(recordData, 0);
            TagFnMdxType fnType = (TagFnMdxType)BitConverter.ToInt32(recordData, 4);
            // If several child begin records appear, the last one wins; if none does, record stays
            // null and nothing is added.
            MdxMetaRecord record = null;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 374: //BrtBeginMdxSet
                        MdxSetMetaRecord setRecord = new MdxSetMetaRecord(fnType, connectionNameIdx);
                        record = setRecord;
                        ReadBrtBeginMdxSet(setRecord);
                        break;
                    case 376://BrtBeginMdxMbrProp
                        MdxPropertyMetaRecord propertyRecord = new MdxPropertyMetaRecord(fnType, connectionNameIdx);
                        record = propertyRecord;
                        ReadBrtBeginMdxMbrProp(propertyRecord);
                        break;

                    case 378://BrtBeginMdxKPI
                        MdxKpiMetaRecord kpiRecord = new MdxKpiMetaRecord(fnType, connectionNameIdx);
                        record = kpiRecord;
                        ReadBrtBeginMdxKPI(kpiRecord);
                        break;
                    case 56: //BrtBeginMdxTuple
                        MdxTupleMetaRecord tupleRecord = new MdxTupleMetaRecord(fnType, connectionNameIdx);
                        record = tupleRecord;
                        ReadBrtBeginMdxTuple(tupleRecord);
                        break;
                    case 55:
                        //add record
                        if (record != null)
                        {
                            meta.Records.Add(record);
                        }
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }

        }

        /// <summary>
        /// Member and property name indices come from offsets 0 and 4; all children are skipped
        /// until 377.
        /// </summary>
        private void ReadBrtBeginMdxMbrProp(MdxPropertyMetaRecord record)
        {
            recordData = reader.ReadRecordData();
            record.MemberUniqueNameIndex = BitConverter.ToInt32(recordData, 0);
            record.PropertyNameIndex = BitConverter.ToInt32(recordData, 4);
            while (true)
            {
                id = reader.ReadRecordId();
                int len;
                switch (id)
                {
                    case 377: //BrtEndMdxMbrProp
                        reader.Seek(1);
                        return;
                    default:
                        len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        /// <summary>
        /// KPI index, KPI property and unique name index sit at offsets 0, 4 and 8; children are
        /// skipped until 379.
        /// </summary>
        private void ReadBrtBeginMdxKPI(MdxKpiMetaRecord record)
        {
            recordData = reader.ReadRecordData();
            record.KPIIndex = BitConverter.ToInt32(recordData, 0);
            record.KPIProperty = (MdxKpiPropertyType)BitConverter.ToInt32(recordData, 4);
            record.UniqueNameIndex = BitConverter.ToInt32(recordData, 8);
            while (true)
            {
                id = reader.ReadRecordId();
                int len;
                switch (id)
                {
                    case 379: //BrtEndMdxKPI
                        reader.Seek(1);
                        return;
                    default:
                        len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        private void ReadBrtBeginMdxTuple(MdxTupleMetaRecord record)
        {
            recordData = reader.ReadRecordData();
            // Three 32-bit values at offsets 0, 4 and 8, then a 16-bit option at 12, assigned
            // before the formatting checks below read the record's flags.
            record.MemberIndexCount = BitConverter.ToInt32(recordData, 0);
            record.bc = BitConverter.ToInt32(recordData, 4);
            record.fc = BitConverter.ToInt32(recordData, 8);
            record.option = BitConverter.ToInt16(recordData, 12);
            // A format is read only when formatting applies: a currency format string starting at
            // offset 14, otherwise a 16-bit index at offset 18.
            if (record.IsNumberFormattingApplied)
            {
                if (record.IsCurrencyFormatting)
                {
                    record.CurrencyNumberFormat = XlsbHelper.ReadString(recordData, 14);
                }
                else
                {
                    record.NumberFormatIndex = BitConverter.ToInt16(recordData, 18);
                }
            }

            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 58:
                        var idxSet = ReadBrtMdxMbrIstr();
                        // The list is created on the first member entry, so a tuple without
                        // entries keeps nameIndices null; the writer checks for null too.
                        if (record.nameIndices == null)
                        {
                            record.nameIndices = new System.Collections.Generic.List<MemberUniqueNameIndex>();
                        }
                        record.nameIndices.Add(idxSet);

                        break;
                    case 57:
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }

        }

        /// <summary>
        /// String reference index, order type and sort-number count come from offsets 0, 4 and 8,
        /// then member entries (58) are collected until 375.
        /// </summary>
        private void ReadBrtBeginMdxSet(MdxSetMetaRecord record)
        {
            recordData = reader.ReadRecordData();
            record.stringRefIndex = BitConverter.ToInt32(recordData, 0);
            record.OrderType = (MDXSetOrderType)BitConverter.ToInt32(recordData, 4);
            record.CountOfSortNumbers = BitConverter.ToInt32(recordData, 8);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 58:
                        var idxSet = ReadBrtMdxMbrIstr();
                        if (record.nameIndices == null)
                        {
                            record.nameIndices = new System.Collections.Generic.List<MemberUniqueNameIndex>();
                        }
                        record.nameIndices.Add(idxSet);
                        break;
                    case 375:
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        /// <summary>
        /// A 32-bit index at offset 0 and a set flag in the lowest bit of byte 4: byte 4 equal to 3
        /// gives IsSet true, 2 gives false.
        /// </summary>
        private MemberUniqueNameIndex ReadBrtMdxMbrIstr()
        {
            recordData = reader.ReadRecordData();
            MemberUniqueNameIndex idxSet = new MemberUniqueNameIndex();
            idxSet.Index = BitConverter.ToInt32(recordData, 0);
            idxSet.IsSet = ((recordData[4]) & 1) != 0;

            return idxSet;
        }


        /// <summary>
        /// Reads one block section and picks its target from byte 4 of the begin payload: 1 sends
        /// the blocks to CellsMeta, any other value to ValueMeta.
        /// </summary>
        private void ReadBrtBeginEsmdb()
        {
            recordData = reader.ReadRecordData();
            ValueMetaSetting multiDataBlock;

            if (recordData[4] == 1)
            {
                multiDataBlock = metaSettings.CellsMeta;
            }
            else
            {
                multiDataBlock = metaSettings.ValueMeta;
            }
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 51:
                        recordData = reader.ReadRecordData();
                        // Each block record holds a 32-bit count followed by that many pairs of
                        // 32-bit type and value indices; with count 2, the pairs are read at
                        // offsets 4/8 and 12/16 and readPos ends at 20.
                        int mdeCount = BitConverter.ToInt32(recordData, 0);
                        System.Collections.Generic.List<MetaRecordRef> list = new System.Collections.Generic.List<MetaRecordRef>();
                        int readPos = 4;
                        for (int mdeI = 0; mdeI < mdeCount; mdeI++)
                        {
                            MetaRecordRef mdeRef = new MetaRecordRef();
                            mdeRef.TypeIndex = BitConverter.ToInt32(recordData, readPos);
                            mdeRef.ValueIndex = BitConverter.ToInt32(recordData, readPos + 4);
                            readPos += 8;
                            list.Add(mdeRef);
                        }
                        // Blocks with no entries are dropped, so a count of 0 adds nothing.
                        if (list.Count > 0) multiDataBlock.Blocks.Add(list);
                        break;
                    case 338:
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        /// <summary>
        /// Each type record adds one meta, so the order of metas follows the order the types appear
        /// in the file.
        /// </summary>
        private void ReadBrtMdtinfo()
        {
            recordData = reader.ReadRecordData();
            // Option at offset 0, minimum supported version at 4, name from offset 8; GetString
            // advances readPos past the name.
            int option = BitConverter.ToInt32(recordData, 0);
            int supportedVersion = BitConverter.ToInt32(recordData, 4);
            int readPos = 8;
            string name = XlsbHelper.GetString(recordData, ref readPos);
            // AbstractMeta.Create builds the meta from the name, then its type definition receives
            // the raw name, option and version.
            AbstractMeta meta = AbstractMeta.Create(name);
            metaSettings.metas.Add(meta);
            MetaTypeDefinition mtd = meta.MetaTypeDefinition;
            mtd.Name = name;
            mtd.option = option;
            mtd.minSupportedVersion = supportedVersion;

        }

        private void ReadBrtBeginEsfmd()
        {
            recordData = reader.ReadRecordData();
            int readPos = 4;
            // The owner is looked up by the name that starts at offset 4; every fmd record (52) in
            // the section goes into that meta's Future list.
            string name = XlsbHelper.GetString(recordData, ref readPos);
            AbstractMeta meta = metaSettings.GetMetaByName(name);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 52:
                        ReadBrtBeginFmd(meta.Future);
                        break;
                    case 340:
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }

        private void ReadBrtBeginFmd(FutureMeta future)
        {
            // Only the last recognised child survives: 4097 yields dynamic-array flags, 5003 an
            // Rvb value, and 53 adds whichever was read, or nothing if neither appeared.
            FutureMetadataRecord fmdRecord = null;
            recordData = reader.ReadRecordData();
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 4097:
                        recordData = reader.ReadRecordData();
                        FutureDynamicArrayProperties dynamic = new FutureDynamicArrayProperties();
                        // A flag is true only when its byte is exactly 1; any other non-zero value
                        // reads as false.
                        dynamic.IsDynamic = (recordData[0] == 1);
                        dynamic.IsCollapsed = (recordData[1] == 1);
                        fmdRecord = dynamic;
                        break;
                    case 5003:
                        recordData = reader.ReadRecordData();
                        // The Rvb value is the 32-bit integer at offset 4; the first four bytes
                        // are not read.
                        FutureRvb rvb = new FutureRvb(BitConverter.ToInt32(recordData, 4));
                        fmdRecord = rvb;
                        break;
                    case 53:
                        if (fmdRecord != null)
                            future.Records.Add(fmdRecord);
                        reader.Seek(1);
                        return;
                    default:
                        int len = reader.ReadRecordSize();
                        reader.Seek(len);
                        break;
                }
            }
        }
    }
}
