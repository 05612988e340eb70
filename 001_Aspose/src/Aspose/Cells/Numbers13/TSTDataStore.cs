/*
 * Parses a table data store message into references to the tables it uses, such as strings,
 * styles, formulas, formats, merges and comments. It also collects the row header buckets, the
 * tile map and the row tile tree. Read dispatches each top-level field, and the nested header
 * storage, tile storage and tile messages are handled by ReadHeaderStorage, ReadTileStorage and
 * ReadTile, which write straight into the same instance. Every reader consumes the length prefix,
 * stops at a tag with field index 0 and skips unhandled fields by wire type. References whose
 * field never appears stay null.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.DataStore
    /// </summary>
    internal class TSTDataStore
    {
        /// <summary>
        /// Maps each tile's origin, as a boxed int key, to that tile's reference and is filled by
        /// ReadTile. Hashtable.Add throws ArgumentException if two tiles share an origin.
        /// </summary>
        internal Hashtable _tilesOrigin;
        internal Hashtable _tiles;
        internal TSPReference columnHeaders;
        internal TSPReference stringTable;
        internal TSPReference styleTable;
        internal TSPReference formulaTable;
        internal TSPReference formulaErrorTable;
        internal TSPReference formatTable;

        /// <summary>
        /// 内部红黑树树结构存储所有的单元格
        /// </summary>
        internal List<TSTTableRBTreeNode> rowTileTree;

        internal TSPReference format_table_pre_bnc;
        internal TSPReference multipleChoiceListFormatTable;
        internal TSPReference merge_region_map;
        internal TSPReference customFormatTable;
        internal TSPReference richTextPayloadTable;
        internal TSPReference conditionalstyletable;
        internal TSPReference commentStorageTable;
        internal TSPReference importWarningSetTable;
        /// <summary>
        /// Raw value of the header storage's hash function field. It stays 0 when that field is
        /// absent, because the constructor does not set it.
        /// </summary>
        internal uint bucketHashFunction;
        /// <summary>
        /// Row header bucket references, kept in wire order. Field 2 of the header storage is
        /// repeated, so each occurrence appends.
        /// </summary>
        internal List<TSPReference> rowHeaderBuckets;

        internal TSTDataStore()
        {
            // The list and tables are created up front so the nested readers can add to them
            // directly.
            this.rowHeaderBuckets = new List<TSPReference>();
            this._tilesOrigin = new Hashtable();
            this._tiles = new Hashtable();
        }

        /// <summary>
        /// Protobuf message: TST.DataStore
        /// </summary>
        internal static TSTDataStore Read(ImpProtobuf impProtobuf)
        {
            TSTDataStore dataStore = new TSTDataStore();
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // Field index 0 ends the message and returns the filled store.
                    case 0: return dataStore;

                    // TST.HeaderStorage header_storage = 1[default = nil];
                    case 1: ReadHeaderStorage(dataStore, impProtobuf); break;

                    // TSP.Reference column_headers = 2[default = nil];
                    case 2: dataStore.columnHeaders = TSPReference.Read(impProtobuf); break;

                    // TST.TileStorage tile_storage = 3[default = nil];
                    case 3: ReadTileStorage(dataStore, impProtobuf); break;

                    // TSP.Reference string_table = 4[default = nil];
                    case 4: dataStore.stringTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference style_table = 5[default = nil];
                    case 5: dataStore.styleTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference formula_table = 6[default = nil];
                    case 6: dataStore.formulaTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference formula_error_table = 12[default = nil];
                    case 12: dataStore.formulaErrorTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference format_table_pre_bnc = 11[default = nil];
                    case 11: dataStore.format_table_pre_bnc = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference multiple_choice_list_format_table = 16[default = nil];
                    case 16: dataStore.multipleChoiceListFormatTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference merge_region_map = 13[default = nil];
                    case 13: dataStore.merge_region_map = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference custom_formats = 15[default = nil];
                    case 15: dataStore.customFormatTable = TSPReference.Read(impProtobuf); break;

                    // TST.TableRBTree row_tile_tree = 9[default = nil];
                    case 9:
                        // The tree is read into a temporary object and only its node list is kept.
                        // Sorting then puts the list in ascending key order, whatever order the
                        // nodes arrived in.
                        TSTTableRBTree tree = new TSTTableRBTree();
                        tree.Read(impProtobuf);
                        dataStore.rowTileTree = tree.nodes;
                        TSTTableRBTreeNode.SortByKeyASC(dataStore.rowTileTree);
                        break;

                    // TSP.Reference rich_text_payload_table = 17[default = nil];
                    case 17: dataStore.richTextPayloadTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference conditional_style_table = 18[default = nil];
                    case 18: dataStore.conditionalstyletable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference comment_storage_table = 19[default = nil];
                    case 19: dataStore.commentStorageTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference import_warning_set_table = 20[default = nil];
                    case 20: dataStore.importWarningSetTable = TSPReference.Read(impProtobuf); break;

                    // TSP.Reference format_table = 22[default = nil];
                    case 22: dataStore.formatTable = TSPReference.Read(impProtobuf); break;
                    // Unhandled fields, such as 7, 8, 10, 14 and 21, are skipped by wire type.
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        /// <summary>
        /// Protobuf message: TST.DataStore.HeaderStorage
        /// </summary>
        private static void ReadHeaderStorage(TSTDataStore dataStore, ImpProtobuf impProtobuf)
        {
            // Writes into dataStore instead of returning a value. If Read meets header storage
            // more than once, each pass appends more buckets to the same list.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // TST.HashFunction bucket_hash_function = 1[default = legacy];
                    case 1: dataStore.bucketHashFunction = impProtobuf.ReadUInt32(); break;

                    // TSP.Reference row_header_buckets = 2[default = nil];
                    case 2: dataStore.rowHeaderBuckets.Add(TSPReference.Read(impProtobuf)); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        /// <summary>
        /// Protobuf message: TST.DataStore.TileStorage
        /// </summary>
        private static void ReadTileStorage(TSTDataStore dataStore, ImpProtobuf impProtobuf)
        {
            // Each field 1 is one tile, so ReadTile runs once per tile. Other fields are skipped.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // TST.DataStore.TileStorage.Tile tile = 1;
                    case 1:ReadTile(dataStore, impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        /// <summary>
        /// Protobuf message: TST.DataStore.TileStorage.Tile
        /// </summary>
        private static void ReadTile(TSTDataStore dataStore, ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            // origin belongs to one tile and starts at 0, so a tile without field 1 is keyed 0.
            int origin = 0;
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // int32 origin = 1[default = 0];
                    case 1: origin = impProtobuf.ReadInt32(); break;

                    // TSP.Reference reference = 2[default = nil];
                    case 2:
                        TSPReference tSPReference = TSPReference.Read(impProtobuf);
                        // The reference is stored under the origin read so far. The pairing is
                        // right only when field 1 precedes field 2 on the wire. A second reference
                        // in the same tile, or an origin repeated across tiles, makes Add throw.
                        dataStore._tilesOrigin.Add(origin, tSPReference);
                        break;

                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
