/*
 * Holds the state shared while a Numbers workbook is loaded from its zip package: tables of
 * archive and component descriptions, caches of styles, text storages and chart data, and the
 * workbook being filled. Construction opens a nested index.zip when present and hands the Metadata
 * file to the parser. Later lookups by archive id parse the owning component's file on demand
 * through InitIwa, and ReadFiles keeps each file to one parse. _curComponentInfo records the
 * component the latest lookup resolved to, so callers read it right after a lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Aspose.Cells.Numbers13;
namespace Aspose.Cells.Numbers13
{
    class Numbers13Data : IDisposable
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Workbook _workbook;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Aspose.Cells.Zip.ZipFile _IndexedZipFile;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Aspose.Cells.Zip.ZipFile _zipOrgFile;
        /// <summary>
        /// Archive descriptions keyed by archive id; an entry is dropped once a removing lookup
        /// leaves it empty.
        /// </summary>
        internal Hashtable ArchiveInfos;
        /// <summary>
        /// Component descriptions keyed by id, also reached through a component's
        /// external_references.
        /// </summary>
        internal Hashtable ComponentInfos;
        internal Hashtable DataInfos;
        internal Aspose.Cells.Protobufs.PackedFields PackedFields;
        /// <summary>
        /// Names of files already handed to the parser, keyed by the name itself.
        /// </summary>
        internal Hashtable ReadFiles;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TNDocumentArchive TNDocumentArchive;
        internal Hashtable _tswpStorageArchives;
        /// <summary>
        /// Resolved styles keyed by reference identifier, filled by GetStyle.
        /// </summary>
        internal Hashtable styleArchives;
        internal StyleArchive _StyleReader;
        internal List<TSKFormatStructArchive> _CustomFormats;
        /// <summary>
        /// Maps a reference identifier to the int index that GetExtSheetIndex and
        /// GetExtSheetIndexNew return for a matched formula owner.
        /// </summary>
        internal Hashtable DrawableInfoToSheet;
        internal List<TSCEFormulaOwnerInfoArchive> FormulaOwnerInfoes;
        internal Hashtable _annotationAuthorMap;
       
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TSPReference body_text_style;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TSPReference body_cell_style;
        internal Hashtable _TNChartMediatorArchives;
        internal Hashtable _TSCHChartStyleArchive;
        internal Hashtable _TSCHChartNonStyleArchive;
        internal Hashtable _TSCHChartSeriesStyleArchive;
        internal Hashtable _TSCHChartSeriesNonStyleArchive;
        internal TSCEOwnerIDMapArchive _TSCEOwnerIDMapArchive;
        internal TSCECalculationEngineArchive _calEngineArchive;

        internal Aspose.Cells.Numbers.NumbersLoadOptions _loadOptions;
        internal Aspose.Cells.FormulaModel.FormulaParseRelInfo formulaParser;
        internal List<TSTTableModelArchive> tableModelArchiveList;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TspComponentInfo _curComponentInfo;

        internal Numbers13Data(Workbook workbook, Aspose.Cells.Zip.ZipFile zipFile,LoadOptions loadOptions)
        {
            _workbook = workbook;
            _zipOrgFile = zipFile;
            _loadOptions = Aspose.Cells.Numbers.NumbersLoadOptions.ToNumbersLoadOptions(loadOptions);
            // Init replaces this with the nested index.zip when there is one, and Dispose closes
            // it only in that case.
            _IndexedZipFile = _zipOrgFile;
            PackedFields = new Aspose.Cells.Protobufs.PackedFields();
            ReadFiles = new Hashtable();
            _tswpStorageArchives = new Hashtable();
            styleArchives = new Hashtable();
            _StyleReader = new StyleArchive(this);
            _CustomFormats = new List<TSKFormatStructArchive>();
            DrawableInfoToSheet = new Hashtable();
            FormulaOwnerInfoes = new List<TSCEFormulaOwnerInfoArchive>();
            _annotationAuthorMap = new Hashtable();
            DataInfos = new Hashtable();
            _TNChartMediatorArchives = new Hashtable();
            _TSCHChartStyleArchive = new Hashtable();
            _TSCHChartNonStyleArchive = new Hashtable();
            _TSCHChartSeriesStyleArchive = new Hashtable();
            _TSCHChartSeriesNonStyleArchive = new Hashtable();
            tableModelArchiveList = new List<TSTTableModelArchive>();
            // Runs last, after every table above exists, because it starts parsing.
            Init();
        }
        internal Aspose.Cells.FormulaModel.FormulaParseRelInfo InitFormulaParser()
        {
           formulaParser = new Aspose.Cells.FormulaModel.FormulaParseRelInfo(_workbook, Aspose.Cells.CellsSs.CellsProcessType.Loading, false, _workbook.FileFormat);
          formulaParser.ExceptionForInvalid = false;
            return formulaParser;
        }
        internal byte[] GetDataStream(TspDataInfo dataInfo)
        {
            // file_name takes precedence. Data is read from the Data folder of the outer package,
            // not from index.zip, and a missing entry gives null.
            string file_name = (dataInfo.file_name != null) ? dataInfo.file_name : dataInfo.preferred_file_name;
            Aspose.Cells.Zip.ZipEntry entry = _zipOrgFile.GetEntry("Data/" + file_name);
            if (entry == null)
            {
                return null;
            }
            Stream stream = _zipOrgFile.GetInputStream(entry);
            byte[] bytes = Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStreamToByteArray(stream,true);
            return bytes;
        }
        public void Dispose()
        {
            // The outer package is left open; only a nested index.zip opened by Init is closed.
            if (_IndexedZipFile != _zipOrgFile)
            {
                _IndexedZipFile.Close();
            }   
        }
        private void Init()
        {
            Aspose.Cells.Zip.ZipEntry indexEntry = _zipOrgFile.GetEntry("index.zip");
            if (indexEntry != null)
            {
                Stream indexStream = _zipOrgFile.GetInputStream(indexEntry);
                MemoryStream ms = new MemoryStream();
                // index.zip is copied whole into memory and rewound before ZipFile.Read, so the
                // nested archive stays readable after the entry stream is closed.
                Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStream(indexStream, ms);
                indexStream.Close();
                ms.Seek(0, SeekOrigin.Begin);
                Aspose.Cells.Zip.ZipFile zipFile = Aspose.Cells.Zip.ZipFile.Read(ms);
                _IndexedZipFile = zipFile;
            }

            // Created before the Metadata parse so they exist while it runs.
            ArchiveInfos = new Hashtable();
            ComponentInfos = new Hashtable();
            InitIwa("Metadata", null);
        }
        internal int GetExtSheetIndexNew(TSPCFUUIDArchive archive)
        {
            TSPReference ref_0 = null;
            //  CFUUID of formula owner
            uint intOwnerID = 0;
            // First the CFUUID is mapped to an internal owner id; if it is absent, intOwnerID
            // stays 0 and the next loop searches for owner 0.
            foreach (TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry entry in _calEngineArchive.dependency_tracker.owner_id_map.map_entries)
            {
                if (entry.owner_id != null && entry.owner_id.Equals(archive))
                {
                    intOwnerID = entry.internal_owner_id;
                    break;
                }
            }
            foreach (TSPReference reference in _calEngineArchive.dependency_tracker.formula_owner_dependencies_list)
            {
                // Each read uses _curComponentInfo, which each lookup may itself change, so the
                // component used follows the previous lookup.
                Aspose.Cells.Protobufs.ImpProtobuf imp = CreateProtobuf(reference.identifier, NumbersMessageType.TSCEFormulaOwnerDependenciesArchive, _curComponentInfo, false);
                if (imp != null)
                {
                    TSCEFormulaOwnerDependenciesArchive archive2 = TSCEFormulaOwnerDependenciesArchive.Read(this, imp);
                    if (archive2.internal_formula_owner_id == intOwnerID)
                    {
                        ref_0 = archive2.formula_owner;
                        break;
                    }
                }
            }
            if ((ref_0 != null) && DrawableInfoToSheet.ContainsKey(ref_0.identifier))
            {
                return (int)DrawableInfoToSheet[ref_0.identifier];
            }
            // With no owner found, or no sheet known for it, a reference to the internal supbook
            // with both sheet bounds 0xffff is added and its index returned.
            int externSheetIndex = _workbook.Worksheets.ExternSheets.AddREF(_workbook.Worksheets.InternalSupbook, 0xffff, 0xffff);
            return externSheetIndex;
        }

        internal int GetExtSheetIndex(TSPCFUUIDArchive archive)
        {
            TSPReference formula_owner = null;
            // formula_owner_info_list links the CFUUID straight to its owner; only if that gives
            // no known sheet does the two-step search below run.
            foreach (TSCEFormulaOwnerInfoArchive ownerInfo in _calEngineArchive.dependency_tracker.formula_owner_info_list)
            {
                if (ownerInfo != null && ownerInfo.formula_owner_id != null && ownerInfo.formula_owner_id.Equals(archive))
                {
                    formula_owner = ownerInfo.formula_owner;
                    break;
                }
            }
            if (formula_owner != null && DrawableInfoToSheet.ContainsKey(formula_owner.identifier))
            {
                return (int)DrawableInfoToSheet[formula_owner.identifier];
            }
            //  CFUUID of formula owner
            uint intOwnerID = 0;
            foreach (TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry entry in _calEngineArchive.dependency_tracker.owner_id_map.map_entries)
            {
                if (entry.owner_id != null && entry.owner_id.Equals(archive))
                {
                    intOwnerID = entry.internal_owner_id;
                    break;
                }
            }
            foreach (TSPReference reference in _calEngineArchive.dependency_tracker.formula_owner_dependencies_list)
            {
                Aspose.Cells.Protobufs.ImpProtobuf imp = CreateProtobuf(reference.identifier, NumbersMessageType.TSCEFormulaOwnerDependenciesArchive,_curComponentInfo, false);
                if (imp != null)
                {
                    TSCEFormulaOwnerDependenciesArchive archive2 = TSCEFormulaOwnerDependenciesArchive.Read(this, imp);
                    if (archive2.internal_formula_owner_id == intOwnerID)
                    {
                        formula_owner = archive2.formula_owner;
                        break;
                    }
                }
            }
            if ((formula_owner != null) && DrawableInfoToSheet.ContainsKey(formula_owner.identifier))
            {
                return (int)DrawableInfoToSheet[formula_owner.identifier];
            }
            int externSheetIndex = _workbook.Worksheets.ExternSheets.AddREF(_workbook.Worksheets.InternalSupbook, 0xffff, 0xffff);
            return externSheetIndex;
        }

        internal void InitIwa(string f, TspComponentInfo refComponentInfo)
        {
            // The name is recorded before parsing, so a request for the same file made during its
            // own parse returns at once.
            if (ReadFiles[f] != null) return; //file already read
            ReadFiles[f] = f;
            IwaParser parser = new IwaParser(this, refComponentInfo);
            parser.Read(f);
        }

        internal void InitIwa(TspComponentInfo refComponentInfo)
        {
            // locator wins over preferred_locator when set.
            InitIwa((refComponentInfo.locator == null) ? refComponentInfo.preferred_locator : refComponentInfo.locator, refComponentInfo);
        }
        internal Style GetStyle(TSPReference r, TspComponentInfo componentInfo)
        {
            if (r == null)
            {
                return null;
            }
            // A cached style may be null if the reader returned null; references with no message
            // are not cached and are retried.
            if (styleArchives.ContainsKey(r.identifier))
            {
                return (Style)styleArchives[r.identifier];
            }

            NumbersMessageType[] messageTypes = {
                                                 NumbersMessageType.TSTCellStyleArchive,
                                                 NumbersMessageType.TSWPParagraphStyleArchive,
                                                 NumbersMessageType.TSWPCharacterStyleArchive
                                             };
            // The reference is tried as a cell style, then a paragraph style, then a character
            // style; the first type with a message wins and its type picks the reader.
            TspMessageInfo messageInfo = GetTspMessageInfo(r.identifier, messageTypes[0], componentInfo, true);
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = CreateProtobuf(messageInfo);
            if (impProtobuf == null && messageTypes.Length > 1)
            {
                for (int i = 1; i < messageTypes.Length; i++)
                {
                    messageInfo = GetTspMessageInfo(r.identifier, messageTypes[i], componentInfo, true);
                    impProtobuf = CreateProtobuf(messageInfo);
                    if (impProtobuf != null)
                    {
                        break;
                    }
                }
            }
            if (impProtobuf == null)
            {
                return null;
            }
           Style result = _StyleReader.Read(impProtobuf, (NumbersMessageType)messageInfo.Type);
            styleArchives[r.identifier] = result;
            return result;
        }
        internal string GetAuthor(int key)
        {
            // A missing key gives null.
            return (string)_annotationAuthorMap[key];
        }

        internal TspComponentInfo GetComponentInfo(string c)
        {
            // Linear search by preferred_locator; with several matches, which one is found depends
            // on Hashtable order.
            foreach (TspComponentInfo info in ComponentInfos.Values)
            {
                if (info.preferred_locator == c)
                {
                    return info;
                }
            }
            return null;
        }
        internal Aspose.Cells.Protobufs.ImpProtobuf CreateProtobuf(NumbersMessageType messageType, bool remove)
        {
           TspMessageInfo messageInfo = GetTspMessageInfoByType(messageType, true);
            return CreateProtobuf(messageInfo);
        }
        internal TspMessageInfo GetTspMessageInfoByType(NumbersMessageType messageInfoType, bool remove)
        {
            TspMessageInfo messageInfo = null;
            TspArchiveInfo info = null;
            // Archives are scanned in Hashtable order and the first holding a message of this type
            // is used; an archive left empty by removal is dropped.
            foreach (TspArchiveInfo info2 in ArchiveInfos.Values)
            {

                messageInfo = info2.GetMessageInfo(messageInfoType, remove);
                if (messageInfo != null)
                {
                    info = info2;
                    break;
                }
            }
            if (remove && (messageInfo != null) && info.IsEmpty)
            {
                ArchiveInfos.Remove(info.Id);
            }
            return messageInfo;
        }
        internal Aspose.Cells.Protobufs.ImpProtobuf CreateProtobuf(int archiveId, NumbersMessageType[] messageTypes, TspComponentInfo componentInfo, bool remove)
        {
            // messageTypes must be non-empty; later types are tried only while no protobuf has
            // been made.
            TspMessageInfo messageInfo = GetTspMessageInfo(archiveId, messageTypes[0], componentInfo,true);
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = CreateProtobuf(messageInfo);
            if (impProtobuf == null && messageTypes.Length > 1)
            {
                for (int i = 1; i < messageTypes.Length; i++)
                {
                    messageInfo = GetTspMessageInfo(archiveId, messageTypes[i], componentInfo, true);
                    impProtobuf = CreateProtobuf(messageInfo);
                    if (impProtobuf != null)
                    {
                        break;
                    }
                }
            }
            return impProtobuf;
        }
        internal Aspose.Cells.Protobufs.ImpProtobuf CreateProtobuf(int archiveId, NumbersMessageType messageType, TspComponentInfo componentInfo, bool remove)
        {
            TspMessageInfo messageInfo = GetTspMessageInfo(archiveId, messageType, componentInfo, remove);
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = CreateProtobuf(messageInfo);
            
            return impProtobuf;
        }

        private Aspose.Cells.Protobufs.ImpProtobuf CreateProtobuf(TspMessageInfo messageInfo)
        {
            // No message, or one without data, gives null, which callers treat as not found.
            if (messageInfo == null || messageInfo.Data == null)
            {
                return null;
            }
            return new Aspose.Cells.Protobufs.ImpProtobuf(messageInfo.Data, PackedFields);
        }
        internal TspMessageInfo GetTspMessageInfo(int archiveId, NumbersMessageType messageType, TspComponentInfo component, bool remove)
        {
            // Starts from the caller's component; later steps may replace it.
            _curComponentInfo = component;
            if (!ArchiveInfos.ContainsKey(archiveId))
            {
                if (component == null)
                {
                    return null;
                }
                // For an archive not loaded yet, its component is found through
                // external_references (archive id to component id) or by taking archiveId as a
                // component id, and that component's file is parsed. Example: archive 42 mapped to
                // component 7 makes ComponentInfos[7] current and parses its locator.
                if (component.external_references.ContainsKey(archiveId))
                {
                    int id = Aspose.Cells.Internal.Porting.PalConvertUtil.ToInt(component.external_references[archiveId]);
                    if (!ComponentInfos.ContainsKey(id)) return null;
                    _curComponentInfo = (TspComponentInfo)ComponentInfos[id];
                }
                else if (ComponentInfos.ContainsKey(archiveId))
                {
                    _curComponentInfo = (TspComponentInfo)ComponentInfos[archiveId];
                }
                else
                {
                    return null;
                }
                // A component already parsed cannot supply the missing archive, so the lookup
                // fails instead of parsing again.
                if (_curComponentInfo.IsParsed)
                {
                    return null;
                }
                InitIwa((_curComponentInfo.locator == null) ? _curComponentInfo.preferred_locator : _curComponentInfo.locator, _curComponentInfo);
            }
            if (ArchiveInfos.ContainsKey(archiveId))
            {
                TspArchiveInfo info = (TspArchiveInfo)ArchiveInfos[archiveId];
                // An archive that knows its component overrides the one chosen above.
                if (info.TSPComponentInfo != null)
                {
                    _curComponentInfo = info.TSPComponentInfo;
                }
                TspMessageInfo info2 = info.GetMessageInfo(messageType, remove);
                // With remove set, an archive left empty is dropped, so later lookups of that id
                // fail.
                if (info.IsEmpty & remove)
                {
                    ArchiveInfos.Remove(archiveId);
                }
                return info2;
            }
            return null;
        }
        internal TSWPStorageArchive GetTSWPStorageArchive(int archiveId, NumbersMessageType messageType, TspComponentInfo component, bool remove)
        {
            // Cached by archive id; lookups that produce nothing are not cached and are retried.
            if (_tswpStorageArchives.ContainsKey(archiveId))
            {
                return (TSWPStorageArchive)_tswpStorageArchives[archiveId];
            }
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = CreateProtobuf(archiveId, messageType, component, remove);
            if (impProtobuf == null)
            {
                return null;
            }
            TSWPStorageArchive tswp = TSWPStorageArchive.Read(this, impProtobuf, -1);
            if (tswp != null)
            {
                _tswpStorageArchives.Add(archiveId, tswp);
            }
            return tswp;
        }
    }
}
