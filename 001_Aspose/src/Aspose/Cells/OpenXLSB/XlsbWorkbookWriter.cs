/*
 * Serializes the workbook part of an XLSB package into a zip entry as a flat sequence of binary
 * records. Write fixes the order of every section and calls private helpers one by one, and each
 * helper reads only from the DataExpWhole given to the constructor. Many optional sections are
 * wrapped as a block: an FRT begin record, the content, then a header record with id 36 that
 * closes it. Most helpers write nothing when their source is null or empty. Book views, bundled
 * sheets and externals always emit their begin and end records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using System.Collections;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.DataModels;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Writer for the workbook entry, driven entirely through Write; it keeps no state besides the
    /// export data it was built with.
    /// </summary>
    internal class XlsbWorkbookWriter : XlsbEntryWriter
    {
        [CXXRawPointerMember]

        private DataExpWhole workbookInfo;

        internal XlsbWorkbookWriter(DataExpWhole workbookInfo)
        {
            this.workbookInfo = workbookInfo;
        }

        internal override void Write(ZipOutputStream stream)
        {
            // The entry is initialized before any record so that all the records below go into
            // this entry of the zip stream.
            PalXmlStreamUtil.InitEntry(EntryName, stream);
            XlsbRecord brtBeginBook = new XlsbRecord(131);
            brtBeginBook.WriteRecord(stream);
            XlsbFileVersionRecord version = new XlsbFileVersionRecord();
            version.WriteRecord(stream);
            WriteProtection wp = this.workbookInfo.Workbook.Settings._WriteProtection;
            // File-sharing records are written only when write protection exists and has file
            // sharing. The ISO variant comes first, and only when an algorithm name is set; the
            // plain file-sharing record follows in either case.
            if (wp != null && wp.HasFileSharing)
            {
                if (wp._AlgorithmInfo != null && wp.AlgorithmInfo.AlgorithmName != null)
                {
                    XlsbRecord brtFileSharingIso = new BrtFileSharingIsoRecord(wp);
                    brtFileSharingIso.WriteRecord(stream);
                }
                BrtFileSharingRecord brtFileSharing = new BrtFileSharingRecord(wp);
                brtFileSharing.WriteRecord(stream);
            }
            XlsbWbPropRecord wbPr = new XlsbWbPropRecord();
            wbPr.SetWorkbook(this.workbookInfo.Workbook);
            wbPr.WriteRecord(stream);
            // The order of these calls is the order of the records in the part. A new section must
            // be inserted at its place relative to its neighbours, not appended.
            this.WriteBrtAC(stream);
            this.WriteWorkbookProtection(stream);
            this.WriteBookViews(stream);
            this.WriteBundleShs(stream);
            this.WriteUserBookViews(stream);
            this.WriteExternals(stream);
            this.WriteNames(stream);
            // The calculation properties come after the externals and the defined names.
            BrtCalcPropRecord calcPr = new BrtCalcPropRecord(this.workbookInfo.Workbook.Settings);
            calcPr.WriteRecord(stream);
            this.WritePivotCaches(stream);
            this.WriteSlicerCachesPivotCacheId(stream);
            this.WriteSlicerCacheIds(stream);
            this.WriteWbProp14(stream);
            this.WriteTimelineCacheIds(stream);
            this.WriteDataModel(stream);
            this.WriteWorkbookPr15(stream);
            this.WriteCalcFeatures(stream);
            // Closes the record stream begun with the begin-book record, so it must stay last.
            XlsbRecord brtEndBook = new XlsbRecord(132);
            brtEndBook.WriteRecord(stream);
        }

        /// <summary>
        /// Writes a one-record block only when the workbook needs version-15 properties. The
        /// begin-count record carries 1 when chartTrackingRefBase is set and 0 otherwise.
        /// </summary>
        private void WriteWorkbookPr15(Stream stream)
        {
            WorkbookSettings setting = this.workbookInfo.Workbook.Settings;
            if (!ExtUriUtil.HasWorkbookPr15(this.workbookInfo.Workbook))
                return;
            // The FRT begin record takes the same two byte arguments as the data-model block,
            // while the version-14 block uses the default constructor.
            XlsbBrtFRTBeginRecord frtRecord = new XlsbBrtFRTBeginRecord((byte)3, (byte)15);
            frtRecord.WriteRecord(stream);
            XlsbRecord.WriteBeginCountRecord(2091, setting.chartTrackingRefBase ? 1 : 0, 1, stream);
            XlsbRecord.WriteHeaderRecord(36, stream);
        }

        /// <summary>
        /// Emits the version-14 workbook properties as a single record between an FRT begin record
        /// and the id-36 closer, and writes nothing when HasWorkbookPr14 is false.
        /// </summary>
        private void WriteWbProp14(Stream stream)
        {
            WorkbookSettings setting = this.workbookInfo.Workbook.Settings;
            if (!ExtUriUtil.HasWorkbookPr14(this.workbookInfo.Workbook))
                return;
            XlsbBrtFRTBeginRecord frtRecord = new XlsbBrtFRTBeginRecord();
            frtRecord.WriteRecord(stream);
            BrtWbProp14Record record = new BrtWbProp14Record(setting);
            record.WriteRecord(stream);
            XlsbRecord.WriteHeaderRecord(36, stream);
        }

        /// <summary>
        /// Writes the data-model block, and skips it entirely when the model is null or when
        /// tables, relationships and time groupings are all empty. For example, a model with two
        /// tables and nothing else gives the FRT begin record, 2121, 2123, two table records, 2124,
        /// then 2122 and 36.
        /// </summary>
        private void WriteDataModel(Stream stream)
        {
            DataModel dataModel = this.workbookInfo.Workbook._dataModel;
            if (dataModel == null)
                return;
            ModelTimeGroupingCollection timeGroupings = dataModel.modelTimeGroupings;
            // A null time-grouping collection counts the same as an empty one.
            bool timeGroupingsEmpty = timeGroupings == null || timeGroupings.Count <= 0;
            if (dataModel.Tables.Count <= 0 && dataModel.Relationships.Count <= 0 && timeGroupingsEmpty)
                return;
            XlsbBrtFRTBeginRecord frtRecord = new XlsbBrtFRTBeginRecord((byte)3, (byte)15);
            frtRecord.WriteRecord(stream);
            XlsbRecord.WriteBeginCountRecord(2121, 5, 1, stream);
            // Each non-empty list gets its own begin/end pair, and empty lists leave no records at
            // all.
            if (dataModel.Tables.Count > 0)
            {
                XlsbRecord.WriteHeaderRecord(2123, stream);
                foreach (DataModelTable table in dataModel.Tables)
                {
                    BrtModelTableRecord record = new BrtModelTableRecord(table);
                    record.WriteRecord(stream);
                }
                XlsbRecord.WriteHeaderRecord(2124, stream);
            }
            if (dataModel.Relationships.Count > 0)
            {
                XlsbRecord.WriteHeaderRecord(2126, stream);
                foreach (DataModelRelationship relationship in dataModel.Relationships)
                {
                    BrtModelRelationshipRecord record = new BrtModelRelationshipRecord(relationship);
                    record.WriteRecord(stream);
                }
                XlsbRecord.WriteHeaderRecord(2127, stream);
            }
            // Time groupings sit in a nested FRT block with different bytes, and that block has
            // its own id-36 closer before the outer 2122 and 36.
            if (timeGroupings != null && timeGroupings.Count > 0)
            {
                frtRecord = new XlsbBrtFRTBeginRecord((byte)0, (byte)16);
                frtRecord.WriteRecord(stream);
                XlsbRecord.WriteHeaderRecord(2137, stream);
                // Each grouping writes its begin record, then one record per calculated column in
                // order, and finally its own 2140 closer.
                foreach (ModelTimeGrouping grouping in timeGroupings)
                {
                    BrtBeginModelTimeGroupingRecord record = new BrtBeginModelTimeGroupingRecord(grouping);
                    record.WriteRecord(stream);
                    foreach (ModelCalculatedTimeColumn calculatedColumn in grouping.columns)
                    {
                        BrtModelTimeGroupingCalcColRecord calcColRecord = new BrtModelTimeGroupingCalcColRecord(calculatedColumn);
                        calcColRecord.WriteRecord(stream);
                    }
                    XlsbRecord.WriteHeaderRecord(2140, stream);
                }
                XlsbRecord.WriteHeaderRecord(2138, stream);
                XlsbRecord.WriteHeaderRecord(36, stream);
            }
            XlsbRecord.WriteHeaderRecord(2122, stream);
            XlsbRecord.WriteHeaderRecord(36, stream);
        }

        /// <summary>
        /// Writes each calc feature as one record, inside 5095/5096 and an FRT block. Nothing is
        /// written for a null or empty list. The foreach casts every element to string, so a
        /// non-string entry throws InvalidCastException.
        /// </summary>
        private void WriteCalcFeatures(Stream stream)
        {
            ArrayList list = this.workbookInfo.Workbook.m_settings.FormulaSettings.CalcFeatures;
            if (list == null || list.Count <= 0)
                return;
            XlsbBrtFRTBeginRecord frtRecord = new XlsbBrtFRTBeginRecord((byte)0, (byte)17);
            frtRecord.WriteRecord(stream);
            XlsbRecord.WriteHeaderRecord(5095, stream);
            foreach (string calcFeature in list)
            {
                BrtCalcFeatureRecord record = new BrtCalcFeatureRecord(calcFeature);
                record.WriteRecord(stream);
            }
            XlsbRecord.WriteHeaderRecord(5096, stream);
            XlsbRecord.WriteHeaderRecord(36, stream);
        }

        /// <summary>
        /// Writes one record per custom workbook view, back to back and with no enclosing begin or
        /// end records. A null or empty collection writes nothing.
        /// </summary>
        private void WriteUserBookViews(Stream stream)
        {
            CustomWorkbookViewCollection list = this.workbookInfo.Workbook.Worksheets.GetInnerCViews();
            if (list == null || list.Count == 0)
                return;
            foreach (CustomWorkbookView view in list)
            {
                BrtUserBookViewRecord brtUserBookView = new BrtUserBookViewRecord(view);
                brtUserBookView.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Turns every ExtRel into a pair: a begin record carrying its Id and a 2086 end record.
        /// The pairs sit inside 2083/2084 and an FRT block, in list order. Nothing is written when
        /// ExtRels is null or empty.
        /// </summary>
        private void WriteTimelineCacheIds(Stream stream)
        {
            List<ExtRel> rels = this.workbookInfo.ExtRels;
            if (rels == null || rels.Count <= 0)
                return;
            XlsbTimelineBrtFRTBeginRecord tlFrtBeginRec = new XlsbTimelineBrtFRTBeginRecord();
            tlFrtBeginRec.WriteRecord(stream);
            XlsbRecord rectlListBegin = new XlsbRecord(2083);
            rectlListBegin.WriteRecord(stream);
            foreach (ExtRel rel in rels)
            {
                XlsbBrtBeginTimelineCacheIDRecord tlCacheIdBeginRec = new XlsbBrtBeginTimelineCacheIDRecord(rel.Id);
                tlCacheIdBeginRec.WriteRecord(stream);
                XlsbRecord tlCacheIdEnd = new XlsbRecord(2086);
                tlCacheIdEnd.WriteRecord(stream);
            }
            XlsbRecord rectlListEnd = new XlsbRecord(2084);
            rectlListEnd.WriteRecord(stream);
            XlsbRecord tlFrtEndRec = new XlsbRecord(36);
            tlFrtEndRec.WriteRecord(stream);
        }

        /// <summary>
        /// Merges the X14 slicer-cache relationship ids and then the X15 ids into one list, with
        /// X14 first and duplicates kept. Each id becomes a begin/1073 pair inside 1070/1071 and an
        /// FRT block.
        /// </summary>
        private void WriteSlicerCacheIds(Stream stream)
        {
            List<string> ids = new List<string>();
            if (this.workbookInfo.X14SlicerCacheRelIds != null)
            {
                foreach (string id in this.workbookInfo.X14SlicerCacheRelIds)
                {
                    ids.Add(id);
                }
            }
            if (this.workbookInfo.X15SlicerCacheRelIds != null)
            {
                foreach (string id in this.workbookInfo.X15SlicerCacheRelIds)
                {
                    ids.Add(id);
                }
            }
            // The block is skipped when both sources are null or empty.
            if (ids == null || ids.Count < 1)
                return;
            XlsbBrtFRTBeginRecord slFrtBeginRec = new XlsbBrtFRTBeginRecord();
            slFrtBeginRec.WriteRecord(stream);
            XlsbRecord rec1 = new XlsbRecord(1070);
            rec1.WriteRecord(stream);
            foreach (string id in ids)
            {
                XlsbBrtBeginSlicerCacheIDRecord slicerCacheIdBeginRec = new XlsbBrtBeginSlicerCacheIDRecord(id);
                slicerCacheIdBeginRec.WriteRecord(stream);
                XlsbRecord slicerCacheIdEndRec = new XlsbRecord(1073);
                slicerCacheIdEndRec.WriteRecord(stream);
            }
            XlsbRecord rec2 = new XlsbRecord(1071);
            rec2.WriteRecord(stream);
            XlsbRecord rec3 = new XlsbRecord(36);
            rec3.WriteRecord(stream);
        }

        /// <summary>
        /// Takes only the pivot caches whose Uri is set, the complement of the selection in
        /// WritePivotCaches, so each cache goes into exactly one of the two sections. With three
        /// caches of which one has a Uri, that one is written here and the other two by
        /// WritePivotCaches. Each written cache is a begin/1134 pair around its workbook
        /// relationship id, inside 1113/1114 and an FRT block.
        /// </summary>
        private void WriteSlicerCachesPivotCacheId(Stream stream)
        {
            if (this.workbookInfo.DataPivotCaches == null)
                return;
            ArrayList list = new ArrayList();
            foreach (DataPivotCache cache in this.workbookInfo.DataPivotCaches)
            {
                if (cache._cache.Uri != null)
                {
                    list.Add(cache);
                }
            }
            if (list.Count == 0)
            {
                return;
            }
            XlsbBrtFRTBeginRecord tlFrtBeginRec = new XlsbBrtFRTBeginRecord();
            tlFrtBeginRec.WriteRecord(stream);
            XlsbRecord rec1 = new XlsbRecord(1113);
            rec1.WriteRecord(stream);
            foreach (DataPivotCache cache in list)
            {
                XlsbBrtBeginSlicerCachesPivotCacheIDRecord pivotCacheIdRecord = new XlsbBrtBeginSlicerCachesPivotCacheIDRecord(cache.DefRelIdInWorkbook);
                pivotCacheIdRecord.WriteRecord(stream);
                XlsbRecord endPivotCacheIdRec = new XlsbRecord(1134);
                endPivotCacheIdRec.WriteRecord(stream);
            }
            XlsbRecord rec2 = new XlsbRecord(1114);
            rec2.WriteRecord(stream);
            XlsbRecord rec3 = new XlsbRecord(36);
            rec3.WriteRecord(stream);
        }

        /// <summary>
        /// Writes one cache as a begin record holding the cache id and relationship id, followed by
        /// its 387 end record.
        /// </summary>
        private void WriteOnePivotCache(int cacheId, String rid, Stream stream)
        {
            XlsbBrtBeginPivotCacheIDRecord cacheRecord = new XlsbBrtBeginPivotCacheIDRecord(cacheId, rid);
            cacheRecord.WriteRecord(stream);
            XlsbRecord endrecord = new XlsbRecord(387);
            endrecord.WriteRecord(stream);
        }

        /// <summary>
        /// Writes pivot caches whose Uri is null inside a 384/385 pair, one WriteOnePivotCache call
        /// each in collection order. Unlike the slicer sections, there is no FRT wrapper.
        /// </summary>
        private void WritePivotCaches(Stream stream)
        {
            if (this.workbookInfo.DataPivotCaches == null)
                return;
            ArrayList list = new ArrayList();
            foreach (DataPivotCache cache in this.workbookInfo.DataPivotCaches)
            {
                if (cache._cache.Uri == null)
                {
                    list.Add(cache);
                }
            }
            if (list.Count == 0)
            {
                return;
            }
            XlsbRecord record = new XlsbRecord(384);
            record.WriteRecord(stream);
            foreach (DataPivotCache cache in list)
            {
                this.WriteOnePivotCache(cache._cache.Id, cache.DefRelIdInWorkbook, stream);
            }
            XlsbRecord endrecord = new XlsbRecord(385);
            endrecord.WriteRecord(stream);
        }

        /// <summary>
        /// Always writes the 135/136 pair, even when there are no views. Between them comes one
        /// record per workbook view, in settings order.
        /// </summary>
        private void WriteBookViews(Stream stream)
        {
            XlsbRecord bviewsRecord = new XlsbRecord(135);
            bviewsRecord.WriteRecord(stream);
            foreach (WorkbookView view in this.workbookInfo.Workbook.m_settings._views)
            {
                XlsbBookViewRecord bookViewRecord = new XlsbBookViewRecord();
                bookViewRecord.SetWorkbook(view);
                bookViewRecord.WriteRecord(stream);
            }
            XlsbRecord bviewsEndRec = new XlsbRecord(136);
            bviewsEndRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes one record per exported worksheet, in DataExpWorksheetList order, inside an
        /// always-present 143/144 pair. The record is given the sheet's TabId. Each element is cast
        /// to DataExpWorksheet, so any other type throws.
        /// </summary>
        private void WriteBundleShs(Stream stream)
        {
            XlsbRecord bsheetsRecord = new XlsbRecord(143);
            bsheetsRecord.WriteRecord(stream);
            for (int i = 0; i < this.workbookInfo.DataExpWorksheetList.Count; i++)
            {
                DataExpWorksheet ws = (DataExpWorksheet)this.workbookInfo.DataExpWorksheetList[i];
                XlsbBundleShRecord bundleShRecord = new XlsbBundleShRecord();
                bundleShRecord.SetWorksheet(ws, ws.Worksheet.TabId);
                bundleShRecord.WriteRecord(stream);
            }
            XlsbRecord bsheetsEndRec = new XlsbRecord(144);
            bsheetsEndRec.WriteRecord(stream);
        }

        /// <summary>
        /// Writes protection records only when at least one of the window, structure or revision
        /// locks is set.
        /// </summary>
        private void WriteWorkbookProtection(Stream stream)
        {
            WorkbookProtection protection = this.workbookInfo.Workbook.Worksheets.Protection;
            if (protection.m_LockWindows || protection.m_LockStructure || protection.m_LockRevision)
            {
                bool haveAlgorithmSid = false;
                // Here a null or empty algorithm name counts as absent. When a name is present,
                // the ISO record goes first and haveAlgorithmSid tells the plain protection record
                // that it was written.
                if (protection._AlgorithmInfo != null && !String.IsNullOrEmpty(protection._AlgorithmInfo.AlgorithmName))
                {
                    haveAlgorithmSid = true;
                    XlsbRecord bookProtectionIsoRecord = new XlsbWorkBookProtectionIsoRecord(this.workbookInfo.Workbook.Worksheets.Protection);
                    bookProtectionIsoRecord.WriteRecord(stream);
                }
                XlsbRecord bookProtectionRecord = new XlsbWorkBookProtectionRecord(this.workbookInfo.Workbook.Worksheets.Protection, haveAlgorithmSid);
                bookProtectionRecord.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes a three-record group built from the workbook's absolute path, and only when that
        /// path is non-empty. The fixed byte payload of record 37 comes first, then the path as a
        /// wide-string record, and the group is closed with header 38.
        /// </summary>
        private void WriteBrtAC(Stream stream)
        {
            if (String.IsNullOrEmpty(this.workbookInfo.Workbook.AbsolutePath))
                return;
            XlsbRecord.WriteRecord(37, new Byte[] { 1, 0, 3, 15, 0, 128 }, stream);
            XlsbRecord.WriteXLWideStringRecord(2071, this.workbookInfo.Workbook.AbsolutePath, stream);
            XlsbRecord.WriteHeaderRecord(38, stream);
        }

        /// <summary>
        /// Writes the supporting-book list between 353 and 354. Each supbook is handled by type and
        /// in index order, followed by one extern-sheet record built from the worksheet collection.
        /// Supbook types not listed in the switch write nothing.
        /// </summary>
        private void WriteExternals(Stream stream)
        {
            XlsbRecord brtBeginSupbooks = new XlsbRecord(353);
            brtBeginSupbooks.WriteRecord(stream);
            SupbookCollection wlist = this.workbookInfo.Workbook.Worksheets.SupbookList;
            for (int i = 0; i < wlist.Count; i++)
            {
                SupbookData sd = wlist[i];

                switch (sd.Type)
                {
                    case SupbookType.Internal:
                        XlsbRecord rec1 = new XlsbRecord(357);
                        rec1.WriteRecord(stream);
                        break;
                    case SupbookType.Same:
                        XlsbRecord rec2 = new XlsbRecord(358);
                        rec2.WriteRecord(stream);
                        ArrayList list1 = sd.ExternNameList;
                        // Same-type and AddIn books differ only in their leading record id. Both
                        // follow it with their extern names, if there are any.
                        if (list1.Count > 0)
                        {
                            WriteExternName(list1, stream);
                        }
                        break;
                    case SupbookType.AddIn:
                        XlsbRecord rec3 = new XlsbRecord(667);
                        rec3.WriteRecord(stream);
                        ArrayList list = sd.ExternNameList;
                        if (list.Count == 0)
                        {
                            break;
                        }
                        WriteExternName(list, stream);
                        break;
                    case SupbookType.External:
                        // An external book with no sheet-name list and an EncodedURL made of one
                        // null character is written like a Same-type book. Any other external book
                        // goes through WriteExternalRefs.
                        if (sd.SheetNamesList == null && sd.EncodedURL == "\0")
                        {
                            XlsbRecord rec4 = new XlsbRecord(358);
                            rec4.WriteRecord(stream);
                            ArrayList list2 = sd.ExternNameList;
                            if (list2.Count > 0)
                            {
                                WriteExternName(list2, stream);
                            }
                            break;
                        }
                        // The supbook's index i is the key into ExternalReferenceRIdMap.
                        WriteExternalRefs(i, stream);
                        break;
                    case SupbookType.DDELink:
                    case SupbookType.OLELink:
                        WriteExternalRefs(i, stream);
                        break;
                }
            }

            XlsbRecord brtExternSheet = new XlsbBrtExternSheetRecord(this.workbookInfo.Workbook.Worksheets);
            brtExternSheet.WriteRecord(stream);
            XlsbRecord brtEndSupbooks = new XlsbRecord(354);
            brtEndSupbooks.WriteRecord(stream);
        }

        /// <summary>
        /// Writes one placeholder-name record per entry, in list order. Each element is cast to
        /// ExternName.
        /// </summary>
        private void WriteExternName(ArrayList list, Stream stream)
        {
            for (int i = 0; i < list.Count; i++)
            {
                ExternName en = (ExternName)list[i];
                XlsbRecord brtPlaceHolderName = new XlsbPlaceHoderNameRecord(en);
                brtPlaceHolderName.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Looks up the relationship for the supbook at index. An empty map or a null entry writes
        /// no record, so such a supbook contributes nothing to the list.
        /// </summary>
        private void WriteExternalRefs(int index, Stream stream)
        {
            if (this.workbookInfo.ExternalReferenceRIdMap.Count > 0)
            {
                DataRelationship Rel = (DataRelationship)this.workbookInfo.ExternalReferenceRIdMap[index];
                if (Rel != null)
                {
                    XlsbRecord brtSupBookSrcRec = new XlsbSupBookSrcRecord(Rel.Id);
                    brtSupBookSrcRec.WriteRecord(stream);
                }
            }
        }

        /// <summary>
        /// Writes one name record per defined name, in collection order, with no enclosing begin or
        /// end records.
        /// </summary>
        private void WriteNames(Stream stream)
        {
            NameCollection list = this.workbookInfo.Workbook.Worksheets.m_Names;

            foreach (Name name in list)
            {
                XlsbNameRecord rec = new XlsbNameRecord();
                rec.SetName(name);
                rec.WriteRecord(stream);
            }
        }
    }
}
