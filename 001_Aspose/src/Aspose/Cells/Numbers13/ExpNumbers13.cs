/*
 * Writes a workbook as a zip package of Snappy-compressed protobuf .iwa entries, built by editing
 * the message trees of an embedded template zip. Write takes a static lock, resets the shared
 * static _roots table and identifier counter, opens the zip stream and calls ExportAllIwas. That
 * method first parses and pre-processes the template's Document, CalculationEngine and Metadata
 * entries in that order, adding per-sheet archives and drawing new ids. It then copies plist, jpg
 * and DocumentIdentifier entries unchanged and parses every other entry into _roots. Finally
 * ExportSecondStage fills strings, formats and cells into those trees, and ExptoZip serializes
 * each one back into the package.
 */
using Aspose.Cells.Numbers13;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells.Zip;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Saving;
using Aspose.Cells.Snappy;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Numbers13
{
    internal class ExpNumbers13 : ICellsWriter, IDisposable
    {
        /// <summary>
        /// Kept as a Numbers35SaveOptions whatever type was passed in; ExportSecondStage hands it
        /// to CustomFormatInfo.NumberFormat.
        /// </summary>
        Numbers35SaveOptions _saveOptions;

        /// <summary>
        /// Static and shared by every instance; Write replaces it under saveLock, so saves run one
        /// at a time. Keys are entry paths inside the package.
        /// </summary>
        internal static Hashtable _roots;

        /// <summary>
        /// Serializes every Write across all instances, because _roots and identifier are static
        /// and each save resets and fills them.
        /// </summary>
        static readonly object saveLock = new object();

        internal MessageTreeNode _root = null;

        /// <summary>
        /// Also static; Write resets it to 910000, and each id handed out advances it by
        /// one.
        /// </summary>
        internal static long identifier;

        /// <summary>
        /// Created while Index/CalculationEngine.iwa is pre-processed; CreateIWAFile uses it to
        /// build messages, so it must only run after that step.
        /// </summary>
        internal ExpCalculationEngine expCalculationEngine;

        internal ExpDocument expDocument;

        internal ExpMetadataIwa expMetadataIwa;

        internal ExpDocumentStylesheet expDocumentStylesheet;
        internal Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = null;

        internal bool bShardStringSet = false;//True indicates that we have to generate the .abx file Data/SharedStringsTable

        /// <summary>
        /// Opened fresh by each Write over the caller's stream; ExptoZip writes to this field
        /// rather than to a parameter.
        /// </summary>
        ZipOutputStream _zipOutputStream = null;

        Workbook _workbook = null;

        public ExpNumbers13(Workbook workbook, SaveOptions saveOptions)
        {
            _workbook = workbook;

            // When EvaHandler reports an evaluation save, a watermark is added, and then cell A5
            // of the last worksheet is restyled to font size 15.
            if (EvaHandler.IsEvaluation(_workbook, 1024, FileFormatType.Numbers35))
            {
                EvaHandler.AddWatermark(_workbook,
                1024,
                FileFormatUtil.ConvertSaveFormatToFileFormat(saveOptions.SaveFormat, FileFormatType.Numbers35)
                );
                Cell cell = _workbook.Worksheets[_workbook.Worksheets.Count - 1].Cells["A5"];
                Aspose.Cells.Style st = cell.GetStyle();
                st.Font.Size = 15;
                cell.SetStyle(st);
            }

            //save options
            if (!(saveOptions is Aspose.Cells.Saving.Numbers35SaveOptions))
            {
                _saveOptions = new Numbers35SaveOptions(saveOptions);
            }
            else
            {
                _saveOptions = (Numbers35SaveOptions)saveOptions;
            }
        }

        /// <summary>
        ///   Saves the workbook to the stream.
        ///   The stream must support reading, writing, and seeking.
        /// </summary>
        public void Save(Stream stream)
        {
            // All of the work happens under the lock in Write.
            Write(stream);
        }

        /// <summary>
        ///   Closes the writer stream.
        /// </summary>
        public void Close()
        {
            // Close only forwards here; the writer keeps no resources past a save, since Write
            // creates the zip stream and ExportAllIwas finishes it.
            Dispose();
        }

        /// <summary>
        ///   Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Parses the three index entries in this order because each pre-process step reads state
        /// the previous one set up. ExportIwa stores each tree in _roots; nothing is written to the
        /// zip here, and these trees reach the package only in the final loop of ExportAllIwas.
        /// </summary>
        internal void PreExportEntries(ZipFile zipResource, ZipOutputStream _zipOutputStream)
        {
            Stream input = null;

            //Index/Document.iwa
            ZipEntry ze = zipResource.GetEntry("Index/Document.iwa");
            input = (Stream)zipResource.GetInputStream(ze);
            ExportIwa(_workbook, ze.Name, input, _zipOutputStream, true);
            input.Close();

            //Index/CalculationEngine.iwa
            ze = zipResource.GetEntry("Index/CalculationEngine.iwa");
            input = (Stream)zipResource.GetInputStream(ze);
            ExportIwa(_workbook, ze.Name, input, _zipOutputStream, true);
            input.Close();

            //Index/Metadata.iwa
            ze = zipResource.GetEntry("Index/Metadata.iwa");
            input = (Stream)zipResource.GetInputStream(ze);
            ExportIwa(_workbook, ze.Name, input, _zipOutputStream, true);
            input.Close();
        }

        /// <summary>
        /// Changes a parsed tree only when isPre is true and entryName is one of the three index
        /// entries. In every other case it just recalculates message sizes, because a non-pre call
        /// on an index entry returns early.
        /// </summary>
        internal void Export(Workbook workbook, MessageTreeNode root, ZipOutputStream _zipOutputStream, String entryName, bool isPre)
        {
            if (entryName == "Index/Document.iwa")
            {
                if (!isPre) return;
                //After export this file, this file will be saved in _roots.
                //We can use this root at the first time to aquire necessary messages' information for building other files.
                ExpDocument document = new ExpDocument();
                document.PreProcess(root, workbook);
            }
            if (entryName == "Index/CalculationEngine.iwa")
            {
                if (!isPre) return;
                //The second, we should build Index/CalculationEngine.iwa
                expCalculationEngine = new ExpCalculationEngine();
                expCalculationEngine.PreProcess(root);

                // Sheet 0 keeps the table already present in the template, so archives are only
                // added from the second sheet on. The lists that are both added to and indexed by
                // f here, such as table_IDs, must already hold exactly f items when the loop body
                // starts.
                for (int f = 1; f < workbook.Worksheets.Count; f++)//The addition should start from the 2th talble_1.
                {
                    MessageMgr.Add_TSP_ArchiveInfo(root, ExpDocument.tableInfo_IDs[f], 6000, "1,0,5");
                    // Sheet 0's table info archive is the model for the new sheet. The message
                    // that follows it is cloned and appended to the end of the tree, then
                    // repointed at the new sheet's id.
                    MessageTreeNode Origin_tableInfo = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", ExpDocument.tableInfo_IDs[0]);
                    MessageTreeNode newTableInfoNode = root.CloneAndAddToLast(new MessageTreeNode(Origin_tableInfo.GetRightSibling()._value));
                    AbstractMessage newTableInfo = newTableInfoNode._value.mesgs[0];
                    newTableInfo.mesgs[1].fields[0].value = ExpDocument.sheets_IDs[f];
                    // Each "identifier += 1" draws the next id from the shared counter. If the
                    // counter is N here, the table model gets N+1, the column and row hidden-state
                    // owners get N+2 and N+3, and the first reference list gets N+4.
                    long CalculationTable_IDs = identifier += 1;
                    ExpCalculationEngine.tableModel_IDs[f] = CalculationTable_IDs;
                    newTableInfoNode._value.mesgs[1].fields[0].value = CalculationTable_IDs;
                    TSPUUID newUUID = MessageMgr.CreateNewUUID();
                    newTableInfoNode._value.mesgs[5].fields[0].value = newUUID.lower;
                    newTableInfoNode._value.mesgs[5].fields[1].value = newUUID.upper;
                    StandardMessage newUUIDMessage = (StandardMessage)(newTableInfoNode._value.mesgs[5]);
                    // The UUID fields were just replaced, so the message size is recomputed before
                    // the tree is serialized.
                    newUUIDMessage.size = newUUIDMessage.GetSize();

                    //We need to know the table_id and uuid at the fisrt time.
                    long hidden_state_formula_owner_for_columns = identifier += 1; //identifier_for_hidden_state_formula_owner_for_columns
                    ExpCalculationEngine.hidden_state_formula_owner_for_columns_IDs.Add(hidden_state_formula_owner_for_columns);
                    long hidden_state_formula_owner_for_rows = identifier += 1;
                    ExpCalculationEngine.hidden_state_formula_owner_for_rows_IDs.Add(hidden_state_formula_owner_for_rows);
                    TSPUUID uuid_hidden_state_extent = MessageMgr.CreateNewUUID();
                    string uuid_formula_owner_dependency = TSPUUID.ConvertTSPUUID2string(uuid_hidden_state_extent);
                    // The UUID is stored as a string in table_IDs. It is read back through
                    // table_IDs[f], which only works because of the list-length rule stated at the
                    // loop head.
                    ExpCalculationEngine.table_IDs.Add(uuid_formula_owner_dependency);
                    // The column hidden-state owner comes first: its archive info, then the owner
                    // message, whose first sub-message gives the four values used for its owner id
                    // map entry.
                    MessageMgr.Add_TSP_ArchiveInfo(root, hidden_state_formula_owner_for_columns, 6204, "1,0,5");//ArchiveIdentifier: columns
                    StandardMessage d = expCalculationEngine.Add_TST_HiddenStateFormulaOwnerArchive();
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d));
                    //next identifier
                    uint identifier1 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[0])).value;
                    //next identifier
                    uint identifier2 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[1])).value;
                    //next identifier
                    uint identifier3 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[2])).value;
                    //next identifier
                    uint identifier4 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[3])).value;
                    // The returned index b11 becomes the owner reference for the dependencies
                    // archive built a few lines below.
                    long b11 = expCalculationEngine.Add_OwnerIDMap_Entry(root, identifier1, identifier2, identifier3, identifier4);

                    long tsp_compact_refs_list_identifier2 = identifier += 1;
                    StandardMessage refs_list_compact2 = MessageMgr.Add_TSP_Reference((long)tsp_compact_refs_list_identifier2, 6);
                    expCalculationEngine.Add_formula_owner_dependencies(root, refs_list_compact2);
                    CellArea new_row_template;
                    new_row_template = new CellArea();
                    MessageMgr.Add_TSP_ArchiveInfo(root, tsp_compact_refs_list_identifier2, 4008, "3,2,10");
                    TSPUUID uuid_formula_owner_dependency2 = MessageMgr.CreateNewUUID();
                    // The column owner's dependency archive gets its own new UUID,
                    // uuid_formula_owner_dependency2. The same UUID is later passed to
                    // Add_TableModeArchive.
                    StandardMessage d9 = expCalculationEngine.Add_FormulaOwnerDependenciesArchive(root, b11,
                       uuid_formula_owner_dependency2, 11, ExpCalculationEngine.table_IDs[f],
                       FormulaOwnerDependenciesArchiveType.hidden_state_extent, new_row_template);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d9));
                    // The row hidden-state owner repeats the column steps, except that its
                    // dependencies archive reuses newUUID, the UUID given to the cloned table
                    // info.
                    MessageMgr.Add_TSP_ArchiveInfo(root, hidden_state_formula_owner_for_rows, 6204, "1,0,5");//ArchiveIdentifier: rows
                    d = expCalculationEngine.Add_TST_HiddenStateFormulaOwnerArchive();
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d));
                    //next identifier
                    identifier1 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[0])).value;
                    //next identifier
                    identifier2 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[1])).value;
                    //next identifier
                    identifier3 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[2])).value;
                    //next identifier
                    identifier4 = (uint)(((StandardFieldInfo)((StandardMessage)d.mesgs[0]).fields[3])).value;
                    b11 = expCalculationEngine.Add_OwnerIDMap_Entry(root, identifier1, identifier2, identifier3, identifier4);

                    tsp_compact_refs_list_identifier2 = identifier += 1;
                    refs_list_compact2 = MessageMgr.Add_TSP_Reference(tsp_compact_refs_list_identifier2, 6);
                    expCalculationEngine.Add_formula_owner_dependencies(root, refs_list_compact2);
                    MessageMgr.Add_TSP_ArchiveInfo(root, tsp_compact_refs_list_identifier2, 4008, "3,2,10");
                    StandardMessage d10 = expCalculationEngine.Add_FormulaOwnerDependenciesArchive(root, b11,
                       newUUID, 11, ExpCalculationEngine.table_IDs[f],
                       FormulaOwnerDependenciesArchiveType.hidden_states_owner, new_row_template);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d10));

                    MessageMgr.Add_TSP_ArchiveInfo(root, CalculationTable_IDs, 6001, "3,2,10");
                    // The table model archive is filed under CalculationTable_IDs. MaxRow + 1 and
                    // MaxColumn + 1 turn the last zero-based indexes into counts: MaxRow 9 and
                    // MaxColumn 3 give 10 rows and 4 columns.
                    StandardMessage d3 = expCalculationEngine.Add_TableModeArchive(
                        root, f, uuid_formula_owner_dependency, workbook.Worksheets[f].Cells.MaxRow + 1, workbook.Worksheets[f].Cells.MaxColumn + 1, uuid_formula_owner_dependency2, newUUID);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d3));

                    // Registers the table's UUID string as an owner. The index returned is stored
                    // in internal_formula_owner_IDs_for_table and used as the owner of the d6
                    // dependencies archive.
                    long b1 = expCalculationEngine.Add_OwnerIDMap_Entry(root,
                         ExpCalculationEngine.table_IDs[f]);
                    ExpCalculationEngine.internal_formula_owner_IDs_for_table.Add((int)b1);

                    tsp_compact_refs_list_identifier2 = identifier += 1;
                    refs_list_compact2 = MessageMgr.Add_TSP_Reference(tsp_compact_refs_list_identifier2, 6);
                    expCalculationEngine.Add_formula_owner_dependencies(root, refs_list_compact2);

                    MessageMgr.Add_TSP_ArchiveInfo(root, tsp_compact_refs_list_identifier2, 4008, "3,2,10");
                    StandardMessage d6 = expCalculationEngine.Add_FormulaOwnerDependenciesArchive(root,
                        b1, ExpCalculationEngine.table_IDs[f], ExpDocument.tableInfo_IDs[f]);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d6));

                    //Index/Tables/CRUID-517472.iwa
                    MessageMgr.Add_TSP_ArchiveInfo(root, ExpCalculationEngine.base_column_row_uids_IDs[f], 6267, "1,0,5");
                    StandardMessage d5 = expCalculationEngine.Add_TST_ColumnRowUIDMapArchive(workbook.Worksheets[f].Cells.MaxRow + 1, workbook.Worksheets[f].Cells.MaxColumn + 1);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(d5));

                    //Index/Tables/Tile-514632.iwa
                    MessageMgr.Add_TSP_ArchiveInfo(root, ExpCalculationEngine.stroke_sidecar_IDs[f], 6305, "1,0,5");
                    StandardMessage ar = expCalculationEngine.Add_TST_StrokeSidecarArchive(
                        workbook.Worksheets[f].Cells.MaxRow + 1, workbook.Worksheets[f].Cells.MaxColumn + 1);
                    MessageTreeNode.AddChildToLast(root, new MessageTreeNode(ar));
                }

                //Based on these information ,we can further build other iwa.
                for (int h = 0; h < workbook.Worksheets.Count;h++)
                {
                    Worksheet worksheet_Origin = workbook.Worksheets[h];
                    Cells cells_Origin = worksheet_Origin.Cells;

                    // Only sheets larger than 23 rows or 8 columns have their row and column info
                    // changed. For example, MaxRow 22 means 23 rows and triggers the update, while
                    // MaxRow 21 with MaxColumn 6 does not.
                    if (cells_Origin.MaxRow >= 22 
                        || cells_Origin.MaxColumn >= 7)
                    {
                        expCalculationEngine.UpdateColumnRowInfo(root, worksheet_Origin,
                            cells_Origin, h);
                    }
                }
            }

            if (entryName == "Index/Metadata.iwa")
            {
                if (!isPre) return;
                expMetadataIwa = new ExpMetadataIwa();
                // This instance is passed in so the metadata step can reach the writer's state.
                expMetadataIwa.PreProcess(root, workbook, this);
            }

            // Runs after any change above, so size fields match the edited children before
            // serialization.
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Each .iwa entry is a 4-byte header followed by the Snappy-compressed protobuf messages
        /// of the root's children. The root node itself carries no message.
        /// </summary>
        internal void ExptoZip(MessageTreeNode root, String entryName, Hashtable _roots)
        {
            using (MemoryStream outputStream = new MemoryStream())
            {
                ProBufOutputStream msgOut = ProBufOutputStream.CreateInstance(outputStream);

                foreach (MessageTreeNode treenode in root._children)
                {
                    MessageTreeNode.WriteMessages(treenode, msgOut);
                }

                msgOut.Flush();

                byte[] uncompress_data = outputStream.ToArray();

                SnappyCompressor sp = new SnappyCompressor();

                int maxCompressedLength = sp.MaxCompressedLength(uncompress_data.Length);

                byte[] compress_data = new byte[maxCompressedLength];

                int compressedLength = sp.Compress(uncompress_data, 0, uncompress_data.Length, compress_data);

                //Write head information
                if (compressedLength < 0 || compressedLength > 0xffffff)
                {
                    throw new CellsException(ExceptionType.IO, "" + "The value must be between 0 and 16777215.");
                }

                // On a little-endian platform, bytes 0 to 2 of src are the low bytes of the
                // length. They are copied to dst[1..3] and dst[0] stays zero. For example, 300
                // (0x12C) gives src {2C,01,00,00} and dst {00,2C,01,00}.
                byte[] src = BitConverter.GetBytes(compressedLength);
                byte[] dst = new byte[4];
                Array.Copy(src, 0, dst, 1, 3);


                //write compressed data
                byte[] data = new byte[4 + compressedLength];
                Array.Copy(dst, 0, data, 0, 4);
                // Only compressedLength bytes are copied, because compress_data was sized for the
                // worst case.
                Array.Copy(compress_data, 0, data, 4, compressedLength);


                // write iwaFile
                ZipEntry ze = _zipOutputStream.PutNextEntry(entryName);
                ze.AlternateEncodingUsage = ZipOption.Always;
                ze.EmitTimesInWindowsFormatWhenSaving = true;
                ze.CompressionMethod = ZipEntryCompressionMethod.Deflate;
                _zipOutputStream.Write(data, 0, data.Length);
                _zipOutputStream.Flush();
            }
        }

        /// <summary>
        /// Parses a template entry into a tree without changing it. Unlike ExportIwa, it neither
        /// runs Export nor stores the result, and the caller closes the stream.
        /// </summary>
        internal MessageTreeNode ExportEntryRoot(Stream inputIwaStream)
        {
            SnappyDecompressor decompressor = new SnappyDecompressor();
            //Get uncompressed data
            byte[] uncompressedData = decompressor.UncompressIwa(inputIwaStream);
    
            MessageTreeNode root = new MessageTreeNode(null);
            ImpProtos.ReadIwa(uncompressedData, root);
            return root;
        }

        internal MessageTreeNode ExportIwa(Workbook workbook, String outputIwaName, Stream inputIwaStream, 
            ZipOutputStream _zipOutputStream, bool isPre)
        {
            SnappyDecompressor decompressor = new SnappyDecompressor();
            //Get uncompressed data
            byte[] uncompressedData = decompressor.UncompressIwa(inputIwaStream);
            //Root Node
            MessageTreeNode root = new MessageTreeNode(null);
            ImpProtos.ReadIwa(uncompressedData, root);

            Export(workbook, root, _zipOutputStream, outputIwaName, isPre);
            // Hashtable.Add throws on a duplicate key, so each name can be pre-exported only once
            // per Write. The later loop in ExportAllIwas checks ContainsKey and keeps these edited
            // trees.
            _roots.Add(outputIwaName, root);
            return root;
        }

        /// <summary>
        /// Converts a Stream to byte[]
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private byte[] StreamToByteArray(Stream stream)
        {
            // A seekable stream is rewound and read in one call of its full Length. Any other
            // stream is copied into memory in 8192-byte chunks until Read returns 0.
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
                byte[] imgBytes = new byte[stream.Length];
                stream.Read(imgBytes, 0, imgBytes.Length);
                return imgBytes;
            }
            else
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] buffer = new byte[8192];
                    int bytesRead;
                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, bytesRead);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Regardless of whether it is a PList file or an image stream, this method converts the stream into bytes and writes it to the package.
        /// </summary>
        private void WritePlistAndPicture(ZipOutputStream _zipOutputStream, string entryName, Stream entryStream)
        {

            ZipEntry ze = _zipOutputStream.PutNextEntry(entryName);

            
            // The bytes are copied unchanged, so these entries keep the template's content. They
            // reach the zip during the enumeration in ExportAllIwas, ahead of all .iwa entries.
            byte[] data = StreamToByteArray(entryStream);

            ze.AlternateEncodingUsage = ZipOption.Always;
            ze.EmitTimesInWindowsFormatWhenSaving = true;
            ze.CompressionMethod = ZipEntryCompressionMethod.Deflate;
            _zipOutputStream.Write(data, 0, data.Length);
            _zipOutputStream.Flush();

        }

        /// <summary>
        /// Needs the trees of every entry already in roots and the per-sheet id tables filled by
        /// the pre-process stage.
        /// </summary>
        internal void ExportSecondStage(Workbook workbook, Hashtable roots)
        {
            IDictionaryEnumerator _enumerator2 = roots.GetEnumerator();
            string s2;
            MessageTreeNode root;
            int texts = 0;
            while (_enumerator2.MoveNext())
            {
                root = (MessageTreeNode)_enumerator2.Value;
                s2 = (string)_enumerator2.Key;
                texts = 0;
                // For each entry, all sheets are tried. A key containing a sheet's string-table
                // DataList id gets that sheet's shared strings, and one containing its
                // format-table id gets the workbook's number formats.
                for (; texts < workbook.Worksheets.Count; texts++)
                {
                    if (s2.Contains("Index/Tables/DataList-" + ExpCalculationEngine.stringTable_IDs[texts]))
                    {
                        ExpSharedString.SetSharedString(root, workbook.Worksheets[texts]);
                    }
                    else if (s2.Contains("Index/Tables/DataList-" + ExpCalculationEngine.format_table_IDs[texts]))
                    {
                        CustomFormatInfo.NumberFormat(workbook, _saveOptions, root, ExpMetadataIwa.format_table_name);
                    }
                }
            }

            //Add cells
            MessageTreeNode node = (MessageTreeNode)roots["Index/Tables/Tile.iwa"];
            AbstractMessage am = node._children[1]._value;
            if (am.mesgs.Count!=0)
            {
                am.mesgs.Clear();
            }
            ExpTileRowInfo expTileRowInfo = new ExpTileRowInfo();
            expTileRowInfo.SetCellsValue(this,workbook.Worksheets[0], 0, node, _roots);

            for (int i = 0; i < workbook.Worksheets.Count; i++)
            {
                // Only even positions of tileFile_IDs name a sheet's tile entry, so sheet i uses
                // index 2*i. A missing key makes Hashtable return null, and that sheet is skipped.
                string mapKey = "Index/Tables/Tile-" + ExpCalculationEngine.tileFile_IDs[2 * i] + ".iwa";
                node = (MessageTreeNode)roots[mapKey];
                if (node == null)
                {
                    continue;
                }
                expTileRowInfo = new ExpTileRowInfo();
                expTileRowInfo.SetCellsValue(this, workbook.Worksheets[i], i, node, _roots);
            }
        }

        /// <summary>
        /// First export others which are not "data" and "message", write them into the package to reserve position
        /// </summary>
        /// <param name="_zipOutputStream"></param>
        internal void ExportAllIwas(ZipOutputStream _zipOutputStream)
        {
            //Stream which is read from "numbertTemplate"
            Stream inputFileStream = PalSystem.FetchResourceStream("Aspose.Cells.Converter.Numbers13.numberTemplate.zip");

            // The finally block disposes the template zip and closes its stream even if parsing
            // fails. Finish runs only after a successful pass.
            ZipFile inputFile = null;
            try
            {
            inputFile = ZipFile.Read(inputFileStream);
            PreExportEntries(inputFile, _zipOutputStream);

            IEnumerator _enumerator = inputFile.GetEnumerator();
            while (_enumerator.MoveNext())
            {
                ZipEntry ze = (ZipEntry)_enumerator.Current;
                // DocumentIdentifier, plist and jpg entries are copied byte for byte. Directories
                // are skipped, and every other entry is parsed as an .iwa tree.
                if (ze.Name.Contains("DocumentIdentifier") || ze.Name.EndsWith(".plist") || ze.Name.EndsWith(".jpg"))
                {
                    using (Stream input = inputFile.GetInputStream(ze))
                    {
                        WritePlistAndPicture(_zipOutputStream, ze.Name, input);
                    }
                }
                else 
                {
                    if (ze.IsDirectory)
                        continue;
                    try
                    {
                        //First export iwa files except "Index/Document.iwa", "Index/CalculationEngine.iwa","Index/Metadata.iwa"
                        Stream inputIwaStream = inputFile.GetInputStream(ze);
                        MessageTreeNode root = ExportEntryRoot(inputIwaStream);

                        // Keys already present are the three pre-exported index entries; skipping
                        // them keeps their edited trees instead of fresh template copies.
                        if (!_roots.ContainsKey(ze.Name))
                        {
                            _roots.Add(ze.Name, root);
                        }
                        inputIwaStream.Close();
                    }
                    catch (Exception ex)
                    {
                        // Any parse or read failure is rethrown as an InvalidData CellsException
                        // that carries only the original message.
                        throw new CellsException(ExceptionType.InvalidData, ex.Message);
                    }
                }
            }

            //Generate second stage
            ExportSecondStage(_workbook, _roots);

            //Write others
            IDictionaryEnumerator _enumerator2 = _roots.GetEnumerator();
            // Hashtable order is unspecified, so the .iwa entries appear in the package in hash
            // order, not template order.
            while (_enumerator2.MoveNext())
            {
                //write other iwas into the package
                ExptoZip((MessageTreeNode)(_enumerator2.Value), (string)(_enumerator2.Key), _roots);
            }

            }
            finally
            {
                if (inputFile != null)
                {
                    inputFile.Dispose();
                }
                inputFileStream.Close();
            }
            _zipOutputStream.Finish();
        }

        /// <summary>
        /// Starts an entry on s, sets its comment and the current time, and returns a new IwaWriter
        /// that is not connected to s or to the entry.
        /// </summary>
        internal static IwaWriter CreateIwaWriter(String entryName, ZipOutputStream s, String comment)
        {
            ZipEntry ze = s.PutNextEntry(entryName);
            ze.Comment = comment;
            ze.DateTime = DateTime.Now;
            IwaWriter iwaWriter = new IwaWriter();//Snappy
            return iwaWriter;
        }

        /// <summary>
        /// OutputToStream. Init _zipOutputStream
        /// </summary>
        internal void Write(Stream stream)
        {
            lock (saveLock)
            {
                //roots for all messages' nodes in specific iwa
                _roots = new Hashtable();
                // Every save starts the id counter from the same value, so repeated saves of the
                // same workbook draw the same sequence of ids.
                identifier = 910000;
                _zipOutputStream = new ZipOutputStream(stream);
                // CompressionLevel.Level2 and Zip64Option.Default apply to each entry written
                // through this stream.
                _zipOutputStream.CompressionLevel = CompressionLevel.Level2;
                _zipOutputStream.EnableZip64 = Zip64Option.Default;

                ExportAllIwas(_zipOutputStream);
            }
        }

        /// <summary>
        /// Export "Data" First and type is not "Message" usually
        /// </summary>
        internal void CreateIWAFile(int sheetIdx, string preFix, string fileName, long identifier, int type, string version)
        {
            String fullName = preFix + fileName;
            MessageTreeNode root = new MessageTreeNode(null);

            MessageMgr.Add_TSP_ArchiveInfo(root, identifier, type, version);
            StandardMessage n = null;

            // Tile files are recognized by name before any id test is made.
            if (fileName.Contains("Tile"))
            {
                n = expCalculationEngine.AddTileFile();
            }
            else
            {
                // Each id table is indexed by sheetIdx, so only ids belonging to that sheet are
                // matched. Row and column header ids both produce a header storage bucket.
                if (fileName.Contains(ExpCalculationEngine.stringTable_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(1, 1);
                }
                else if (fileName.Contains(ExpCalculationEngine.format_table_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(2, 1);
                }
                else if (fileName.Contains(ExpCalculationEngine.formula_table_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(3, 1);
                }
                else if (fileName.Contains(ExpCalculationEngine.styleTable_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(4, 1);
                }
                else if (fileName.Contains(ExpCalculationEngine.rowHeaders_IDs[sheetIdx].ToString()) ||
                    fileName.Contains(ExpCalculationEngine.columnHeaders_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddHeaderStorageBucket(1);
                }
                else if (fileName.Contains(ExpCalculationEngine.conditionalstyletable_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(9, 1);
                }
                else if (fileName.Contains(ExpCalculationEngine.commentStorageTable_IDs[sheetIdx].ToString()))
                {
                    n = expCalculationEngine.AddTableDataList(10, 1);
                }
                else if (fileName.Contains("ObjectContainer.iwa"))
                {
                    n = AddObjectContainerFile();
                }
                else
                {
                    throw new CellsException(ExceptionType.IO, "This type of file is not processed!");
                }
            }
            MessageTreeNode.AddChildToLast(root, new MessageTreeNode(n));

            // Sizes are recomputed before storing. The Hashtable.Add call throws if fullName is
            // already present in _roots.
            MessageTreeNode.ReCalculateSize(root);
            _roots.Add(fullName, root);
        }

        internal StandardMessage AddObjectContainerFile()
        {
            // Creates a .TSP.ObjectContainer message and adds the field defined at index 1 as a
            // varint with tag 1 and value 1.
            StandardMessage n = new StandardMessage((DefMessage)(ImpProtos.messageArchive.messageMaps[".TSP.ObjectContainer"]), true);
            StandardFieldInfo i = (StandardFieldInfo)ImpProtos.CreateField((DefMessageField)n.defMsg.Fields[1], new Protobufs.ProtobufTag(1, Protobufs.WireType.Varint), 1u);
            n.fields.Add(i);
            return n;
        }

    }
}
