/*
 * Builds and patches the message trees of a spreadsheet table export: the table model and its data
 * store, the column and row UID map, stroke layers for borders, the merged-cell formula store,
 * calculation-engine owner entries and comment storage. PreProcess must run first. It reads the
 * template table model through GetIDs into static fields and fills slot 0 of the static per-sheet
 * ID lists, which later methods index by sheetIdx or append to. New objects take IDs from the
 * shared counter ExpNumbers13.identifier, and an ArchiveInfo node carrying an ID is followed by
 * its payload node. Sizes are recomputed inner message first, then parents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Protobufs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Apart from commentReplies, every field is static, so all instances share one set of IDs.
    /// PreProcess reinitialises the ID lists, while scalar IDs keep their previous values until
    /// GetIDs overwrites them.
    /// </summary>
    internal class ExpCalculationEngine
    {
        /// <summary>
        /// UUID string from field 1 of the template table model, set by GetIDs. The cell-dependency
        /// builders look it up in table_IDs; when it is found at index 0, they take the first-table
        /// branch for the owner ID written into each edge.
        /// </summary>
        internal static string table_ID;
        /// <summary>
        /// Reference target read by GetIDs from the table model's field 3 message.
        /// </summary>
        internal static long table_style_ID;
        /// <summary>
        /// This and the next three scalar IDs are reference targets GetIDs reads from the template
        /// data store's sub-messages 4, 5, 6 and 22. PreProcess then copies each into slot 0 of the
        /// matching per-sheet list.
        /// </summary>
        internal static long stringTable_ID;
        internal static long style_table_ID;
        internal static long formula_table_ID;
        internal static long format_table_ID;
        /// <summary>
        /// Read from the table model's references at field 18 (this one) and field 24 (the next
        /// one).
        /// </summary>
        internal static long body_cell_style_ID;
        internal static long body_text_style_ID;
        /// <summary>
        /// Targets of the table model's references at fields 34 and 35. They become slot 0 of the
        /// matching lists, which Add_TableModeArchive reads back as the references for each sheet.
        /// </summary>
        internal static long hidden_state_formula_owner_for_columns;
        internal static long hidden_state_formula_owner_for_rows;
        /// <summary>
        /// Archive identifiers of table models. PreProcess stores the template's, taken from the
        /// ArchiveInfo node just before the TableModelArchive node.
        /// </summary>
        internal static LongArrayList tableModel_IDs;
        /// <summary>
        /// Taken during PreProcess from the first field of the message held by the root's first
        /// child.
        /// </summary>
        internal static long calculationEngine_ID;
        /// <summary>
        /// Data-store references at field 19 (comment storage) and, for the next field, field 18
        /// (conditional styles).
        /// </summary>
        internal static long commentStorageTable_ID;
        internal static long conditionalstyletable_ID;

        /// <summary>
        /// Two slots per sheet: sheet k's tile reference lives at index 2k, and the slot after it
        /// stays 0. For example, Add_TST_DataStore for sheet 1 writes index 2, so the list needs at
        /// least three entries by then.
        /// </summary>
        internal static LongArrayList tileFile_IDs;
        /// <summary>
        /// Per-sheet list indexed by sheet number. Add_TST_DataStore overwrites slot sheetIdx of
        /// this list and of the style, formula, format, conditional style and comment lists, so
        /// that slot must already exist. PreProcess fills slot 0 for the template sheet.
        /// </summary>
        internal static LongArrayList stringTable_IDs;
        internal static LongArrayList styleTable_IDs;
        internal static LongArrayList formula_table_IDs;
        internal static LongArrayList format_table_IDs;
        /// <summary>
        /// Unlike the lists above, these two grow by Add in Add_TST_DataStore, so their positions
        /// follow the order of calls rather than sheetIdx.
        /// </summary>
        internal static LongArrayList rowHeaders_IDs;
        internal static LongArrayList columnHeaders_IDs;
        /// <summary>
        /// Appended in Add_TableModeArchive, one entry per call, after PreProcess has put the
        /// template's values at slot 0.
        /// </summary>
        internal static LongArrayList base_column_row_uids_IDs;
        internal static LongArrayList stroke_sidecar_IDs;
        internal static LongArrayList commentStorageTable_IDs;
        internal static LongArrayList conditionalstyletable_IDs;

        /// <summary>
        /// Table UUID strings by sheet. Add_FormulaStoreArchive reads entry sheetIdx, and the
        /// dependency builders search the list for table_ID.
        /// </summary>
        internal static List<string> table_IDs;
        /// <summary>
        /// The row headers reference sits inside the data store's field 1 HeaderStorage message;
        /// the column headers reference is the field 2 child itself.
        /// </summary>
        internal static long rowHeaders_ID;
        internal static long columnHeaders_ID;
        /// <summary>
        /// Targets of the table model's references at fields 46 (this one) and 49 (the next one).
        /// </summary>
        internal static long base_column_row_uids_id;
        internal static long stroke_sidecar_id;
        /// <summary>
        /// Tile reference read from the data store's field 3, nested two messages deep under
        /// TileStorage and its Tile.
        /// </summary>
        internal static long tile_ID;
        /// <summary>
        /// Instance list of reply identifiers for the threaded comment being written. ProessComment
        /// replaces it before calling Add_TSD_ThreadFirstCommentStorageArchive, which appends one
        /// ID per reply; ProessComment then reads the IDs back in the same order.
        /// </summary>
        internal LongArrayList commentReplies;
        /// <summary>
        /// Read at index sheetIdx by Add_TableModeArchive to fill references 34 and 35, so entries
        /// for a sheet have to be present before its table model is built.
        /// </summary>
        internal static LongArrayList hidden_state_formula_owner_for_columns_IDs;
        internal static LongArrayList hidden_state_formula_owner_for_rows_IDs;

        /// <summary>
        /// Internal formula owner IDs by table position. Slot 0 holds a 0 placeholder, because the
        /// first-table branch in the dependency builders writes INIT_COLUMN_CNT - 1 instead of
        /// reading this list.
        /// </summary>
        internal static IntArrayList internal_formula_owner_IDs_for_table;
        /// <summary>
        /// Allocated by the conditional-format overload of Add_FormulaOwnerDependenciesArchive and
        /// reset to 0 by PreProcess.
        /// </summary>
        internal static long cell_record_tiles_id;// For Conditional
        /// <summary>
        /// The builders raise row counts below this floor to it, so 10 rows become 22.
        /// Add_TST_DataStore also passes this constant as a field number, 22, which is the field
        /// GetIDs reads as format_table_ID.
        /// </summary>
        internal const int INIT_ROW_CNT = 22;// Least number of rows
        /// <summary>
        /// The builders raise column counts below this floor to it, so 3 data columns become 7.
        /// INIT_COLUMN_CNT - 1, that is 6, is the owner ID written into expanded edges for the
        /// first table.
        /// </summary>
        internal const int INIT_COLUMN_CNT = 7;// Least number of columns

        /// <summary>
        /// Prepares the shared state from a template calculation-engine tree. It resets every
        /// static ID list, reads the template table model's reference targets through GetIDs,
        /// stores them as slot 0 of the per-sheet lists, and then strips the conditional-format
        /// pieces. It has to run before any method that indexes the lists by sheetIdx.
        /// </summary>
        internal void PreProcess(MessageTreeNode _root)
        {
            // Fresh lists on each call, so IDs left over from an earlier export do not shift the
            // sheet indexes of this one.
            table_IDs = new List<string>();
            tableModel_IDs = new LongArrayList(32);
            tileFile_IDs = new LongArrayList(64);
            stringTable_IDs = new LongArrayList(64);
            styleTable_IDs = new LongArrayList(64);
            formula_table_IDs = new LongArrayList(64);
            format_table_IDs = new LongArrayList(64);
            rowHeaders_IDs = new LongArrayList(64);
            columnHeaders_IDs = new LongArrayList(64);
            base_column_row_uids_IDs = new LongArrayList(64);
            stroke_sidecar_IDs = new LongArrayList(64);
            commentStorageTable_IDs = new LongArrayList(64);
            hidden_state_formula_owner_for_columns_IDs = new LongArrayList(64);
            hidden_state_formula_owner_for_rows_IDs = new LongArrayList(64);
            conditionalstyletable_IDs = new LongArrayList(64);
            internal_formula_owner_IDs_for_table = new IntArrayList(32);
            // Placeholder for the first table; see internal_formula_owner_IDs_for_table.
            internal_formula_owner_IDs_for_table.Add(0);

            // Reads the value of the first field in the message held by the root's first child.
            // The cast assumes that value was stored as a long.
            calculationEngine_ID = (long)_root._children[0]._value.fields[0].value;

            // The ArchiveInfo node that precedes the table model node carries the model's
            // identifier in its first field, so the left sibling gives the table model's archive
            // ID.
            MessageTreeNode TableModelArchiveNode = MessageTreeNode.FindMassageNode(_root, ".TST.TableModelArchive");
            MessageTreeNode leftMsg = TableModelArchiveNode.GetLeftSibling();
            long ID = (long)leftMsg._value.fields[0].value;
            tableModel_IDs.Add(ID);

            // GetIDs fills the static scalar IDs from this message; the Add calls below copy those
            // values, so GetIDs has to run first.
            AbstractMessage tableModelArchive = MessageTreeNode.FindMassage(_root, ".TST.TableModelArchive");
            GetIDs(tableModelArchive);
            table_IDs.Add(table_ID);
            // tileFile_IDs takes two entries per sheet, the tile ID and a 0, which is why
            // Add_TST_DataStore addresses it at 2 * sheetIdx.
            tileFile_IDs.Add(tile_ID);
            tileFile_IDs.Add(0);
            stringTable_IDs.Add(stringTable_ID);
            styleTable_IDs.Add(style_table_ID);
            formula_table_IDs.Add(formula_table_ID);
            format_table_IDs.Add(format_table_ID);
            rowHeaders_IDs.Add(rowHeaders_ID);
            columnHeaders_IDs.Add(columnHeaders_ID);
            base_column_row_uids_IDs.Add(base_column_row_uids_id);
            stroke_sidecar_IDs.Add(stroke_sidecar_id);
            commentStorageTable_IDs.Add(commentStorageTable_ID);
            conditionalstyletable_IDs.Add(conditionalstyletable_ID);
            hidden_state_formula_owner_for_columns_IDs.Add(hidden_state_formula_owner_for_columns);
            hidden_state_formula_owner_for_rows_IDs.Add(hidden_state_formula_owner_for_rows);
            // Runs after GetIDs, so the IDs above come from the table model before its CFUUID
            // child is removed.
            DeleteConditionalFormatInfo(_root, tableModelArchive);

            // No cell record tiles have been allocated yet for this export.
            cell_record_tiles_id = 0;
        }

        /// <summary>
        /// Remove conditional format sections
        /// </summary>
        /// <param name="_root"></param>
        /// <param name="tableModelArchive"></param>
        internal void DeleteConditionalFormatInfo(MessageTreeNode _root, AbstractMessage tableModelArchive)
        {
            #region owner ID map entry
            // The owner ID map is the first child message of the first message under the root's
            // second child node. Add_OwnerIDMap_Entry reaches it by the same path.
            StandardMessage internalRecordIDsMap = (StandardMessage)((StandardMessage)_root._children[1]._value.mesgs[0]).mesgs[0];
            foreach (StandardMessage mesg in internalRecordIDsMap.mesgs)
            {
                // Entries are matched on the value of their first field. Only the first entry
                // whose value is 9 is removed.
                if ((uint)((StandardFieldInfo)mesg.fields[0]).value == (uint)9)
                {
                    // The break right after the removal stops the loop from enumerating the list
                    // it just changed. The size is refreshed because the map's encoded length has
                    // shrunk.
                    internalRecordIDsMap.mesgs.Remove(mesg);
                    internalRecordIDsMap.size = internalRecordIDsMap.GetSize();
                    break;
                }
            }
            #endregion

            #region metadata's components
            // This is the same message that holds the owner ID map; here it is scanned for
            // TSP.Reference children.
            StandardMessage componentsMsg = (StandardMessage)_root._children[1]._value.mesgs[0];
            foreach (StandardMessage component in componentsMsg.mesgs)
            {
                // The reference to archive 904990 is removed from the component list, so nothing
                // points at the archive pair deleted below.
                if (component.defMsg.Type == ".TSP.Reference" && (long)((StandardFieldInfo)component.fields[0]).value == 904990)
                {
                    componentsMsg.mesgs.Remove(component);
                    componentsMsg.size = componentsMsg.GetSize();
                    break;
                }
            }
            // The ArchiveInfo node with that identifier is followed by its payload node. The
            // sibling is fetched while the info node is still in the tree, and then both are
            // removed.
            MessageTreeNode msgNode_904990 = MessageTreeNode.FindMassageNodeByID(_root, ".TSP.ArchiveInfo", 904990);
            MessageTreeNode msgNode_904990_right = msgNode_904990.GetRightSibling();
            _root.RemoveChild(msgNode_904990);
            _root.RemoveChild(msgNode_904990_right);
            #endregion

            #region remove CFUUID archive
            // Only the first TSP.CFUUIDArchive child of the table model is dropped; the loop stops
            // at that point.
            foreach (StandardMessage cfInfo in tableModelArchive.mesgs)
            {
                if (cfInfo.defMsg.Type == ".TSP.CFUUIDArchive")
                {
                    tableModelArchive.mesgs.Remove(cfInfo);
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds a standalone TST.HeaderStorageBucket whose only field, number 1, holds
        /// bucketHashFunction as an unsigned varint. For example, 3 becomes field 1 = 3. The caller
        /// places the message in a tree.
        /// </summary>
        internal StandardMessage AddHeaderStorageBucket(int bucketHashFunction)
        {
            StandardMessage headerStorageBucket = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HeaderStorageBucket"], true);

            // defMsg.Fields is indexed by field number, and the tag passed alongside uses the same
            // number, so both have to change together when a field is moved.
            StandardFieldInfo hashFunctionFI = ImpProtos.CreateField((DefMessageField)headerStorageBucket.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)bucketHashFunction);
            headerStorageBucket.fields.Add(hashFunctionFI);

            // The size is computed after the last field is added, because it is the encoded length
            // of the fields present at that moment.
            headerStorageBucket.size = headerStorageBucket.GetSize();
            return headerStorageBucket;
        }

        /// <summary>
        /// Builds a TST.TableDataList with listType in field 1 and nextListID in field 2. listType
        /// goes through CreateField as an int with a length-delimited tag, while nextListID is cast
        /// to uint and tagged as a varint.
        /// </summary>
        internal StandardMessage AddTableDataList(int listType, int nextListID)
        {
            StandardMessage tableDataList = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableDataList"], true);

            StandardFieldInfo listTypeFI = ImpProtos.CreateField((DefMessageField)tableDataList.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                listType);
            tableDataList.fields.Add(listTypeFI);

            StandardFieldInfo nextListIDFI = ImpProtos.CreateField((DefMessageField)tableDataList.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)nextListID);
            tableDataList.fields.Add(nextListIDFI);

            tableDataList.size = tableDataList.GetSize();
            return tableDataList;
        }


        /// <summary>
        /// Creates an empty TST.Tile. Fields 1 to 4 are 0, field 6 is 5, field 7 is true, and no
        /// field 5 is written. Adding rows later changes the message's encoded length, so GetSize
        /// has to be called again afterwards.
        /// </summary>
        internal StandardMessage AddTileFile()
        {
            StandardMessage tileFile = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.Tile"], true);
            StandardFieldInfo nextTileRowID = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)0);
            tileFile.fields.Add(nextTileRowID);

            StandardFieldInfo saveTokenFI = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)0);
            tileFile.fields.Add(saveTokenFI);

            StandardFieldInfo tileRowCountFI = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)0);
            tileFile.fields.Add(tileRowCountFI);

            StandardFieldInfo formatVersionFI = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[4],
                new ProtobufTag(4, WireType.Varint),
                (uint)0);
            tileFile.fields.Add(formatVersionFI);

            StandardFieldInfo versionFI = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[6],
                new ProtobufTag(6, WireType.Varint),
                (uint)5);
            tileFile.fields.Add(versionFI);

            StandardFieldInfo visibleFI = ImpProtos.CreateField((DefMessageField)tileFile.defMsg.Fields[7],
                new ProtobufTag(7, WireType.Varint),
                (bool)true);
            tileFile.fields.Add(visibleFI);

            tileFile.size = tileFile.GetSize();
            return tileFile;
        }

        /// <summary>
        /// Builds the TST.DataStore for sheet sheetIdx and records each ID it allocates in the
        /// per-sheet lists. Nine IDs are taken from ExpNumbers13.identifier in a fixed order: row
        /// headers, column headers, tile, string table, styles, formulas, conditional styles,
        /// comment storage, number formats. If the counter stands at 100, row headers get 101 and
        /// formats get 109. Each reference's field number matches a case GetIDs reads back.
        /// </summary>
        internal StandardMessage Add_TST_DataStore(int sheetIdx)
        {
            StandardMessage dataStore = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.DataStore"]);
            #region versionFI
            StandardFieldInfo versionFI = ImpProtos.CreateField((DefMessageField)dataStore.defMsg.Fields[7],
                new ProtobufTag(7, WireType.Varint),
                (uint)1);
            dataStore.fields.Add(versionFI);
            #endregion

            #region next_formula_ID_column
            StandardFieldInfo next_formula_ID_columnFI = ImpProtos.CreateField((DefMessageField)dataStore.defMsg.Fields[8],
                new ProtobufTag(8, WireType.Varint),
                (uint)0);
            dataStore.fields.Add(next_formula_ID_columnFI);
            #endregion

            #region legacy_header_storage_version
            StandardFieldInfo legacyHeaderStorageVerisonFI = ImpProtos.CreateField((DefMessageField)dataStore.defMsg.Fields[14],
                new ProtobufTag(14, WireType.Varint),
                (uint)4);
            dataStore.fields.Add(legacyHeaderStorageVerisonFI);
            #endregion

            #region row_headers
            // Row headers are wrapped in a TST.HeaderStorage with field 1 set to 1, and the
            // reference sits inside it. That is why GetIDs reads rowHeaders_ID through
            // submesg.mesgs[0].
            StandardMessage headerStorageMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HeaderStorage"]);
            StandardFieldInfo fi = ImpProtos.CreateField((DefMessageField)headerStorageMsg.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)1);
            headerStorageMsg.fields.Add(fi);

            // The pre-increment gives a new identifier. rowHeaders_IDs grows by Add, so its
            // entries follow call order.
            long identifier = ++ExpNumbers13.identifier;
            rowHeaders_IDs.Add(identifier);
            headerStorageMsg.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 2));
            // Tags on nested messages are set by hand: the HeaderStorage lands at field 1 of the
            // data store, and its size is computed only after its reference child is in place.
            headerStorageMsg.tag.WireType = WireType.LengthDelimited;
            headerStorageMsg.tag.FieldIndex = 1;
            headerStorageMsg.size = headerStorageMsg.GetSize();
            dataStore.mesgs.Add(headerStorageMsg);
            #endregion

            #region column_headers
            identifier = ++ExpNumbers13.identifier;
            columnHeaders_IDs.Add(identifier);
            // Column headers are referenced directly at field 2, without a HeaderStorage wrapper.
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 2));
            #endregion

            #region tiles
            StandardMessage tileStorage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TileStorage"]);
            StandardFieldInfo tileSizeFI = ImpProtos.CreateField((DefMessageField)tileStorage.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)256);//Cell unit length for single tile
            tileStorage.fields.Add(tileSizeFI);

            // A single TST.TileStorage.Tile with tile row index 0 holds the reference. GetIDs
            // reads tile_ID through two levels of mesgs[0] because of this nesting.
            StandardMessage tile = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TileStorage.Tile"]);
            StandardFieldInfo tile_tile_row_index = ImpProtos.CreateField((DefMessageField)tile.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)0);
            tile.fields.Add(tile_tile_row_index);

            identifier = ++ExpNumbers13.identifier;
            // The slot is 2 * sheetIdx, not sheetIdx, because tileFile_IDs holds two entries per
            // sheet; for sheet 2 it is index 4.
            tileFile_IDs[2 * sheetIdx] = identifier;
            tile.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 2));
            tile.tag.WireType = WireType.LengthDelimited;
            tile.tag.FieldIndex = 1;
            tile.size = tile.GetSize();

            // The tile is sized before it is added and the storage after, since each size covers
            // the children already attached.
            tileStorage.mesgs.Add(tile);
            tileStorage.tag.WireType = WireType.LengthDelimited;
            tileStorage.tag.FieldIndex = 3;
            tileStorage.size = tileStorage.GetSize();
            dataStore.mesgs.Add(tileStorage);
            #endregion

            #region string table
            identifier = ++ExpNumbers13.identifier;
            // This is an indexed assignment rather than Add, so slot sheetIdx must already exist
            // in stringTable_IDs. The same holds for the style, formula, conditional style,
            // comment and format lists below.
            stringTable_IDs[sheetIdx] = identifier;
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 4));
            #endregion

            #region styles
            identifier = ++ExpNumbers13.identifier;
            styleTable_IDs[sheetIdx] = identifier;
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 5));
            #endregion

            #region formulas
            identifier = ++ExpNumbers13.identifier;
            formula_table_IDs[sheetIdx] = identifier;
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 6));
            #endregion

            #region TableRBTree
            // A TST.TableRBTree at field 9 with one node whose fields 1 and 2 are 0, followed by a
            // second, empty TableRBTree at field 10.
            StandardMessage linkStorage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableRBTree"]);
            StandardMessage linkRBTreeNode = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableRBTree.Node"]);
            StandardFieldInfo linkRBTreeNodeFI = ImpProtos.CreateField((DefMessageField)linkRBTreeNode.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)0);
            linkRBTreeNode.fields.Add(linkRBTreeNodeFI);
            StandardFieldInfo innerNodeCountFI = ImpProtos.CreateField((DefMessageField)linkRBTreeNode.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)0);
            linkRBTreeNode.fields.Add(innerNodeCountFI);
            linkRBTreeNode.tag.WireType = WireType.LengthDelimited;
            linkRBTreeNode.tag.FieldIndex = 1;
            linkRBTreeNode.size = linkRBTreeNode.GetSize();
            linkStorage.mesgs.Add(linkRBTreeNode);
            linkStorage.tag.WireType = WireType.LengthDelimited;
            linkStorage.tag.FieldIndex = 9;
            linkStorage.size = linkStorage.GetSize();
            dataStore.mesgs.Add(linkStorage);

            StandardMessage wallpaperRunArr = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableRBTree"]);
            wallpaperRunArr.tag.WireType = WireType.LengthDelimited;
            wallpaperRunArr.tag.FieldIndex = 10;
            wallpaperRunArr.size = wallpaperRunArr.GetSize();
            dataStore.mesgs.Add(wallpaperRunArr);
            #endregion

            #region identifier 905013
            // The references at fields 11, 12, 16, 17, 20 and 21 use fixed identifiers rather than
            // counter values, so the data store of every sheet built here points at the same
            // targets.
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(905013, 11));
            #endregion

            #region identifier 904484
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(904484, 12));
            #endregion

            #region identifier 905205
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(905205, 16));
            #endregion

            #region identifier 904492
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(904492, 17));
            #endregion

            #region conditional style table
            identifier = ++ExpNumbers13.identifier;
            conditionalstyletable_IDs[sheetIdx] = identifier;
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 18));
            #endregion

            #region comment storage
            identifier = ++ExpNumbers13.identifier;
            // ProessComment matches metadata component entries against this value. For sheets
            // after the first, it also builds the DataList file key from it.
            commentStorageTable_IDs[sheetIdx] = identifier;
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 19));
            #endregion

            #region identifier 904483
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(904483, 20));
            #endregion

            #region identifier 904499
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(904499, 21));
            #endregion

            #region number format refs
            identifier = ++ExpNumbers13.identifier;
            format_table_IDs[sheetIdx] = identifier;
            // The field number comes from INIT_ROW_CNT, so changing the row floor would also move
            // this reference away from field 22, where GetIDs looks for it.
            dataStore.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, ExpCalculationEngine.INIT_ROW_CNT));
            #endregion
            // The data store is tagged as field 4 of the table model, matching case 4 in GetIDs.
            // It is sized last, so every nested size is already set.
            dataStore.tag.WireType = WireType.LengthDelimited;
            dataStore.tag.FieldIndex = 4;
            dataStore.size = dataStore.GetSize();
            return dataStore;
        }

        /// <summary>
        /// Builds a TST.FormulaStoreArchive whose field 2 holds next_formula_index as a uint, and
        /// tags the message itself as field 2. Add_FormulaStoreArchive later overwrites that field
        /// with the number of merged ranges.
        /// </summary>
        internal StandardMessage Add_TST_FormulaStoreArchive(int next_formula_index)
        {
            StandardMessage formulaStore = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.FormulaStoreArchive"]);
            StandardFieldInfo version = ImpProtos.CreateField((DefMessageField)formulaStore.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)(next_formula_index));
            formulaStore.fields.Add(version);
            formulaStore.tag.FieldIndex = 2;
            formulaStore.size = formulaStore.GetSize();
            return formulaStore;
        }

        /// <summary>
        /// Builds a TST.HiddenStateFormulaOwnerArchive with field 3 set to false and one CFUUID
        /// child from MessageMgr.Add_TSP_CFUUIDArchive(1). No size or tag is set here.
        /// </summary>
        internal StandardMessage Add_TST_HiddenStateFormulaOwnerArchive()
        {
            StandardMessage ownerArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HiddenStateFormulaOwnerArchive"], true);
            StandardFieldInfo hidden = ImpProtos.CreateField(
                            (DefMessageField)ownerArchive.defMsg.Fields[3],
                            new ProtobufTag(3, WireType.Varint),
                            (bool)false);
            ownerArchive.fields.Add(hidden);
            StandardMessage hiddenStateInternalFormulaOwnerID = MessageMgr.Add_TSP_CFUUIDArchive(1);
            ownerArchive.mesgs.Add(hiddenStateInternalFormulaOwnerID);
            return ownerArchive;
        }

        /// <summary>
        /// The message is used to record merged cells archive info.
        /// </summary>
        /// <returns></returns>
        internal StandardMessage Add_TST_MergeOwnerArchive()
        {
            // The CFUUID child is added before the formula store, which leaves the formula store
            // at mesgs[1]; Add_FormulaStoreArchive relies on that position.
            StandardMessage mergeOwnerArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.MergeOwnerArchive"]);
            StandardMessage mergeInternalFormulaOwnerID = MessageMgr.Add_TSP_CFUUIDArchive(1);
            mergeOwnerArchive.mesgs.Add(mergeInternalFormulaOwnerID);
            // The store starts with next formula index 1 and no formula pairs.
            StandardMessage formulaStore = Add_TST_FormulaStoreArchive(1);
            mergeOwnerArchive.mesgs.Add(formulaStore);
            // Tagged as field 47 of the table model, which is where Add_TableModeArchive places
            // it.
            mergeOwnerArchive.tag.FieldIndex = 47;
            mergeOwnerArchive.size = mergeOwnerArchive.GetSize();
            return mergeOwnerArchive;
        }

        /// <summary>
        /// Add sort info of the table
        /// </summary>
        /// <param name="sortType"></param>
        /// <returns></returns>
        internal StandardMessage Add_TST_TableSortOrderArchive(int sortType)
        {
            // sortType is stored in field 1 with a length-delimited tag; Add_TableModeArchive
            // passes 0. The message is placed at field 44 of the table model.
            StandardMessage tableSortOrderArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableSortOrderArchive"]);
            StandardFieldInfo versionFI = ImpProtos.CreateField(
                (DefMessageField)tableSortOrderArchive.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                sortType);
            tableSortOrderArchive.fields.Add(versionFI);
            tableSortOrderArchive.tag.WireType = WireType.LengthDelimited;
            tableSortOrderArchive.tag.FieldIndex = 44;
            tableSortOrderArchive.size = tableSortOrderArchive.GetSize();
            return tableSortOrderArchive;
        }

        /// <summary>
        /// Add border relative info
        /// </summary>
        /// <param name="maxDataRow"></param>
        /// <param name="maxDataColumn"></param>
        /// <returns></returns>
        internal StandardMessage Add_TST_StrokeSidecarArchive(int maxDataRow, int maxDataColumn)
        {
            // Both counts are raised to the floors before writing, so 10 rows and 3 columns are
            // stored as 22 and 7. UpdateColumnRowInfo later overwrites positions 1 (columns) and 2
            // (rows) of this field list, so the order version, column, row must stay as it is.
            if (maxDataRow < ExpCalculationEngine.INIT_ROW_CNT) maxDataRow = ExpCalculationEngine.INIT_ROW_CNT;
            if (maxDataColumn < ExpCalculationEngine.INIT_COLUMN_CNT) maxDataColumn = ExpCalculationEngine.INIT_COLUMN_CNT;

            StandardMessage strokeSidecarArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.StrokeSidecarArchive"], isAllocate: true);

            //version = 2
            StandardFieldInfo fi = ImpProtos.CreateField(
                            (DefMessageField)strokeSidecarArchive.defMsg.Fields[1],
                            new ProtobufTag(1, WireType.Varint),
                            (uint)2);
            strokeSidecarArchive.fields.Add(fi);

            //maxColumn
            fi = ImpProtos.CreateField((DefMessageField)strokeSidecarArchive.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)maxDataColumn);
            strokeSidecarArchive.fields.Add(fi);

            //maxRow
            fi = ImpProtos.CreateField((DefMessageField)strokeSidecarArchive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)maxDataRow);
            strokeSidecarArchive.fields.Add(fi);
            return strokeSidecarArchive;
        }

        internal void Add_TST_StrokeLayerArchive(Cell cell, int sheetIdx, int maxDataRow, int maxDataColumn)
        {
        }

        /// <summary>
        /// Builds the UID map for a new table with C columns and R rows, after clamping both to the
        /// floors. C column UUID messages (field 1) come first, then R row UUID messages (field 4).
        /// The fields form four runs: fields 2 and 3 each count 0..C-1, then fields 5 and 6 each
        /// count 0..R-1. With the defaults 7 and 22, that is 29 UUID messages and 58 fields.
        /// UpdateColumnRowUIDMapArchive depends on this order.
        /// </summary>
        internal StandardMessage Add_TST_ColumnRowUIDMapArchive(int maxDataRow, int maxDataColumn)
        {
            if (maxDataColumn < ExpCalculationEngine.INIT_COLUMN_CNT) maxDataColumn = ExpCalculationEngine.INIT_COLUMN_CNT;
            if (maxDataRow < ExpCalculationEngine.INIT_ROW_CNT) maxDataRow = ExpCalculationEngine.INIT_ROW_CNT;

            StandardMessage columnRowUIDMap = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.ColumnRowUIDMapArchive"], isAllocate: true);

            for (int i = 0; i < maxDataColumn; i++)
            {
                // Each column gets a new UUID from MessageMgr.CreateNewUUID.
                TSPUUID uuid = MessageMgr.CreateNewUUID();
                StandardMessage newUUIDMsg = MessageMgr.Add_TSPUUID_Msg(uuid.lower, uuid.upper, 1);
                columnRowUIDMap.mesgs.Add(newUUIDMsg);
            }

            // Fields 2 and 3 both map position i to value i, so the identity mapping is written
            // twice, one full run after the other.
            for (int i = 0; i < maxDataColumn; i++)
            {
                StandardFieldInfo tmp = ImpProtos.CreateField((DefMessageField)columnRowUIDMap.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)i);
                columnRowUIDMap.fields.Add(tmp);
            }

            for (int i = 0; i < maxDataColumn; i++)
            {
                StandardFieldInfo tmp = ImpProtos.CreateField((DefMessageField)columnRowUIDMap.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)i);
                columnRowUIDMap.fields.Add(tmp);
            }

            // Row UUIDs are appended after all column UUIDs, with tag 4, followed by the field 5
            // and field 6 runs for rows.
            for (int i = 0; i < maxDataRow; i++)
            {
                TSPUUID uuid = MessageMgr.CreateNewUUID();
                StandardMessage newUUIDMsg = MessageMgr.Add_TSPUUID_Msg(uuid.lower, uuid.upper, 4);
                columnRowUIDMap.mesgs.Add(newUUIDMsg);
            }

            for (int i = 0; i < maxDataRow; i++)
            {
                StandardFieldInfo tmp = ImpProtos.CreateField((DefMessageField)columnRowUIDMap.defMsg.Fields[5],
                new ProtobufTag(5, WireType.Varint),
                (uint)i);
                columnRowUIDMap.fields.Add(tmp);
            }

            for (int i = 0; i < maxDataRow; i++)
            {
                StandardFieldInfo tmp = ImpProtos.CreateField((DefMessageField)columnRowUIDMap.defMsg.Fields[6],
                new ProtobufTag(6, WireType.Varint),
                (uint)i);
                columnRowUIDMap.fields.Add(tmp);
            }

            // Sized once, after all runs, because every run changes the encoded length.
            columnRowUIDMap.size = columnRowUIDMap.GetSize();

            return columnRowUIDMap;
        }

        /// <summary>
        /// Maps a locale identifier to the local word used in table names. Unknown identifiers, and
        /// null, fall to the default "Table". For example, "fr_CM" gives "Tableau", so
        /// Add_TableModeArchive names the table "Tableau 1"; "de_DE" gives "Table".
        /// </summary>
        internal static string GetTableNameInLocale(string locale_identifier)
        {
            switch (locale_identifier)
            {
                case "zh_CN":
                    return "表格";
                case "zh_HK":
                    return "表格";
                case "zh_TW":
                    return "表格";
                case "en_US":
                    return "Table";
                case "en_AU":
                    return "Table";
                case "en_GB":
                    return "Table";
                case "en_CA":
                    return "Table";
                case "en_NZ":
                    return "Table";
                case "fr_FR":
                    return "Tableau";
                case "fr_CM":
                    return "Tableau";
                case "fr_BJ":
                    return "Tableau";
                case "fr_GP":
                    return "Tableau";
                case "pt_BR":
                    return "Tabela";
                case "en_AG":
                    return "Table";
                case "ja_JP":
                    return "テーブル";
                case "ko_KR":
                    return "테이블";
                case "es_MX":
                    return "Tabla";
                case "vi_VN":
                    return "Bảng";
                case "he_IL":
                    return "טבלה";
                default:
                    return "Table";
            }
        }

        /// <summary>
        /// Builds one OwnerIDMapArchiveEntry. Field 1 holds the internal owner ID, and a
        /// TSP.CFUUIDArchive child tagged as field 2 holds the four UUID words in its fields 2 to
        /// 5, in the order given. The entry is tagged as field 1 and sized after its child, so the
        /// child's size is included.
        /// </summary>
        internal StandardMessage AddOwnerIDMapArchiveEntry(uint last_internal_owner_id, uint uuidW0, uint uuidW1, uint uuidW2, uint uuidW3)
        {
            StandardMessage ownerIDMapArchiveEntry = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.OwnerIDMapArchive.OwnerIDMapArchiveEntry"], isAllocate: false);

            //last_internal_owner_id
            StandardFieldInfo fi = ImpProtos.CreateField(
                (DefMessageField)ownerIDMapArchiveEntry.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                last_internal_owner_id);
            ownerIDMapArchiveEntry.fields.Add(fi);

            StandardMessage uuid_archive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSP.CFUUIDArchive"]);
            StandardFieldInfo uuidfi = ImpProtos.CreateField((DefMessageField)uuid_archive.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                uuidW0);
            uuid_archive.fields.Add(uuidfi);

            uuidfi = ImpProtos.CreateField((DefMessageField)uuid_archive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                uuidW1);
            uuid_archive.fields.Add(uuidfi);

            uuidfi = ImpProtos.CreateField((DefMessageField)uuid_archive.defMsg.Fields[4],
                new ProtobufTag(4, WireType.Varint),
                uuidW2);
            uuid_archive.fields.Add(uuidfi);

            uuidfi = ImpProtos.CreateField((DefMessageField)uuid_archive.defMsg.Fields[5],
                new ProtobufTag(5, WireType.Varint),
                uuidW3);
            uuid_archive.fields.Add(uuidfi);

            uuid_archive.tag.FieldIndex = 2;
            uuid_archive.size = uuid_archive.GetSize();
            ownerIDMapArchiveEntry.mesgs.Add(uuid_archive);

            ownerIDMapArchiveEntry.tag.FieldIndex = 1;
            ownerIDMapArchiveEntry.size = ownerIDMapArchiveEntry.GetSize();

            return ownerIDMapArchiveEntry;
        }

        /// <summary>
        /// Add an owner id entry at the tail of OwnerIDMapArchive entries.
        /// tableID: uuid of the table that owns the new entry.
        /// </summary>
        internal long Add_OwnerIDMap_Entry(MessageTreeNode root, string tableID)
        {
            // The table UUID string is split into four 32-bit words, which become the CFUUID of
            // the new entry.
            uint uuidW0, uuidW1, uuidW2, uuidW3;
            TSPUUID.ConvertUuidString(tableID, out uuidW0, out uuidW1, out uuidW2, out uuidW3);

            // Same path as in DeleteConditionalFormatInfo: the first child message of the
            // calculation message under the root's second child node.
            StandardMessage ownerIDMap = (StandardMessage)((StandardMessage)root._children[1]._value.mesgs[0]).mesgs[0];
            // The new ID is one more than the first field of the last entry; with a last ID of 12,
            // the new entry gets 13. The map must not be empty, and the method relies on the last
            // entry holding the highest ID.
            uint last_internal_owner_id = (uint)((StandardFieldInfo)((StandardMessage)ownerIDMap.mesgs[ownerIDMap.mesgs.Count - 1]).fields[0]).value;

            StandardMessage messageToAdd = AddOwnerIDMapArchiveEntry(last_internal_owner_id + 1, uuidW0, uuidW1, uuidW2, uuidW3);

            // Sizes are recomputed bottom up: first the map, then the calculation message that
            // contains it. The value returned is the ID just assigned.
            ownerIDMap.mesgs.Add(messageToAdd);
            ownerIDMap.tag.FieldIndex = 3;
            ownerIDMap.size = ownerIDMap.GetSize();

            StandardMessage calculation = (StandardMessage)root._children[1]._value.mesgs[0];
            calculation.size = calculation.GetSize();
            return last_internal_owner_id + 1;
        }

        /// <summary>
        /// Same as the string overload, but takes the UUID words already split.
        /// </summary>
        internal long Add_OwnerIDMap_Entry(MessageTreeNode root, uint uuidW0, uint uuidW1, uint uuidW2, uint uuidW3)
        {
            StandardMessage ownerIDMap = (StandardMessage)((StandardMessage)root._children[1]._value.mesgs[0]).mesgs[0];
            uint last_internal_owner_id = (uint)((StandardFieldInfo)((StandardMessage)ownerIDMap.mesgs[ownerIDMap.mesgs.Count - 1]).fields[0]).value;

            StandardMessage messageToAdd = AddOwnerIDMapArchiveEntry(last_internal_owner_id + 1, uuidW0, uuidW1, uuidW2, uuidW3);

            ownerIDMap.mesgs.Add(messageToAdd);
            ownerIDMap.tag.FieldIndex = 3;
            ownerIDMap.size = ownerIDMap.GetSize();

            StandardMessage calculation = (StandardMessage)root._children[1]._value.mesgs[0];
            calculation.size = calculation.GetSize();
            return last_internal_owner_id + 1;
        }

        /// <summary>
        /// Appends a prepared dependencies message to the calculation message and recomputes that
        /// message's size.
        /// </summary>
        internal void Add_formula_owner_dependencies(MessageTreeNode root, StandardMessage formula_owner_dependencies_msg)
        {
            StandardMessage calculation = (StandardMessage)root._children[1]._value.mesgs[0];
            calculation.mesgs.Add(formula_owner_dependencies_msg);
            calculation.size = calculation.GetSize();
        }

        /// <summary>
        /// Builds the dependency record for one formula owner. Fields 2 and 3 hold the internal
        /// owner ID and the owner kind. tspUUID goes in as field 1, and the table's UUID, converted
        /// from tableID, as field 12. Only the conditional_format type adds children: an expanded
        /// record for each cell of area, and a tiled part that allocates cell_record_tiles_id and
        /// lists area by column. Other types return only the fields and the two UUIDs.
        /// </summary>
        internal StandardMessage Add_FormulaOwnerDependenciesArchive(MessageTreeNode root, long internalFormulaOwnerID, TSPUUID tspUUID, uint ownerkind, string tableID, FormulaOwnerDependenciesArchiveType formulaOwnerType, CellArea area)
        {
            StandardMessage formulaOwnerDependenciesArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.FormulaOwnerDependenciesArchive"], isAllocate: true);

            //internalFormulaOwnerID
            StandardFieldInfo fi = ImpProtos.CreateField(
                (DefMessageField)formulaOwnerDependenciesArchive.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)internalFormulaOwnerID);
            formulaOwnerDependenciesArchive.fields.Add(fi);

            //ownerkind
            fi = ImpProtos.CreateField(
                (DefMessageField)formulaOwnerDependenciesArchive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                ownerkind);
            formulaOwnerDependenciesArchive.fields.Add(fi);

            StandardMessage newUUIDMsg = MessageMgr.Add_TSPUUID_Msg(tspUUID.lower, tspUUID.upper, 1);
            formulaOwnerDependenciesArchive.mesgs.Add(newUUIDMsg);

            // tableID is converted from string to four words, then to a CFUUID archive, then to a
            // TSPUUID, so the table UUID can be written in the lower/upper form that
            // Add_TSPUUID_Msg takes.
            uint uuidW0, uuidW1, uuidW2, uuidW3;
            TSPUUID.ConvertUuidString(tableID, out uuidW0, out uuidW1, out uuidW2, out uuidW3);
            TSPCFUUIDArchive tableCFUUIDArchive = new TSPCFUUIDArchive(uuidW0, uuidW1, uuidW2, uuidW3);
            TSPUUID tableTSPUUID = TSPUUID.ConvertTSPCFUUID2TSPUUID(tableCFUUIDArchive);
            newUUIDMsg = MessageMgr.Add_TSPUUID_Msg(tableTSPUUID.lower, tableTSPUUID.upper, 12);
            formulaOwnerDependenciesArchive.mesgs.Add(newUUIDMsg);

            #region CellDependenciesExpandedArchive
            StandardMessage cellDependenciesExpandedArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellDependenciesExpandedArchive"]);
            switch (formulaOwnerType)
            {
                case FormulaOwnerDependenciesArchiveType.conditional_format:
                    // Cells are visited row by row: rows 2 to 3 by columns 1 to 2 give records for
                    // (2,1), (2,2), (3,1) and (3,2) in that order. An area whose end is before its
                    // start adds no records.
                    for (int i = area.StartRow; i <= area.EndRow; i++)
                    {
                        for (int j = area.StartColumn; j <= area.EndColumn; j++)
                        {
                            #region CellRecordExpandedArchive
                            StandardMessage cellRecordExpandedArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellRecordExpandedArchive"]);
                            // The record stores the column in field 1 and the row in field 2. The
                            // edge below reverses them, with the row in field 3 and the column in
                            // field 4.
                            fi = ImpProtos.CreateField(
                                               (DefMessageField)cellRecordExpandedArchive.defMsg.Fields[1],
                                               new ProtobufTag(1, WireType.Varint),
                                               (uint)j);
                            cellRecordExpandedArchive.fields.Add(fi);

                            fi = ImpProtos.CreateField(
                                               (DefMessageField)cellRecordExpandedArchive.defMsg.Fields[2],
                                               new ProtobufTag(2, WireType.Varint),
                                               (uint)i);
                            cellRecordExpandedArchive.fields.Add(fi);

                            #region ExpandedEdgesArchive
                            StandardMessage expandedEdgesArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ExpandedEdgesArchive"]);
                            fi = ImpProtos.CreateField(
                                               (DefMessageField)expandedEdgesArchive.defMsg.Fields[3],
                                               new ProtobufTag(3, WireType.Varint),
                                               (uint)i);
                            expandedEdgesArchive.fields.Add(fi);

                            fi = ImpProtos.CreateField(
                                               (DefMessageField)expandedEdgesArchive.defMsg.Fields[4],
                                               new ProtobufTag(4, WireType.Varint),
                                               (uint)j);
                            expandedEdgesArchive.fields.Add(fi);

                            fi = null;
                            // The lookup uses the static table_ID, not the tableID argument. For
                            // the first table, the owner ID written is INIT_COLUMN_CNT - 1, that
                            // is 6; otherwise the owner ID stored for that table position is used.
                            int index = table_IDs.IndexOf(table_ID);
                            if (index == 0)
                            {
                                fi = ImpProtos.CreateField(
                                            (DefMessageField)expandedEdgesArchive.defMsg.Fields[5],
                                            new ProtobufTag(5, WireType.Varint),
                                            (uint)ExpCalculationEngine.INIT_COLUMN_CNT - 1);//6
                            }
                            else
                            {
                                uint formula_owner_id = (uint)internal_formula_owner_IDs_for_table[index];
                                fi = ImpProtos.CreateField(
                                            (DefMessageField)expandedEdgesArchive.defMsg.Fields[5],
                                            new ProtobufTag(5, WireType.Varint),
                                            formula_owner_id);
                            }

                            expandedEdgesArchive.fields.Add(fi);

                            // Edges sit at field 6 of the record, and records at field 1 of the
                            // expanded dependencies, which go to field 4 of the owner record.
                            expandedEdgesArchive.tag.FieldIndex = 6;
                            expandedEdgesArchive.size = expandedEdgesArchive.GetSize();
                            cellRecordExpandedArchive.mesgs.Add(expandedEdgesArchive);
                            #endregion

                            cellRecordExpandedArchive.tag.FieldIndex = 1;
                            cellRecordExpandedArchive.size = cellRecordExpandedArchive.GetSize();
                            cellDependenciesExpandedArchive.mesgs.Add(cellRecordExpandedArchive);
                            #endregion
                        }
                    }

                    cellDependenciesExpandedArchive.tag.FieldIndex = 4;
                    cellDependenciesExpandedArchive.size = cellDependenciesExpandedArchive.GetSize();
                    formulaOwnerDependenciesArchive.mesgs.Add(cellDependenciesExpandedArchive);
                    break;
                default:
                    break;
            }

            #endregion

            #region CellDependenciesTiledArchive
            switch (formulaOwnerType)
            {
                case FormulaOwnerDependenciesArchiveType.conditional_format:
                    StandardMessage cellDependenciesTiledArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellDependenciesTiledArchive"]);
                    // A new identifier is taken and kept in the static cell_record_tiles_id, so
                    // the caller can build the matching CellRecordTileArchive under that ID.
                    cell_record_tiles_id = ++ExpNumbers13.identifier;
                    StandardMessage newRefMsg = MessageMgr.Add_TSP_Reference(cell_record_tiles_id, 1);
                    cellDependenciesTiledArchive.mesgs.Add(newRefMsg);
                    cellDependenciesTiledArchive.tag.FieldIndex = 13;
                    cellDependenciesTiledArchive.size = cellDependenciesTiledArchive.GetSize();
                    formulaOwnerDependenciesArchive.mesgs.Add(cellDependenciesTiledArchive);

                    // The UUID references name the table by its UUID and list the cells it covers.
                    StandardMessage uuidReferencesArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.UuidReferencesArchive"]);
                    StandardMessage tableRef = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.UuidReferencesArchive.TableRef"]);
                    StandardMessage tableUUIDMsg = MessageMgr.Add_TSPUUID_Msg(tableTSPUUID.lower, tableTSPUUID.upper, 1);
                    tableRef.mesgs.Add(tableUUIDMsg);

                    StandardMessage cellCoordSetArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellCoordSetArchive"]);
                    // One column entry per column of area, each holding a single index range from
                    // StartRow to EndRow. Columns 1 to 2 with rows 2 to 3 give two entries, each
                    // with the range 2 to 3.
                    for (int j = area.StartColumn; j <= area.EndColumn; j++)
                    {
                        StandardMessage columnEntry = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellCoordSetArchive.ColumnEntry"]);

                        fi = ImpProtos.CreateField((DefMessageField)columnEntry.defMsg.Fields[1],
                            new ProtobufTag(1, WireType.Varint), (uint)j);
                        columnEntry.fields.Add(fi); //field 1

                        StandardMessage indexSet = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.IndexSetArchive"]);
                        {
                            StandardMessage indexSetEntry = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.IndexSetArchive.IndexSetEntry"]);
                            fi = ImpProtos.CreateField((DefMessageField)indexSetEntry.defMsg.Fields[1],
                                new ProtobufTag(1, WireType.Varint), area.StartRow);
                            indexSetEntry.fields.Add(fi);

                            fi = ImpProtos.CreateField((DefMessageField)indexSetEntry.defMsg.Fields[2],
                                new ProtobufTag(2, WireType.Varint), area.EndRow);
                            indexSetEntry.fields.Add(fi);

                            indexSetEntry.tag.FieldIndex = 1;
                            indexSetEntry.size = indexSetEntry.GetSize();
                            indexSet.mesgs.Add(indexSetEntry);
                        }

                        indexSet.tag.FieldIndex = 2;
                        indexSet.size = indexSet.GetSize();
                        columnEntry.mesgs.Add(indexSet);

                        columnEntry.tag.FieldIndex = 1;
                        columnEntry.size = columnEntry.GetSize();
                        cellCoordSetArchive.mesgs.Add(columnEntry);
                    }

                    cellCoordSetArchive.tag.FieldIndex = 2;
                    cellCoordSetArchive.size = cellCoordSetArchive.GetSize();
                    tableRef.mesgs.Add(cellCoordSetArchive);

                    tableRef.tag.FieldIndex = 1;
                    tableRef.size = tableRef.GetSize();
                    uuidReferencesArchive.mesgs.Add(tableRef);

                    // Sizes are computed from the innermost message outwards: range entry, index
                    // set, column entry, coordinate set, table reference, and finally the
                    // references archive at field 14.
                    uuidReferencesArchive.tag.FieldIndex = 14;
                    uuidReferencesArchive.size = uuidReferencesArchive.GetSize();
                    formulaOwnerDependenciesArchive.mesgs.Add(uuidReferencesArchive);
                    break;
                default:
                    break;
            }
            #endregion
            return formulaOwnerDependenciesArchive;
        }

        /// <summary>
        /// Builds the CellRecordTileArchive for the tiles ID allocated by the conditional-format
        /// dependency builder. It first registers that ID in calculationEngineRoot as an
        /// ArchiveInfo with type code 4009 and version "1,0,5". Field 1 holds the owner ID, and
        /// fields 2 and 3 are 0. The cells of area get the same per-cell records and edge owner IDs
        /// as the expanded dependencies.
        /// </summary>
        internal StandardMessage Add_CellRecordTileArchive(MessageTreeNode calculationEngineRoot, long cellRecordRilesID, long internalFormulaOwnerID, string tableID, CellArea area)
        {
            MessageMgr.Add_TSP_ArchiveInfo(calculationEngineRoot, cellRecordRilesID, 4009, "1,0,5");

            StandardMessage cellRecordTileArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellRecordTileArchive"], isAllocate: true);

            StandardFieldInfo fi = ImpProtos.CreateField(
                                       (DefMessageField)cellRecordTileArchive.defMsg.Fields[1],
                                       new ProtobufTag(1, WireType.Varint),
                                       (uint)internalFormulaOwnerID);
            cellRecordTileArchive.fields.Add(fi);

            fi = ImpProtos.CreateField(
                                       (DefMessageField)cellRecordTileArchive.defMsg.Fields[2],
                                       new ProtobufTag(2, WireType.Varint),
                                       (uint)0);
            cellRecordTileArchive.fields.Add(fi);

            fi = ImpProtos.CreateField(
                                       (DefMessageField)cellRecordTileArchive.defMsg.Fields[3],
                                       new ProtobufTag(3, WireType.Varint),
                                       (uint)0);
            cellRecordTileArchive.fields.Add(fi);

            for (int i = area.StartRow; i <= area.EndRow; i++)
            {
                for (int j = area.StartColumn; j <= area.EndColumn; j++)
                {
                    #region CellRecordExpandedArchive
                    StandardMessage cellRecordExpandedArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.CellRecordExpandedArchive"]);
                    fi = ImpProtos.CreateField(
                                       (DefMessageField)cellRecordExpandedArchive.defMsg.Fields[1],
                                       new ProtobufTag(1, WireType.Varint),
                                       (uint)j);
                    cellRecordExpandedArchive.fields.Add(fi);

                    fi = ImpProtos.CreateField(
                                       (DefMessageField)cellRecordExpandedArchive.defMsg.Fields[2],
                                       new ProtobufTag(2, WireType.Varint),
                                       (uint)i);
                    cellRecordExpandedArchive.fields.Add(fi);

                    #region ExpandedEdgesArchive
                    StandardMessage expandedEdgesArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ExpandedEdgesArchive"]);
                    fi = ImpProtos.CreateField(
                                       (DefMessageField)expandedEdgesArchive.defMsg.Fields[3],
                                       new ProtobufTag(3, WireType.Varint),
                                       (uint)i);
                    expandedEdgesArchive.fields.Add(fi);

                    fi = ImpProtos.CreateField(
                                       (DefMessageField)expandedEdgesArchive.defMsg.Fields[4],
                                       new ProtobufTag(4, WireType.Varint),
                                       (uint)j);
                    expandedEdgesArchive.fields.Add(fi);

                    fi = null;
                    // Same first-table test as the dependency builder, again on the static
                    // table_ID, so both archives write the same owner ID into field 5.
                    int index = table_IDs.IndexOf(table_ID);
                    if (index == 0)
                    {
                        fi = ImpProtos.CreateField(
                                    (DefMessageField)expandedEdgesArchive.defMsg.Fields[5],
                                    new ProtobufTag(5, WireType.Varint),
                                    (uint)ExpCalculationEngine.INIT_COLUMN_CNT - 1);//6
                    }
                    else
                    {
                        uint formula_owner_id = (uint)internal_formula_owner_IDs_for_table[index];
                        fi = ImpProtos.CreateField(
                                    (DefMessageField)expandedEdgesArchive.defMsg.Fields[5],
                                    new ProtobufTag(5, WireType.Varint),
                                    formula_owner_id);
                    }

                    expandedEdgesArchive.fields.Add(fi);

                    expandedEdgesArchive.tag.FieldIndex = 6;
                    expandedEdgesArchive.size = expandedEdgesArchive.GetSize();
                    cellRecordExpandedArchive.mesgs.Add(expandedEdgesArchive);
                    #endregion

                    // The record sits at field 4 here, while the expanded dependencies put the
                    // same record at field 1.
                    cellRecordExpandedArchive.tag.FieldIndex = 4;
                    cellRecordExpandedArchive.size = cellRecordExpandedArchive.GetSize();
                    cellRecordTileArchive.mesgs.Add(cellRecordExpandedArchive);
                    #endregion
                }
            }
            return cellRecordTileArchive;
        }

        /// <summary>
        /// Builds a plain owner-dependency record: owner ID in field 2, owner kind 0 in field 3,
        /// the table's UUID at field 1, and a reference to tableInfoID at field 11. It has no cell
        /// dependencies and is not sized here.
        /// </summary>
        internal StandardMessage Add_FormulaOwnerDependenciesArchive(MessageTreeNode root, long internalFormulaOwnerID, string tableID, long tableInfoID)
        {
            StandardMessage formulaOwnerDependenciesArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.FormulaOwnerDependenciesArchive"], isAllocate: true);

            StandardFieldInfo fi = ImpProtos.CreateField(
                (DefMessageField)formulaOwnerDependenciesArchive.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Varint),
                (uint)internalFormulaOwnerID);
            formulaOwnerDependenciesArchive.fields.Add(fi);

            fi = ImpProtos.CreateField(
                (DefMessageField)formulaOwnerDependenciesArchive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)0);//Ownerkind
            formulaOwnerDependenciesArchive.fields.Add(fi);

            uint uuidW0, uuidW1, uuidW2, uuidW3;
            TSPUUID.ConvertUuidString(tableID, out uuidW0, out uuidW1, out uuidW2, out uuidW3);
            TSPCFUUIDArchive tableCFUUIDArchive = new TSPCFUUIDArchive(uuidW0, uuidW1, uuidW2, uuidW3);
            TSPUUID tableTSPUUID = TSPUUID.ConvertTSPCFUUID2TSPUUID(tableCFUUIDArchive);
            StandardMessage newUUIDMsg = MessageMgr.Add_TSPUUID_Msg(tableTSPUUID.lower, tableTSPUUID.upper, 1);
            formulaOwnerDependenciesArchive.mesgs.Add(newUUIDMsg);

            StandardMessage newRefMsg = MessageMgr.Add_TSP_Reference(tableInfoID, 11);
            formulaOwnerDependenciesArchive.mesgs.Add(newRefMsg);

            return formulaOwnerDependenciesArchive;
        }

        /// <summary>
        /// Builds a complete TST.TableModelArchive for sheet sheetIdx. Counts are clamped to the
        /// floors, so a 10 by 3 sheet records next row 22 and next column 7. Eleven IDs are
        /// consumed in sequence: nine inside Add_TST_DataStore, then base column-row UIDs, then the
        /// stroke sidecar. The reference field numbers written here are the ones GetIDs reads, so
        /// GetIDs can read a model built here.
        /// </summary>
        internal StandardMessage Add_TableModeArchive(MessageTreeNode root, int sheetIdx, string tableID, int maxRow, int maxColumn, TSPUUID hidden_state_extent_column, TSPUUID hidden_state_extent_row)
        {
            if (maxRow < ExpCalculationEngine.INIT_ROW_CNT) maxRow = ExpCalculationEngine.INIT_ROW_CNT;
            if (maxColumn < ExpCalculationEngine.INIT_COLUMN_CNT) maxColumn = ExpCalculationEngine.INIT_COLUMN_CNT;

            var tableModelArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableModelArchive"], isAllocate: true);

            //table id
            StandardFieldInfo fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[1],
                    new ProtobufTag(1, WireType.LengthDelimited),
                    tableID);
            tableModelArchive.fields.Add(fi);

            //next_row_uid in column row UID
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[6],
                new ProtobufTag(6, WireType.Varint),
                (uint)maxRow);
            tableModelArchive.fields.Add(fi);

            //next_column_uid in columnRowUIDMap
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[7],
                new ProtobufTag(7, WireType.Varint),
                (uint)maxColumn);
            tableModelArchive.fields.Add(fi);

            //table_name
            string tableName = GetTableNameInLocale(ExpDocument.locale_identifier) + " 1";
            // The name is the local word followed by " 1", for example "Tabla 1" for es_MX.
            // ExpDocument.locale_identifier is read at the moment this runs.
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[8],
                new ProtobufTag(8, WireType.LengthDelimited),
                tableName);
            tableModelArchive.fields.Add(fi);

            //default 1, SELECTION_MODE_CELLS
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[9],
                new ProtobufTag(9, WireType.Varint),
                (uint)1);
            tableModelArchive.fields.Add(fi);

            //single_selection_active_index default 1
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[10],
                new ProtobufTag(10, WireType.Varint),
                (uint)1);
            tableModelArchive.fields.Add(fi);

            //feature_always_next_row
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[12],
                new ProtobufTag(12, WireType.Varint),
                (bool)true);
            tableModelArchive.fields.Add(fi);

            //feature_always_next_column
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[13],
                new ProtobufTag(13, WireType.Varint),
                (bool)true);
            tableModelArchive.fields.Add(fi);

            //exterior_left_margin
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[16],
                new ProtobufTag(16, WireType.Fixed64),
                19.929931640625);
            tableModelArchive.fields.Add(fi);

            //exterior_top_margin
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[17],
                new ProtobufTag(17, WireType.Fixed64),
                98.0);
            tableModelArchive.fields.Add(fi);

            //enforce_row_data_limit
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[22],
                new ProtobufTag(22, WireType.Varint),
                (bool)true);
            tableModelArchive.fields.Add(fi);

            //hiding_states_during_photo_import_are_valid
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[29],
                new ProtobufTag(29, WireType.Varint),
                (bool)true);
            tableModelArchive.fields.Add(fi);

            //blob_data_has_too_long_length
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[31],
                new ProtobufTag(31, WireType.Varint),
                (bool)false);
            tableModelArchive.fields.Add(fi);

            //number_of_metadata_columns_to_ignore
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[32],
                new ProtobufTag(32, WireType.Varint),
                (bool)true);
            tableModelArchive.fields.Add(fi);

            //default_vertical_adornment_area_width
            fi = ImpProtos.CreateField(
                (DefMessageField)tableModelArchive.defMsg.Fields[33],
                new ProtobufTag(33, WireType.Fixed64),
                (double)0);
            tableModelArchive.fields.Add(fi);

            // Field 3 references the fixed identifier 904948; GetIDs reads this back as
            // table_style_ID.
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904948, 3));
            // Building the data store here takes its nine IDs before the two allocated further
            // down, which fixes the numbering order.
            var data_store = Add_TST_DataStore(sheetIdx);
            tableModelArchive.mesgs.Add(data_store);

            // Fixed references. GetIDs reads fields 18 and 24 back as body cell and body text
            // styles. 903834 is referenced three times, at fields 25, 26 and 27.
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904018, 18));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904019, 19));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904020, 20));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904021, 21));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(903835, 24));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(903834, 25));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(903834, 26));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(903834, 27));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904063, 30));

            // Reads slot sheetIdx of the two hidden-state owner lists, so those slots must already
            // exist for this sheet.
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(hidden_state_formula_owner_for_columns_IDs[sheetIdx], 34));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(hidden_state_formula_owner_for_rows_IDs[sheetIdx], 35));

            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904038, 36));
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(904531, 38));

            // Sort order 0, placed at field 44.
            StandardMessage TableSortOrderArchive = Add_TST_TableSortOrderArchive(0);
            tableModelArchive.mesgs.Add(TableSortOrderArchive);

            //identifier
            long identifier = ++ExpNumbers13.identifier;
            // Appended, not indexed, so base_column_row_uids_IDs and stroke_sidecar_IDs line up
            // with sheetIdx only if table models are built once per sheet, in sheet order, after
            // PreProcess has filled slot 0.
            base_column_row_uids_IDs.Add(identifier);
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 46));

            identifier = ++ExpNumbers13.identifier;
            stroke_sidecar_IDs.Add(identifier);
            tableModelArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 49));

            // The merge owner goes in at field 47 with its empty formula store, which
            // Add_FormulaStoreArchive fills later.
            StandardMessage mergeOwnerArchive = Add_TST_MergeOwnerArchive();
            tableModelArchive.mesgs.Add(mergeOwnerArchive);


            // Hidden-state owner at field 70, built from the two extent UUIDs.
            StandardMessage hiddenStatesOwnerArchive = Add_TST_HiddenStatesOwnerArchive(hidden_state_extent_column, hidden_state_extent_row);
            tableModelArchive.mesgs.Add(hiddenStatesOwnerArchive);

            // Sized once at the end, since every child is already sized.
            tableModelArchive.size = tableModelArchive.GetSize();
            return tableModelArchive;
        }

        /// <summary>
        /// Add all hidden states information
        /// </summary>
        /// <param name="hidden_state_extent_column"></param>
        /// <param name="hidden_state_extent_row"></param>
        /// <returns></returns>
        internal StandardMessage Add_TST_HiddenStatesOwnerArchive(TSPUUID hidden_state_extent_column, TSPUUID hidden_state_extent_row)
        {
            // Builds the hidden-state owner for a table. hidden_state_extent_row's UUID goes into
            // field 1 of the owner and of the inner HiddenStatesArchive, which holds two
            // HiddenStateExtentArchive children. The first, at field 2, has field 3 set to 0,
            // field 6 false and the column extent UUID. The second, at field 3, has field 3 set to
            // 1, field 6 false and the row extent UUID. Each child is sized before its parent,
            // ending with the owner tagged as field 70.
            StandardMessage ownerArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HiddenStatesOwnerArchive"]);
            //on field index 1
            var owner = MessageMgr.Add_TSPUUID_Msg(hidden_state_extent_row.lower, hidden_state_extent_row.upper, 1);
            ownerArchive.mesgs.Add(owner);

            StandardMessage hidStateArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HiddenStatesArchive"]);
            //on field index 1
            owner = MessageMgr.Add_TSPUUID_Msg(hidden_state_extent_row.lower, hidden_state_extent_row.upper, 1);
            hidStateArchive.mesgs.Add(owner);

            //on column hidden states
            StandardMessage hidStateRowextentArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HiddenStateExtentArchive"]);
            StandardFieldInfo fi = ImpProtos.CreateField((DefMessageField)hidStateRowextentArchive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.LengthDelimited), 0);
            hidStateRowextentArchive.fields.Add(fi);

            fi = ImpProtos.CreateField((DefMessageField)hidStateRowextentArchive.defMsg.Fields[6],
                new ProtobufTag(6, WireType.Varint), false);
            hidStateRowextentArchive.fields.Add(fi);

            owner = MessageMgr.Add_TSPUUID_Msg(hidden_state_extent_column.lower, hidden_state_extent_column.upper, 1);
            hidStateRowextentArchive.mesgs.Add(owner);

            hidStateRowextentArchive.tag.FieldIndex = 2;
            hidStateRowextentArchive.size = hidStateRowextentArchive.GetSize();
            //off column hidden states

            //on row hidden states
            StandardMessage hidStateRensaviotentArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.HiddenStateExtentArchive"]);
            fi = ImpProtos.CreateField((DefMessageField)hidStateRensaviotentArchive.defMsg.Fields[3],
                new ProtobufTag(3, WireType.LengthDelimited), 1);
            hidStateRensaviotentArchive.fields.Add(fi);

            fi = ImpProtos.CreateField((DefMessageField)hidStateRensaviotentArchive.defMsg.Fields[6],
                new ProtobufTag(6, WireType.Varint), false);
            hidStateRensaviotentArchive.fields.Add(fi);

            owner = MessageMgr.Add_TSPUUID_Msg(hidden_state_extent_row.lower, hidden_state_extent_row.upper, 1);
            hidStateRensaviotentArchive.mesgs.Add(owner);

            hidStateRensaviotentArchive.tag.FieldIndex = 3;
            hidStateRensaviotentArchive.size = hidStateRensaviotentArchive.GetSize();
            //off row hidden states

            hidStateArchive.mesgs.Add(hidStateRowextentArchive);
            hidStateArchive.mesgs.Add(hidStateRensaviotentArchive);

            hidStateArchive.tag.FieldIndex = 2;
            hidStateArchive.size = hidStateArchive.GetSize();
            ownerArchive.mesgs.Add(hidStateArchive);

            ownerArchive.tag.FieldIndex = 70;
            ownerArchive.size = ownerArchive.GetSize();
            return ownerArchive;
        }

        /// <summary>
        /// Reads the reference targets of a table model into the static IDs. Field 1 gives
        /// table_ID. Child messages are matched on their tag's field number: 3, 18, 24, 34, 35, 46
        /// and 49 are direct references whose first field is the ID, and 4 is the data store, whose
        /// children are scanned the same way. A target that is missing leaves the static's previous
        /// value in place.
        /// </summary>
        internal void GetIDs(AbstractMessage tableModelArchive)
        {
            foreach (AbstractFieldInfo fi in tableModelArchive.fields)
            {
                switch (fi.tag.FieldIndex)
                {
                    case 1:
                        table_ID = (string)fi.value;
                        break;
                }
            }

            foreach (AbstractMessage mesg in tableModelArchive.mesgs)
            {
                switch (mesg.tag.FieldIndex)
                {
                    case 3:
                        // Each cast to long assumes the reference's first field was stored as a
                        // long.
                        table_style_ID = (long)mesg.fields[0].value;
                        break;
                    case 4:
                        foreach (AbstractMessage submesg in mesg.mesgs)
                        {
                            switch (submesg.tag.FieldIndex)
                            {
                                case 1:
                                    // Row headers sit one level down, inside HeaderStorage, and
                                    // the tile two levels down, inside TileStorage and its Tile.
                                    // This matches how Add_TST_DataStore nests them.
                                    rowHeaders_ID = (long)submesg.mesgs[0].fields[0].value;
                                    break;
                                case 2:
                                    columnHeaders_ID = (long)submesg.fields[0].value;
                                    break;
                                case 3:
                                    tile_ID = (long)submesg.mesgs[0].mesgs[0].fields[0].value;
                                    break;
                                case 4:
                                    stringTable_ID = (long)submesg.fields[0].value;
                                    break;
                                case 5:
                                    style_table_ID = (long)submesg.fields[0].value;
                                    break;
                                case 6:
                                    formula_table_ID = (long)submesg.fields[0].value;
                                    break;
                                case 18:// conditional format
                                    conditionalstyletable_ID = (long)submesg.fields[0].value;
                                    break;
                                case 19:// comment storage
                                    commentStorageTable_ID = (long)submesg.fields[0].value;
                                    break;
                                case 22:
                                    format_table_ID = (long)submesg.fields[0].value;
                                    break;
                                // Fields 20 and 21 hold fixed references that are not tracked.
                                case 20:
                                    break;
                                case 21:
                                    break;
                            }
                        }
                        break;
                    case 18:
                        body_cell_style_ID = (long)mesg.fields[0].value;
                        break;
                    case 24:
                        body_text_style_ID = (long)mesg.fields[0].value;
                        break;
                    case 34:
                        hidden_state_formula_owner_for_columns = (long)mesg.fields[0].value;
                        break;
                    case 35:
                        hidden_state_formula_owner_for_rows = (long)mesg.fields[0].value;
                        break;
                    case 46:
                        base_column_row_uids_id = (long)mesg.fields[0].value;
                        break;
                    case 49:
                        stroke_sidecar_id = (long)mesg.fields[0].value;
                        break;
                }
            }
        }

        /// <summary>
        /// Widens the first sheet's template table to fit the worksheet data; for other sheets it
        /// does nothing. Counts in the table model and stroke sidecar become MaxDataRow + 1 and
        /// MaxDataColumn + 1 only when those reach the floors. MaxDataRow 30 gives 31 rows, while
        /// MaxDataRow 21 keeps the template's count. The UID map is then extended from the counts
        /// read before the update.
        /// </summary>
        internal void UpdateColumnRowInfo(MessageTreeNode root, Worksheet worksheet, Cells cells, int sheetIdx)
        {
            if (sheetIdx == 0) //First sheet
            {
                AbstractMessage messageHeaderRow = MessageTreeNode.FindMassage(root, ".TST.TableModelArchive");
                // Positions 1 and 2 of the field list hold the row and column counts, the order in
                // which Add_TableModeArchive writes them (fields 6 and 7). The old values are
                // captured before they are overwritten, because the UID map update starts from
                // them.
                uint init_row_count = (uint)(messageHeaderRow.fields[1]).value;
                uint init_column_count = (uint)(messageHeaderRow.fields[2]).value;

                if (cells.MaxDataRow >= ExpCalculationEngine.INIT_ROW_CNT)
                {
                    messageHeaderRow.fields[1].value = (uint)(cells.MaxDataRow + 1);
                }
                if (cells.MaxDataColumn >= ExpCalculationEngine.INIT_COLUMN_CNT)
                {
                    messageHeaderRow.fields[2].value = (uint)(cells.MaxDataColumn + 1);
                }

                //update stroke sidecar
                AbstractMessage messageStrokeSidecarArchive = MessageTreeNode.FindMassage(root, ".TST.StrokeSidecarArchive");
                if (cells.MaxDataColumn >= ExpCalculationEngine.INIT_COLUMN_CNT)
                {
                    // The stroke sidecar's order is version, column, row, so position 1 takes the
                    // column count and position 2 the row count, the reverse of the table model.
                    messageStrokeSidecarArchive.fields[1].value = (uint)(cells.MaxDataColumn + 1);
                }
                if (cells.MaxDataRow >= ExpCalculationEngine.INIT_ROW_CNT)
                {
                    messageStrokeSidecarArchive.fields[2].value = (uint)(cells.MaxDataRow + 1);
                }

                // Passes the pre-update counts, so new columns start at init_column_count and new
                // rows at init_row_count.
                UpdateColumnRowUIDMapArchive(root, ".TST.ColumnRowUIDMapArchive", worksheet, init_row_count, init_column_count);
            }
        }

        /// <summary>
        /// Appends column and row UIDs so the map covers MaxDataColumn + 1 columns and MaxDataRow +
        /// 1 rows, keeping the four field runs in the layout Add_TST_ColumnRowUIDMapArchive builds.
        /// Columns come first, because row positions depend on the final column count. With 7
        /// columns and MaxDataColumn 8, columns 7 and 8 are added, each appended to the end of both
        /// column runs.
        /// </summary>
        internal void UpdateColumnRowUIDMapArchive(MessageTreeNode root, string messageName, Worksheet worksheet, uint init_row_count, uint init_column_count)
        {
            AbstractMessage columnRowUIDMap = MessageTreeNode.FindMassage(root, messageName);

            var cells = worksheet.Cells;

            // The loop runs once per missing column; when MaxDataColumn + 1 is not above
            // init_column_count, it adds nothing.
            for (int i = (int)init_column_count; i <= cells.MaxDataColumn; i++)
            {
                var uuid = MessageMgr.CreateNewUUID();

                var newcolumnUUIDMsg = MessageMgr.Add_TSPUUID_Msg(uuid.lower, uuid.upper, 1);

                // Column UUID messages occupy the first positions of the map's children, so
                // inserting at i appends after the existing i columns. The call returns the map
                // message, whose field list is patched next.
                var messageNode = MessageTreeNode.FindAndInsertMassage(root, ".TST.ColumnRowUIDMapArchive", ".TST.ColumnRowUIDMapArchive", newcolumnUUIDMsg, i);

                StandardFieldInfo fi = ImpProtos.CreateField((DefMessageField)messageNode.defMsg.Fields[2],
                                                new ProtobufTag(2, WireType.Varint),
                                                (uint)i);
                // Field 2's run holds i entries at positions 0..i-1, so position i is its end.
                messageNode.fields.Insert(i, fi);

                fi = ImpProtos.CreateField((DefMessageField)messageNode.defMsg.Fields[3],
                                                new ProtobufTag(3, WireType.Varint),
                                                (uint)i);
                // After that insert, field 3's run starts at i + 1 and holds i entries ending at
                // 2i, so inserting at i + 1 + i appends to it. For i = 7, the two inserts land at
                // 7 and 15.
                messageNode.fields.Insert(i + 1 + i, fi);
            }

            // The column runs now hold the larger of init_column_count and MaxDataColumn + 1
            // entries. Row UUID messages follow the column UUID messages.
            int colMsgOffset = Math.Max((int)init_column_count, cells.MaxDataColumn + 1); //Offset of row messages, 0 based

            // Two column runs (fields 2 and 3) of colMsgOffset entries each come before the
            // row runs. For example, MaxDataColumn 8 gives 9 + 9 = 18.
            int rowIndexOffset = colMsgOffset * 2;

            // Rows are added the same way, from init_row_count up to MaxDataRow.
            for (int i = (int)init_row_count; i <= cells.MaxDataRow; i++)
            {
                var uuid = MessageMgr.CreateNewUUID();

                var newrowUUIDMsg = MessageMgr.Add_TSPUUID_Msg(uuid.lower, uuid.upper, 4);

                // Row UUID messages come after colMsgOffset column messages, so row i goes in at i
                // + colMsgOffset.
                var messageNode = MessageTreeNode.FindAndInsertMassage(root, ".TST.ColumnRowUIDMapArchive", ".TST.ColumnRowUIDMapArchive", newrowUUIDMsg, i + colMsgOffset);

                StandardFieldInfo fi = ImpProtos.CreateField((DefMessageField)messageNode.defMsg.Fields[5],
                                                new ProtobufTag(5, WireType.Varint),
                                                (uint)i);
                // Field 5's run starts at rowIndexOffset and holds i entries, so this appends to
                // it.
                messageNode.fields.Insert(i + rowIndexOffset, fi);

                fi = ImpProtos.CreateField((DefMessageField)messageNode.defMsg.Fields[6],
                                                new ProtobufTag(6, WireType.Varint),
                                                (uint)i);
                // Field 6's run then starts at rowIndexOffset + i + 1 and holds i entries. For
                // example, 9 columns (offset 18) and row 22 give inserts at 40 and 63.
                messageNode.fields.Insert(i + rowIndexOffset + 1 + i, fi);
            }
        }

        /// <summary>
        /// Builds an ArchiveInfo carrying the fixed identifier 904712, and a TST.TableInfoArchive
        /// whose children are a DrawableArchive holding a GeometryArchive and an empty
        /// TSP.Reference.
        /// </summary>
        internal void Add_TableInfoArchive(MessageTreeNode _root)
        {
            long identifier = 904712;
            StandardMessage newArchiveInfo = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSP.ArchiveInfo"]);

            //field number: 0x1 hex
            //type: uint64 type
            DefMessageField field = ImpProtos.CreateField(1, "identifier", "uint64");
            StandardFieldInfo tmpFieldInfo = new StandardFieldInfo(field);
            tmpFieldInfo.tag.WireType = WireType.Varint;
            tmpFieldInfo.tag.FieldIndex = field.FieldIndex;
            tmpFieldInfo.value = identifier;
            newArchiveInfo.fields.Add(tmpFieldInfo);


            StandardMessage newTableInfoArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.TableInfoArchive"]);
            //For field 1
            StandardMessage drawableArchiveMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.DrawableArchive"]);
            StandardMessage geometryArchiveMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.GeometryArchive"]);
            drawableArchiveMsg.mesgs.Add(geometryArchiveMsg);

            //For field 1
            StandardMessage newRefMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSP.Reference"]);

            newTableInfoArchive.mesgs.Add(drawableArchiveMsg);
            newTableInfoArchive.mesgs.Add(newRefMsg);
        }

        /// <summary>
        /// Fills the merge owner's formula store for sheet sheetIdx with one formula per merged
        /// range. It takes the first key naming Index/CalculationEngine.iwa and finds the
        /// sheetIdx-th TableModelArchive there. In its MergeOwnerArchive, it sets the next formula
        /// index to the range count and adds a FormulaStorePair per range, indexed 0 to Count-1.
        /// Three merged ranges give next index 3 and pairs 0, 1 and 2.
        /// </summary>
        internal void Add_FormulaStoreArchive(Hashtable roots, MergedCellsCollection mergetList, int sheetIdx)
        {
            foreach (string key in roots.Keys)
            {
                if (key.Contains(@"Index/CalculationEngine.iwa"))
                {
                    int index;
                    AbstractMessage tableModelArchive = MessageTreeNode.FindMassageByOrder((MessageTreeNode)roots[key], ".TST.TableModelArchive", sheetIdx, out index);

                    foreach (StandardMessage mesg in tableModelArchive.mesgs)
                    {
                        if (mesg.defMsg.Type == @".TST.MergeOwnerArchive")
                        {
                            // mesgs[1] is the formula store because Add_TST_MergeOwnerArchive adds
                            // the CFUUID first.
                            StandardMessage formulaStore = (StandardMessage)mesg.mesgs[1];
                            // Overwrites the store's only field, the next formula index, with the
                            // number of ranges.
                            formulaStore.fields[0].value = ((uint)(mergetList.Count));
                            for (int i = 0; i < mergetList.Count; i++)
                            {
                                StandardMessage formulaStorePair = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.FormulaStoreArchive.FormulaStorePair"]);
                                StandardFieldInfo formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)formulaStorePair.defMsg.Fields[1],
                                    new ProtobufTag(1, WireType.Varint),
                                    (uint)i);
                                formulaStorePair.fields.Add(formulaRowIndexFieldInfo);


                                // Each formula is an AST of two nodes: a reference node built from
                                // the range, and a second node with the fixed codes 16, 168 and 1.
                                StandardMessage formulaArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.FormulaArchive"]);
                                //ast_node_array
                                StandardMessage ast_node_array = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive"]);
                                StandardMessage ast_node_array_child = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);

                                // The first node carries code 67 and three children: the table
                                // reference, the sticky bits and the range.
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_node_array_child.defMsg.Fields[1],
                                    new ProtobufTag(1, WireType.LengthDelimited),
                                    67);
                                ast_node_array_child.fields.Add(formulaRowIndexFieldInfo);


                                StandardMessage tableInfo = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTCrossTableReferenceExtraInfoArchive"]);
                                uint uuidW0, uuidW1, uuidW2, uuidW3;
                                // The table UUID comes from table_IDs[sheetIdx], so that entry
                                // must exist for this sheet.
                                string tableID = table_IDs[sheetIdx];
                                TSPUUID.ConvertUuidString(tableID, out uuidW0, out uuidW1, out uuidW2, out uuidW3);
                                StandardMessage tableInfoUID = MessageMgr.Add_TSP_CFUUIDArchive(uuidW0, uuidW1, uuidW2, uuidW3, 1);
                                tableInfo.mesgs.Add(tableInfoUID);
                                tableInfo.tag.WireType = WireType.LengthDelimited;
                                tableInfo.tag.FieldIndex = 28;
                                tableInfo.size = tableInfo.GetSize();

                                // All four sticky bits, fields 1 to 4, are set to true.
                                StandardMessage ast_sticky_bits = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTStickyBits"]);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_sticky_bits.defMsg.Fields[1],
                                                    new ProtobufTag(1, WireType.Varint),
                                                    true);
                                ast_sticky_bits.fields.Add(formulaRowIndexFieldInfo);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_sticky_bits.defMsg.Fields[2],
                                                    new ProtobufTag(2, WireType.Varint),
                                                    true);
                                ast_sticky_bits.fields.Add(formulaRowIndexFieldInfo);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_sticky_bits.defMsg.Fields[3],
                                                    new ProtobufTag(3, WireType.Varint),
                                                    true);
                                ast_sticky_bits.fields.Add(formulaRowIndexFieldInfo);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_sticky_bits.defMsg.Fields[4],
                                                    new ProtobufTag(4, WireType.Varint),
                                                    true);
                                ast_sticky_bits.fields.Add(formulaRowIndexFieldInfo);
                                ast_sticky_bits.tag.WireType = WireType.LengthDelimited;
                                ast_sticky_bits.tag.FieldIndex = 33;
                                ast_sticky_bits.size = ast_sticky_bits.GetSize();

                                StandardMessage ast_colon = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive"]);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_colon.defMsg.Fields[5],
                                                   new ProtobufTag(5, WireType.Varint),
                                                   true);
                                ast_colon.fields.Add(formulaRowIndexFieldInfo);

                                StandardMessage ast_col = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
                                // Columns form the first range and rows the second, and an end
                                // value is written only when it differs from the start. A range
                                // covering columns 1 to 2 in row 1 gives a column range with
                                // fields 1 and 2 and a row range with field 1 only.
                                int col1 = (mergetList[i]).StartColumn;
                                int col2 = (mergetList[i]).EndColumn;
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_col.defMsg.Fields[1],
                                    new ProtobufTag(1, WireType.Varint),
                                    (uint)col1);
                                ast_col.fields.Add(formulaRowIndexFieldInfo);
                                if (col1 != col2)
                                {
                                    formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_col.defMsg.Fields[2],
                                        new ProtobufTag(2, WireType.Varint),
                                        (uint)col2);
                                    ast_col.fields.Add(formulaRowIndexFieldInfo);
                                }
                                ast_col.tag.WireType = WireType.LengthDelimited;
                                ast_col.tag.FieldIndex = 3;
                                ast_col.size = ast_col.GetSize();

                                StandardMessage ast_row = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTColonTractArchive.ASTColonTractAbsoluteRangeArchive"]);
                                int row1 = (mergetList[i]).StartRow;
                                int row2 = (mergetList[i]).EndRow;
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_row.defMsg.Fields[1],
                                    new ProtobufTag(1, WireType.Varint),
                                    (uint)row1);
                                ast_row.fields.Add(formulaRowIndexFieldInfo);
                                if (row1 != row2)
                                {
                                    formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_row.defMsg.Fields[2],
                                        new ProtobufTag(2, WireType.Varint),
                                        (uint)row2);
                                    ast_row.fields.Add(formulaRowIndexFieldInfo);
                                }
                                ast_row.tag.WireType = WireType.LengthDelimited;
                                ast_row.tag.FieldIndex = 4;
                                ast_row.size = ast_row.GetSize();

                                // The column range sits at field 3 and the row range at field 4 of
                                // the colon tract, which becomes field 40 of the node.
                                ast_colon.mesgs.Add(ast_col);
                                ast_colon.mesgs.Add(ast_row);
                                ast_colon.tag.WireType = WireType.LengthDelimited;
                                ast_colon.tag.FieldIndex = 40;
                                ast_colon.size = ast_colon.GetSize();

                                ast_node_array_child.mesgs.Add(tableInfo);
                                ast_node_array_child.mesgs.Add(ast_sticky_bits);
                                ast_node_array_child.mesgs.Add(ast_colon);
                                ast_node_array_child.tag.WireType = WireType.LengthDelimited;
                                ast_node_array_child.tag.FieldIndex = 1;
                                ast_node_array_child.size = ast_node_array_child.GetSize();
                                ast_node_array.mesgs.Add(ast_node_array_child);

                                // The variable is reused for the second node; the first node is
                                // already in the array.
                                ast_node_array_child = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSCE.ASTNodeArrayArchive.ASTNodeArchive"]);
                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_node_array_child.defMsg.Fields[1],
                                    new ProtobufTag(1, WireType.LengthDelimited),
                                    16);
                                ast_node_array_child.fields.Add(formulaRowIndexFieldInfo);

                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_node_array_child.defMsg.Fields[2],
                                    new ProtobufTag(2, WireType.Varint),
                                    (uint)168);
                                ast_node_array_child.fields.Add(formulaRowIndexFieldInfo);

                                formulaRowIndexFieldInfo = ImpProtos.CreateField((DefMessageField)ast_node_array_child.defMsg.Fields[3],
                                    new ProtobufTag(3, WireType.Varint),
                                    (uint)1);
                                ast_node_array_child.fields.Add(formulaRowIndexFieldInfo);

                                ast_node_array_child.tag.WireType = WireType.LengthDelimited;
                                ast_node_array_child.tag.FieldIndex = 1;
                                ast_node_array_child.size = ast_node_array_child.GetSize();
                                ast_node_array.mesgs.Add(ast_node_array_child);

                                ast_node_array.tag.WireType = WireType.LengthDelimited;
                                ast_node_array.tag.FieldIndex = 1;
                                ast_node_array.size = ast_node_array.GetSize();
                                formulaArchive.mesgs.Add(ast_node_array);


                                // The chain is sized inside out: the formula at field 2, then the
                                // pair at field 3, which is then added to the store.
                                formulaArchive.tag.WireType = WireType.LengthDelimited;
                                formulaArchive.tag.FieldIndex = 2;
                                formulaArchive.size = formulaArchive.GetSize();
                                formulaStorePair.mesgs.Add(formulaArchive);
                                formulaStorePair.tag.WireType = WireType.LengthDelimited;
                                formulaStorePair.tag.FieldIndex = 3;
                                formulaStorePair.size = formulaStorePair.GetSize();


                                formulaStore.mesgs.Add(formulaStorePair);
                            }

                            // Once all pairs are added, the store and the merge owner are resized,
                            // and ReCalculateSize then updates the rest of the tree.
                            formulaStore.size = formulaStore.GetSize();//Recalculate size of formulaStore
                            mesg.size = mesg.GetSize();//Recalculate size of 47
                        }
                    }
                    MessageTreeNode.ReCalculateSize((MessageTreeNode)roots[key]);
                    // Only the first matching key is processed.
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a stroke layer for one side of one cell. Field 1 is the layer's position: the
        /// column when isColumnorRow is true, the row otherwise. The single run inside uses the
        /// other coordinate. For a top border of the cell at row 3, column 5, the layer is 5 and
        /// the run starts at 3.
        /// </summary>
        internal StandardMessage Add_TST_StrokeLayerArchive_Msg(MessageTreeNode root, string msgName, Cell cell, Border border, int sheetIdx, bool isColumnorRow)
        {
            Style cellStyle = cell.GetStyle();
            // The definition is looked up as "." + msgName, so callers pass the name without the
            // leading dot, as ProcessBorder does with "TST.StrokeLayerArchive".
            var strokeLayerArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName], isAllocate: true);

            //row or column index
            StandardFieldInfo fi = ImpProtos.CreateField((DefMessageField)strokeLayerArchive.defMsg.Fields[1],
                new ProtobufTag(1, WireType.Varint),
                (uint)(isColumnorRow ? cell.Column : cell.Row));
            strokeLayerArchive.fields.Add(fi);

            StandardMessage mStrokeRunArchive = Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(cell, border, sheetIdx, isColumnorRow);
            strokeLayerArchive.mesgs.Add(mStrokeRunArchive);

            return strokeLayerArchive;
        }

        /// <summary>
        /// Adds a new stroke layer for one border side; a side whose line style is None changes
        /// nothing. A new ID is referenced from the sidecar under stroke_layers_id: ProessBorders
        /// passes 4 for top, 5 bottom, 6 left and 7 right. An ArchiveInfo with type code 6306 and
        /// the layer itself are then inserted as a pair right after tree position treeOrder.
        /// </summary>
        private void ProcessBorder(StandardMessage StrokeSidecarArchiveMsg, Border border, int stroke_layers_id, MessageTreeNode root, int treeOrder, string version, Cell cell, int sheetIdx, bool isColumnorRow)
        {
            var borderStyle = border.LineStyle;
            if (borderStyle != CellBorderType.None)
            {
                long identifier = ++ExpNumbers13.identifier;

                //For field 2, reference to TST.StrokeLayerArchive with uuid                                                        
                StandardMessage newLayerRefMsg = MessageMgr.Add_TSP_Reference(identifier, stroke_layers_id);
                StrokeSidecarArchiveMsg.mesgs.Add(newLayerRefMsg);

                //For field 2, create the archive at last
                MessageTreeNode newArchiveInfoMsg = MessageMgr.Create_TSP_ArchiveInfo(root, identifier, 6306, version);

                StandardMessage newStrokeLayeArchive = Add_TST_StrokeLayerArchive_Msg(root, "TST.StrokeLayerArchive", cell, border, sheetIdx, isColumnorRow);
                // The info node goes before the layer, because lookups by ID reach the layer
                // through the info node's right sibling.
                MessageTreeNode.InsertMassageByOrder(root, newArchiveInfoMsg, treeOrder + 1);
                MessageTreeNode.InsertMassageByOrder(root, new MessageTreeNode(newStrokeLayeArchive), treeOrder + 2);
            }
        }

        /// <summary>
        /// Builds one stroke run for the cell: the start in field 1 (row when isColumnorRow is
        /// true, column otherwise), length 1 and one value. The value is a TSD.StrokeArchive of
        /// width 2.0, pattern factor 4.0 and the border colour. Styles other than None, Thin,
        /// Medium, Thick and Double get pattern field 1 = 0, length 2 and six entries 2, 2, 0, 0,
        /// 0, 0. The listed styles get field 1 = 1, length 0 and five 0 entries. So Dotted takes
        /// the first form and Thin the second.
        /// </summary>
        internal StandardMessage Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(Cell cell, Border border, int sheetIdx, bool isColumnorRow)
        {
            StandardMessage mStrokeRunArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.StrokeLayerArchive.StrokeRunArchive"]);
            StandardFieldInfo indexFieldInfo = ImpProtos.CreateField((DefMessageField)mStrokeRunArchive.defMsg.Fields[1], //IndexRunArchive index
            new ProtobufTag(1, WireType.Varint),
            (!isColumnorRow ? cell.Column : cell.Row));
            mStrokeRunArchive.fields.Add(indexFieldInfo);

            StandardFieldInfo lengthFieldInfo = ImpProtos.CreateField((DefMessageField)mStrokeRunArchive.defMsg.Fields[2], //IndexRunArchive length
                new ProtobufTag(2, WireType.Varint),
                (uint)1);
            mStrokeRunArchive.fields.Add(lengthFieldInfo);

            StandardFieldInfo valueCntFieldInfo = ImpProtos.CreateField((DefMessageField)mStrokeRunArchive.defMsg.Fields[4], //values count
                new ProtobufTag(4, WireType.Varint),
                (uint)1);
            mStrokeRunArchive.fields.Add(valueCntFieldInfo);

            StandardMessage TSDStrokeArchiveMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.StrokeArchive"]);

            StandardFieldInfo widthFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Fixed32),
                2.0f);
            TSDStrokeArchiveMsg.fields.Add(widthFieldInfo);

            if (border.LineStyle != CellBorderType.None &&
                border.LineStyle != CellBorderType.Thin &&
                border.LineStyle != CellBorderType.Medium &&
                border.LineStyle != CellBorderType.Thick &&
                border.LineStyle != CellBorderType.Double)
            {
                StandardFieldInfo patternOffsetPhaseInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[3],
                new ProtobufTag(3, WireType.LengthDelimited),
                0);
                TSDStrokeArchiveMsg.fields.Add(patternOffsetPhaseInfo);

                patternOffsetPhaseInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[4],
                new ProtobufTag(4, WireType.LengthDelimited),
                0);
                TSDStrokeArchiveMsg.fields.Add(patternOffsetPhaseInfo);
            }
            else
            {
                StandardFieldInfo patternFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[3],
                new ProtobufTag(3, WireType.LengthDelimited),
                0);
                TSDStrokeArchiveMsg.fields.Add(patternFieldInfo);

                StandardFieldInfo offsetPhaseInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[4],
                    new ProtobufTag(4, WireType.LengthDelimited),
                    0);
                TSDStrokeArchiveMsg.fields.Add(offsetPhaseInfo);
            }

            StandardFieldInfo patternFactorFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokeArchiveMsg.defMsg.Fields[5],
                new ProtobufTag(5, WireType.Fixed32),
                4.0f);
            TSDStrokeArchiveMsg.fields.Add(patternFactorFieldInfo);

            StandardMessage colorMsg = MessageMgr.Add_TSP_Color(1, border.Color, 1);
            TSDStrokeArchiveMsg.mesgs.Add(colorMsg);

            StandardMessage TSDStrokePatternArchiveMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.StrokePatternArchive"]);

            if (border.LineStyle != CellBorderType.None &&
                border.LineStyle != CellBorderType.Thin &&
                border.LineStyle != CellBorderType.Medium &&
                border.LineStyle != CellBorderType.Thick &&
                border.LineStyle != CellBorderType.Double)
            {
                StandardFieldInfo dashingPhaseFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                0);
                TSDStrokePatternArchiveMsg.fields.Add(dashingPhaseFieldInfo);
            }
            else
            {
                StandardFieldInfo dashingPhaseFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                1);
                TSDStrokePatternArchiveMsg.fields.Add(dashingPhaseFieldInfo);
            }

            StandardFieldInfo stepsFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[2],
                new ProtobufTag(2, WireType.Fixed32),
                0.0f);
            TSDStrokePatternArchiveMsg.fields.Add(stepsFieldInfo);

            if (border.LineStyle != CellBorderType.None &&
                border.LineStyle != CellBorderType.Thin &&
                border.LineStyle != CellBorderType.Medium &&
                border.LineStyle != CellBorderType.Thick &&
                border.LineStyle != CellBorderType.Double)
            {
                StandardFieldInfo pattern_lengthFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)2);
                TSDStrokePatternArchiveMsg.fields.Add(pattern_lengthFieldInfo);

                for (int i = 0; i < 2; i++)
                {
                    StandardFieldInfo patternFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[4],
                        new ProtobufTag(4, WireType.Fixed32),
                        2.0f);
                    TSDStrokePatternArchiveMsg.fields.Add(patternFieldInfo);
                }

                for (int i = 2; i < 6; i++)
                {
                    StandardFieldInfo patternFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[4],
                        new ProtobufTag(4, WireType.Fixed32),
                        0.0f);
                    TSDStrokePatternArchiveMsg.fields.Add(patternFieldInfo);
                }
            }
            else
            {
                StandardFieldInfo pattern_lengthFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[3],
                new ProtobufTag(3, WireType.Varint),
                (uint)0);
                TSDStrokePatternArchiveMsg.fields.Add(pattern_lengthFieldInfo);

                for (int i = 0; i < 5; i++)
                {
                    StandardFieldInfo patternFieldInfo = ImpProtos.CreateField((DefMessageField)TSDStrokePatternArchiveMsg.defMsg.Fields[4],
                        new ProtobufTag(4, WireType.Fixed32),
                        0.0f);
                    TSDStrokePatternArchiveMsg.fields.Add(patternFieldInfo);
                }

            }
            // The pattern sits at field 6 of the stroke, the stroke at field 3 of the run, and the
            // run at field 2 of the layer; each is sized before being added to its parent.
            TSDStrokePatternArchiveMsg.tag.FieldIndex = 6;
            TSDStrokePatternArchiveMsg.size = TSDStrokePatternArchiveMsg.GetSize();
            TSDStrokeArchiveMsg.mesgs.Add(TSDStrokePatternArchiveMsg);


            TSDStrokeArchiveMsg.tag.FieldIndex = 3;
            TSDStrokeArchiveMsg.size = TSDStrokeArchiveMsg.GetSize();
            mStrokeRunArchive.mesgs.Add(TSDStrokeArchiveMsg);

            mStrokeRunArchive.tag.FieldIndex = 2;
            mStrokeRunArchive.size = mStrokeRunArchive.GetSize();
            return mStrokeRunArchive;
        }

        /// <summary>
        /// Builds the storage for a plain comment. A note with more than one line keeps only its
        /// second line: "Author:\nHello" is stored as "Hello", and "a\nb\nc" as "b". A single-line
        /// note is stored whole. The date is the current UTC time in seconds since oldtime. The
        /// author is a field 3 reference to the ID from the author storage, and field 5 is a new
        /// UUID.
        /// </summary>
        internal StandardMessage Add_TSD_CommentStorageArchive(Hashtable roots, Comment comment)
        {
            //For field 1
            StandardMessage commentStorageArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.CommentStorageArchive"], isAllocate: true);
            string note = comment.Note;
            string[] note2 = note.Split('\n');
            if (note2.Length > 1)
            {
                note = note2[1];
            }
            StandardFieldInfo notesFI = ImpProtos.CreateField((DefMessageField)commentStorageArchive.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                note);
            commentStorageArchive.fields.Add(notesFI);
            DateTime oldtime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime newtime = DateTime.UtcNow;
            var timespan = newtime - oldtime;
            var seconds = timespan.TotalSeconds;
            StandardMessage dateTimeMsg = MessageMgr.Add_TSPDate_Msg(seconds, 2);
            commentStorageArchive.mesgs.Add(dateTimeMsg);
            long author = 0;
            ExpAnnotationAuthorStorage expAnnotationAuthorStorage = new ExpAnnotationAuthorStorage();
            // The return value of GetAuthorInfo is ignored here, and whatever it leaves in author
            // is referenced. ProessComment registers authors before this runs.
            expAnnotationAuthorStorage.GetAuthorInfo((MessageTreeNode)roots[@"Index/AnnotationAuthorStorage.iwa"], comment, out author);
            StandardMessage annotationAuthorMsg = MessageMgr.Add_TSP_Reference(author, 3);
            commentStorageArchive.mesgs.Add(annotationAuthorMsg);
            {
                StandardMessage uuidMsg;
                TSPUUID tspUUID = MessageMgr.CreateNewUUID();
                uuidMsg = MessageMgr.Add_TSPUUID_Msg(tspUUID.lower, tspUUID.upper, 5);
                commentStorageArchive.mesgs.Add(uuidMsg);
            }

            commentStorageArchive.size = commentStorageArchive.GetSize();
            return commentStorageArchive;
        }

        /// <summary>
        /// Builds the storage for the first message of a threaded comment: its notes with trailing
        /// newlines removed, its creation time, its author, and one field 4 reference per reply.
        /// Reply IDs are allocated here and appended to commentReplies, which has to be created
        /// beforehand.
        /// </summary>
        internal StandardMessage Add_TSD_ThreadFirstCommentStorageArchive(Hashtable roots, Comment comment)
        {
            //For field 1
            StandardMessage commentStorageArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.CommentStorageArchive"], isAllocate: true);
            string note = comment.ThreadedComments[0].Notes;

            // TrimEnd removes only trailing newlines, so "Hi\n\n" becomes "Hi" while inner line
            // breaks stay.
            note = note.TrimEnd('\n');

            StandardFieldInfo notesFI = ImpProtos.CreateField((DefMessageField)commentStorageArchive.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                note);
            commentStorageArchive.fields.Add(notesFI);
            DateTime oldtime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Seconds are measured from oldtime to the comment's own CreatedTime, not to the
            // current time as for plain comments.
            DateTime newtime = comment.ThreadedComments[0].CreatedTime;
            var timespan = newtime - oldtime;
            var seconds = timespan.TotalSeconds;
            StandardMessage dateTimeMsg = MessageMgr.Add_TSPDate_Msg(seconds, 2);
            commentStorageArchive.mesgs.Add(dateTimeMsg);
            long author = 0;
            ExpAnnotationAuthorStorage expAnnotationAuthorStorage = new ExpAnnotationAuthorStorage();
            expAnnotationAuthorStorage.GetAuthorInfo((MessageTreeNode)roots[@"Index/AnnotationAuthorStorage.iwa"], comment.ThreadedComments[0], out author);
            StandardMessage annotationAuthorMsg = MessageMgr.Add_TSP_Reference(author, 3);
            commentStorageArchive.mesgs.Add(annotationAuthorMsg);

            //For field4, replies
            long identifier;
            // Starts at 1 because entry 0 is this first message, so three threaded comments
            // produce two reply IDs.
            for (int index = 1; index < comment._threadedComments.Count; index++)
            {
                identifier = ++ExpNumbers13.identifier;
                commentStorageArchive.mesgs.Add(MessageMgr.Add_TSP_Reference(identifier, 4));
                commentReplies.Add(identifier);
            }
            //For field5
            {
                StandardMessage uuidMsg;
                TSPUUID tspUUID = MessageMgr.CreateNewUUID();
                uuidMsg = MessageMgr.Add_TSPUUID_Msg(tspUUID.lower, tspUUID.upper, 5);
                commentStorageArchive.mesgs.Add(uuidMsg);
            }

            commentStorageArchive.size = commentStorageArchive.GetSize();

            return commentStorageArchive;
        }

        /// <summary>
        /// Builds the storage for one reply: trimmed notes, creation time, author and a new UUID at
        /// field 5, with no reply references of its own.
        /// </summary>
        internal StandardMessage Add_TSD_ThreadRestCommentStorageArchive(Hashtable roots, ThreadedComment threadedComment)
        {
            //For field 1
            StandardMessage commentStorageArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSD.CommentStorageArchive"], isAllocate: true);
            string note = threadedComment.Notes;

            note = note.TrimEnd('\n');

            StandardFieldInfo notesFI = ImpProtos.CreateField((DefMessageField)commentStorageArchive.defMsg.Fields[1],
                new ProtobufTag(1, WireType.LengthDelimited),
                note);
            commentStorageArchive.fields.Add(notesFI);
            DateTime oldtime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime newtime = threadedComment.CreatedTime;
            var timespan = newtime - oldtime;
            var seconds = timespan.TotalSeconds;
            StandardMessage dateTimeMsg = MessageMgr.Add_TSPDate_Msg(seconds, 2);
            commentStorageArchive.mesgs.Add(dateTimeMsg);
            long author = 0;
            ExpAnnotationAuthorStorage expAnnotationAuthorStorage = new ExpAnnotationAuthorStorage();
            expAnnotationAuthorStorage.GetAuthorInfo((MessageTreeNode)roots[@"Index/AnnotationAuthorStorage.iwa"], threadedComment, out author);
            StandardMessage annotationAuthorMsg = MessageMgr.Add_TSP_Reference(author, 3);
            commentStorageArchive.mesgs.Add(annotationAuthorMsg);

            {
                StandardMessage uuidMsg;
                TSPUUID tspUUID = MessageMgr.CreateNewUUID();
                uuidMsg = MessageMgr.Add_TSPUUID_Msg(tspUUID.lower, tspUUID.upper, 5);
                commentStorageArchive.mesgs.Add(uuidMsg);
            }

            commentStorageArchive.size = commentStorageArchive.GetSize();
            return commentStorageArchive;
        }

        /// <summary>
        /// Writes one cell comment into the export. It makes sure each author is registered and
        /// adds a reference from the sheet's comment storage component in Index/Metadata.iwa. It
        /// then appends a list entry keyed by commentKey to the sheet's data list, followed by
        /// ArchiveInfo and storage pairs for the comment and, if threaded, for each reply. Sheet 0
        /// uses Index/Tables/DataList.iwa; later sheets use the DataList file named after their
        /// comment storage ID.
        /// </summary>
        internal void ProessComment(Hashtable roots, Cell cell, int sheetIdx, int commentKey)
        {
            Comment comment = cell.Comment;
            long author = 0;
            MessageTreeNode authorNode = (MessageTreeNode)roots[@"Index/AnnotationAuthorStorage.iwa"];
            ExpAnnotationAuthorStorage expAnnotationAuthorStorage = new ExpAnnotationAuthorStorage();

            // For threaded comments every participant is registered. After the loop, author holds
            // the ID of the last participant, which the metadata check below uses.
            if (comment.IsThreadedComment)
            {
                {
                    foreach (ThreadedComment tc in comment._threadedComments)
                    {
                        if (!expAnnotationAuthorStorage.GetAuthorInfo(authorNode, tc, out author))
                            author = expAnnotationAuthorStorage.SetAuthorInfo(authorNode, tc);
                    }
                }
            }
            else
            {
                if (!expAnnotationAuthorStorage.GetAuthorInfo(authorNode, comment, out author))
                    author = expAnnotationAuthorStorage.SetAuthorInfo(authorNode, comment);
            }

            // The author tree is resized after any SetAuthorInfo calls.
            MessageTreeNode.ReCalculateSize(authorNode);
            MessageTreeNode metadataNode = (MessageTreeNode)roots[@"Index/Metadata.iwa"];
            StandardMessage metaDataMsg = (StandardMessage)metadataNode._children[1]._value;
            bool metaDataHasExist = false;
            foreach (StandardMessage cinfo in metaDataMsg.mesgs)
            {
                if (cinfo.defMsg.Type == ".TSP.ComponentInfo")
                {
                    // Only a component whose first field equals this sheet's comment storage ID is
                    // changed.
                    if ((long)((StandardFieldInfo)cinfo.fields[0]).value == commentStorageTable_IDs[sheetIdx])
                    {
                        foreach (StandardMessage ci in cinfo.mesgs)
                        {
                            // The loop looks for an external reference with 904976 in its first
                            // field and this author in its second. If one is present, the outer
                            // loop stops without adding anything.
                            if ((long)((StandardFieldInfo)ci.fields[0]).value == 904976 && (long)((StandardFieldInfo)ci.fields[1]).value == author)
                            {
                                metaDataHasExist = true;
                                break;
                            }
                        }
                        if (metaDataHasExist)
                        {
                            break;
                        }
                        // Otherwise a reference to the author is added, plus a feature info entry
                        // for threaded comments, and the component is resized.
                        StandardMessage msg = ExpMetadataIwa.ADD_TSP_ComponentExternalReference("TSP.ComponentExternalReference", 904976, author, false);
                        cinfo.mesgs.Add(msg);
                        if (comment.IsThreadedComment)
                        {
                            msg = ExpMetadataIwa.ADD_TSP_FeatureInfo();
                            cinfo.mesgs.Add(msg);
                        }
                        cinfo.size = cinfo.GetSize();
                    }
                }
            }
            MessageTreeNode.ReCalculateSize(metadataNode);

            MessageTreeNode node = null;
            if (sheetIdx == 0)
            {
                node = (MessageTreeNode)roots[@"Index/Tables/DataList.iwa"];
            }
            else
            {
                long tableid = commentStorageTable_IDs[sheetIdx];
                node = (MessageTreeNode)roots[@"Index/Tables/DataList-" + PalFormatter.LongToStr(tableid) + ".iwa"];
            }
            // The list entry gets a new ID and an ArchiveInfo with type code 3056 and version
            // "1,0,5". The storage archive appended next is the payload for that ID.
            long identifier = ++ExpNumbers13.identifier;
            StandardMessage listEntryMsg = MessageMgr.Add_TableDataList_ListEntry_Msg("TST.TableDataList.ListEntry", commentKey, identifier, 10);
            MessageTreeNode.FindAndInsertMassage(node, ".TST.TableDataList", ".TST.TableDataList", listEntryMsg, -1);
            MessageMgr.Add_TSP_ArchiveInfo(node, identifier, 3056, "1,0,5");

            StandardMessage commentStorageArchive = null;

            if (comment.IsThreadedComment)
            {
                // commentReplies is replaced before the first-message builder fills it, so IDs
                // from an earlier comment are not reused.
                commentReplies = new LongArrayList(8);
                commentStorageArchive = Add_TSD_ThreadFirstCommentStorageArchive(roots, comment);
                MessageTreeNode.AddChildToLast(node, new MessageTreeNode(commentStorageArchive));
                for (int i = 1; i < comment._threadedComments.Count; i++)
                {
                    // Reply i uses commentReplies[i - 1], the order in which the first-message
                    // builder allocated the IDs, so each ArchiveInfo sits right before its reply.
                    // Three threaded comments give: info, first, info, reply 1, info, reply 2.
                    long ID = commentReplies[i - 1];
                    MessageMgr.Add_TSP_ArchiveInfo(node, ID, 3056, "1,0,5");

                    commentStorageArchive = Add_TSD_ThreadRestCommentStorageArchive(roots, comment.ThreadedComments[i]);
                    MessageTreeNode.AddChildToLast(node, new MessageTreeNode(commentStorageArchive));
                }
            }
            else
            {
                commentStorageArchive = Add_TSD_CommentStorageArchive(roots, comment);
                MessageTreeNode.AddChildToLast(node, new MessageTreeNode(commentStorageArchive));
            }

            // One resize of the data list node covers the list entry and all the appended pairs.
            MessageTreeNode.ReCalculateSize(node);
        }

        /// <summary>
        /// Adds the four border sides of one cell to the stroke layers of sheet sheetIdx. For each
        /// side it looks for a layer referenced from the sidecar under that side's field whose
        /// index matches the cell: column for top and bottom, row for left and right. It appends a
        /// run for the cell to each match. Sides without a matching layer get a new one through
        /// ProcessBorder. Each side uses the same borderList slot in both paths.
        /// </summary>
        internal void ProessBorders(Hashtable roots, Cell cell, int sheetIdx)
        {
            Style cellStyle = cell.GetStyle();

            foreach (string key in roots.Keys)
            {
                if (key.Contains("Index/CalculationEngine.iwa"))
                {
                    MessageTreeNode root = (MessageTreeNode)roots[key];
                    int index;
                    // index receives the sidecar's tree position, which ProcessBorder uses to
                    // insert new pairs right after it.
                    StandardMessage StrokeSidecarArchive = (StandardMessage)MessageTreeNode.FindMassageByOrder(root, ".TST.StrokeSidecarArchive", sheetIdx, out index);

                    BorderCollection borders = cellStyle.Borders;
                    bool top_had_processed = false;
                    bool bottom_had_processed = false;
                    bool left_had_processed = false;
                    bool right_had_processed = false;
                    for (int i = 0; i < StrokeSidecarArchive.mesgs.Count; i++)
                    {
                        StandardMessage eachRefMessage = (StandardMessage)StrokeSidecarArchive.mesgs[i];
                        if (eachRefMessage.tag.FieldIndex == 4)//top
                        {
                            // The reference's first field is the layer's ID. The ArchiveInfo with
                            // that ID is followed by the layer node itself.
                            long identifier = (long)((StandardFieldInfo)eachRefMessage.fields[0]).value;
                            MessageTreeNode identifierInfoNode = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", identifier);
                            MessageTreeNode TSTStrokeLayerArchiveNode = identifierInfoNode._rightSibling;
                            // The layer's field 1 is read as a uint, widened, and compared with
                            // the cell's column; for a cell in column 5, only a top layer with
                            // index 5 matches.
                            if (cell.Column == (long)(uint)((StandardFieldInfo)((StandardMessage)TSTStrokeLayerArchiveNode._value).fields[0]).value)
                            {

                                StandardMessage newStrokeRunArchiveMsg = Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(cell, borders.borderList[3], sheetIdx, true);
                                TSTStrokeLayerArchiveNode._value.mesgs.Add(newStrokeRunArchiveMsg);

                                // If several layers match, each gets a run; the flag only prevents
                                // a new layer from being created.
                                top_had_processed = true;
                            }
                        }
                        else if (eachRefMessage.tag.FieldIndex == 5)//bottom
                        {
                            long identifier = (long)((StandardFieldInfo)eachRefMessage.fields[0]).value;
                            MessageTreeNode identifierInfoNode = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", identifier);
                            MessageTreeNode TSTStrokeLayerArchiveNode = identifierInfoNode._rightSibling;
                            if (cell.Column == (long)(uint)((StandardFieldInfo)((StandardMessage)TSTStrokeLayerArchiveNode._value).fields[0]).value)
                            {

                                StandardMessage newStrokeRunArchiveMsg = Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(cell, borders.borderList[4], sheetIdx, true);
                                TSTStrokeLayerArchiveNode._value.mesgs.Add(newStrokeRunArchiveMsg);
                                bottom_had_processed = true;
                            }
                        }
                        else if (eachRefMessage.tag.FieldIndex == 6)//left
                        {
                            long identifier = (long)((StandardFieldInfo)eachRefMessage.fields[0]).value;
                            MessageTreeNode identifierInfoNode = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", identifier);
                            MessageTreeNode TSTStrokeLayerArchiveNode = identifierInfoNode._rightSibling;
                            // Left and right layers are keyed by row, and their runs are built
                            // with isColumnorRow false, so each run starts at the cell's column.
                            if (cell.Row == (long)(uint)((StandardFieldInfo)((StandardMessage)TSTStrokeLayerArchiveNode._value).fields[0]).value)
                            {

                                StandardMessage newStrokeRunArchiveMsg = Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(cell, borders.borderList[5], sheetIdx, false);
                                TSTStrokeLayerArchiveNode._value.mesgs.Add(newStrokeRunArchiveMsg);
                                left_had_processed = true;
                            }

                        }
                        else if (eachRefMessage.tag.FieldIndex == 7)//right
                        {
                            long identifier = (long)((StandardFieldInfo)eachRefMessage.fields[0]).value;
                            MessageTreeNode identifierInfoNode = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", identifier);
                            MessageTreeNode TSTStrokeLayerArchiveNode = identifierInfoNode._rightSibling;
                            if (cell.Row == (long)(uint)((StandardFieldInfo)((StandardMessage)TSTStrokeLayerArchiveNode._value).fields[0]).value)
                            {

                                StandardMessage newStrokeRunArchiveMsg = Create_TST_StrokeLayerArchive_StrokeRunArchive_Msg(cell, borders.borderList[0], sheetIdx, false);
                                TSTStrokeLayerArchiveNode._value.mesgs.Add(newStrokeRunArchiveMsg);
                                right_had_processed = true;
                            }
                        }
                    }

                    // A new layer is created only for sides not matched above, which is how a cell
                    // in a new column or row gets its first layer.
                    if (!top_had_processed)
                    {
                        ProcessBorder(StrokeSidecarArchive, borders.borderList[3], 4, root, index, "1,0,5", cell, sheetIdx, true);
                    }

                    if (!bottom_had_processed)
                    {
                        ProcessBorder(StrokeSidecarArchive, borders.borderList[4], 5, root, index, "1,0,5", cell, sheetIdx, true);
                    }

                    if (!left_had_processed)
                    {
                        ProcessBorder(StrokeSidecarArchive, borders.borderList[5], 6, root, index, "1,0,5", cell, sheetIdx, false);
                    }

                    if (!right_had_processed)
                    {
                        ProcessBorder(StrokeSidecarArchive, borders.borderList[0], 7, root, index, "1,0,5", cell, sheetIdx, false);
                    }


                    // One resize of the whole tree after all runs and pairs are in place; the
                    // layers that gained runs are not resized one by one.
                    MessageTreeNode.ReCalculateSize(root);
                    // Only the first matching key is processed.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns an empty TST.StrokeSidecarArchive with no fields, tag or size set; the
        /// two-argument overload builds a filled one.
        /// </summary>
        internal StandardMessage Add_TST_StrokeSidecarArchive()
        {
            StandardMessage newStrokeSidecarArchive = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TST.StrokeSidecarArchive"]);

            return newStrokeSidecarArchive;
        }
    }
}
