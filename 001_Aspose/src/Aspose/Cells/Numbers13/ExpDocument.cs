/*
 * Grows a document's protobuf message tree so it holds one sheet per worksheet in the workbook.
 * PreProcess must run first: it recreates the shared ID lists, records the existing table-info ID,
 * and then GetIDs reads the document archive's locale strings and archive IDs. While handling the
 * sidebar-order entry, GetIDs takes a new ID from ExpNumbers13.identifier for each extra
 * worksheet, inserts a reference to it, and appends an archive-info entry followed by a sheet
 * archive message. It then adds tree-node entries that link each sheet to its table info. Static
 * fields carry IDs and the locale between these calls, and the ID lists stay index-aligned with
 * worksheet order.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Protobufs;
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    class ExpDocument
    {
        /// <summary>
        /// Sheet archive IDs in worksheet order: index 0 is read from the existing document and
        /// later entries are allocated during export.
        /// </summary>
        internal static LongArrayList sheets_IDs;
        /// <summary>
        /// Kept index-aligned with sheets_IDs: entry 0 comes from the existing sheet archive in
        /// PreProcess, and each later entry is added when that sheet's message is built.
        /// </summary>
        internal static LongArrayList tableInfo_IDs;
        /// <summary>
        /// Static values set by GetIDs; a later PreProcess run overwrites them.
        /// </summary>
        internal static long stylesheet_ID;
        internal static long sidebar_order_ID;
        internal static long theme_ID;
        internal static TSPSize pageSize;
        internal static string version = "1,0,5";

        /// <summary>
        /// Read by GetIDs from the document archive's fifth child; locale_identifier selects the
        /// prefix used in generated sheet names.
        /// </summary>
        internal static string document_language, locale_identifier, creation_locale_identifier;
        /// <summary>
        /// Maps a three-letter currency code to a locale string, for example "EUR" gives "fr_FR"
        /// and "JPY" gives "ja_JP"; any code not listed, including null, falls back to "en_US".
        /// </summary>
        internal static string GetLocaleByCurrencyCode(string document_language)
        {
            switch (document_language)
            {
                case "AUD":
                    return "en_AU";
                case "BRL":
                    return "pt_BR";
                case "CAD":
                    return "en_CA";
                case "CNY":
                    return "zh_CN";
                case "EUR":
                    return "fr_FR";
                case "GBP":
                    return "en_GB";
                case "HKD":
                    return "zh_HK";
                case "ILR":
                    return "he_IL"; //Note : ILR is undocumented, not sure what this token is used for.
                case "ILS":
                    return "he_IL";
                case "INR":
                    return "en_IN";
                case "JPY":
                    return "ja_JP";
                case "KRW":
                    return "ko_KR";
                case "MXN":
                    return "es_MX";
                case "NZD":
                    return "en_NZ";
                case "TWD":
                    return "zh_TW";
                case "USD":
                    return "en_US";
                case "VND":
                    return "vi_VN";
                case "XAF":
                    return "fr_CM";
                case "XCD":
                    return "en_AG";
                case "XOF":
                    return "fr_BJ";
                case "XPF":
                    return "fr_GP";
                default:
                    return "en_US";
            }
        }
        /// <summary>
        /// Must run before the Add_ methods because it recreates both ID lists, takes the first
        /// table-info ID, and then walks the document archive, which also extends the tree for
        /// extra worksheets.
        /// </summary>
        internal void PreProcess(MessageTreeNode root, Workbook wb)
        {
            sheets_IDs = new LongArrayList(32);
            tableInfo_IDs = new LongArrayList(32);
            AbstractMessage sheetArchive = MessageTreeNode.FindMassage(root, ".TN.SheetArchive");
            tableInfo_IDs.Add(GetTableInfoID(sheetArchive, wb, root));

            AbstractMessage documentArchive = MessageTreeNode.FindMassage(root, ".TN.DocumentArchive");
            GetIDs(documentArchive, wb, root);

        }
        /// <summary>
        /// Returns the localized word used as the sheet-name prefix; any locale not listed,
        /// including null, gives "Sheet".
        /// </summary>
        internal string GetSheetNameByLocal(string locale_identifier)
        {
            switch (locale_identifier)
            {
                case "zh_CN":
                    return "工作表";
                case "zh_TW":
                case "zh_HK":
                    return "工作表";
                case "en_US":
                case "en_AU":
                case "en_GB":
                case "en_CA":
                case "en_NZ":
                case "en_AG":
                    return "Sheet";
                case "fr_FR":
                case "fr_CM":
                case "fr_BJ":
                case "fr_GP":
                    return "Feuille";
                case "pt_BR":
                    return "Planilha";
                case "ja_JP":
                    return "シート";
                case "ko_KR":
                    return "시트";
                case "es_MX":
                    return "Hoja";
                case "vi_VN":
                    return "Bảng";
                case "he_IL":
                    return "גליון";
                default:
                    return "Sheet";
            }
        }
        /// <summary>
        /// Builds the sheet archive message for worksheet sheetIdx from fixed flag and size values,
        /// a newly allocated table-info reference, and a set of fixed references.
        /// </summary>
        internal StandardMessage Add_TN_SheetArchive_Msg(string msgName, int sheetIdx)
        {
            StandardMessage mesg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+msgName], true); //use the deault name

            //field 1
            string sheet_name =GetSheetNameByLocal(locale_identifier) + " " + PalFormatter.IntToStr(sheetIdx + 1);
            // The name is the locale prefix plus the one-based sheet number, so sheetIdx 1 under
            // fr_FR gives "Feuille 2"; locale_identifier must already have been set by GetIDs.
            StandardFieldInfo sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[1], 
                new ProtobufTag(1, WireType.LengthDelimited), sheet_name);
            mesg.fields.Add(sfi);

            //field 3
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[3], 
                new ProtobufTag(3, WireType.Varint), true);
            mesg.fields.Add(sfi);

            //field 5
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[5], 
                new ProtobufTag(5, WireType.Varint), true);
            mesg.fields.Add(sfi);

            //field 6
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[6], 
                new ProtobufTag(6, WireType.Varint), true);
            mesg.fields.Add(sfi);

            // field 7, default value: -1
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[7], 
                new ProtobufTag(7, WireType.Fixed32), -1.0f);
            mesg.fields.Add(sfi);

            // field 8,
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[8], 
                new ProtobufTag(8, WireType.LengthDelimited), 0);
            mesg.fields.Add(sfi);

            //field 11
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[11], 
                new ProtobufTag(11, WireType.Varint), true);
            mesg.fields.Add(sfi);

            //field 12
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[12], 
                new ProtobufTag(12, WireType.Varint), 1);
            mesg.fields.Add(sfi);

            //field13
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[13], 
                new ProtobufTag(13, WireType.Fixed32), (float)18.0);
            mesg.fields.Add(sfi);

            //field14
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[14], 
                new ProtobufTag(14, WireType.Fixed32), (float)18.0);
            mesg.fields.Add(sfi);

            //field 20
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[20], 
                new ProtobufTag(20, WireType.Varint), false);
            mesg.fields.Add(sfi);

            //field 21
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[21], 
                new ProtobufTag(21, WireType.LengthDelimited), 0);
            mesg.fields.Add(sfi);

            //field 23
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[23], 
                new ProtobufTag(23, WireType.Varint), true);
            mesg.fields.Add(sfi);

            //field 24
            sfi = ImpProtos.CreateField((DefMessageField)mesg.defMsg.Fields[24], 
                new ProtobufTag(24, WireType.Varint), false);
            mesg.fields.Add(sfi);

            //field 2, Table info id
            StandardMessage child = MessageMgr.Add_TSP_Reference(++ExpNumbers13.identifier, 2);
            // The reference under field 2 points at an ID taken from ExpNumbers13.identifier just
            // before this line.
            mesg.mesgs.Add(child);
            // Because entry 0 was added in PreProcess and sheets are built in index order,
            // tableInfo_IDs[i] matches sheet i.
            tableInfo_IDs.Add(ExpNumbers13.identifier);

            // Fixed identifiers that are not taken from ExpNumbers13.identifier: three are
            // referenced under field 18 and three under field 19.
            child = MessageMgr.Add_TSP_Reference(904841l, 18);
            mesg.mesgs.Add(child);

            child = MessageMgr.Add_TSP_Reference(904744l, 18);
            mesg.mesgs.Add(child);

            child = MessageMgr.Add_TSP_Reference(904663l, 18);
            mesg.mesgs.Add(child);

            child = MessageMgr.Add_TSP_Reference(904522l, 19);
            mesg.mesgs.Add(child);

            child = MessageMgr.Add_TSP_Reference(904611l, 19);
            mesg.mesgs.Add(child);

            child = MessageMgr.Add_TSP_Reference(904917L, 19);
            mesg.mesgs.Add(child);

            // The size is taken only after every field and child has been added, so it covers the
            // whole encoded message.
            mesg.size = mesg.GetSize();
            return mesg;
        }
        
        /// <summary>
        /// Builds a tree node whose only content is a field-3 reference to the given table-info ID.
        /// </summary>
        internal StandardMessage Add_TSK_TreeNode_object_Msg(MessageTreeNode root, string msgName, long id)
        {
            StandardMessage mesg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+msgName], true); //use the deault name

            // field 3, This is TableInfo.archive ref
            StandardMessage child = MessageMgr.Add_TSP_Reference(id, 3);
            mesg.mesgs.Add(child);

            return mesg;
        }

        /// <summary>
        /// Builds a tree node with a field-2 reference to a newly allocated ID and a field-3
        /// reference to the value passed as sheetIdx, which the caller supplies from sheets_IDs.
        /// </summary>
        internal StandardMessage Add_TSK_TreeNode_Msg(MessageTreeNode root, string msgName, long sheetIdx)
        {
            StandardMessage mesg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+msgName], true); //use the deault name

            // This ID is the one Add_TSK_TreeNode registers next and gives to the object node, so
            // this node points at that node.
            long id = ++ExpNumbers13.identifier;

            // field 2, id ref
            StandardMessage child = MessageMgr.Add_TSP_Reference(id, 2);
            mesg.mesgs.Add(child);

            // field 3, sheet id, applier
            child = MessageMgr.Add_TSP_Reference(sheetIdx, 3);
            mesg.mesgs.Add(child);

            return mesg;
        }
        /// <summary>
        /// Adds the sidebar entries for sheet idx: first a new reference inside the message paired
        /// with the sidebar-order archive info, then two tree nodes, each appended after its own
        /// archive-info entry.
        /// </summary>
        internal void Add_TSK_TreeNode(MessageTreeNode root, int idx, long sheetIdx)
        {
            // n is the archive-info node for sidebar_order_ID, and its right sibling is the
            // message that receives the new reference, so sidebar_order_ID must be set before this
            // call.
            MessageTreeNode n = MessageTreeNode.FindMassageNodeByID(root, ".TSP.ArchiveInfo", sidebar_order_ID);
            long archIDx = ++ExpNumbers13.identifier;
            StandardMessage child = MessageMgr.Add_TSP_Reference(archIDx, 2);
            child.size = child.GetSize();
            n._rightSibling._value.mesgs.Add(child);
            // The archive info for archIDx, with type 205, is appended before the tree-node
            // message, following the same info-then-message order used for sheets.
            MessageMgr.Add_TSP_ArchiveInfo(root, archIDx, 205, "1,0,5");

            StandardMessage m = Add_TSK_TreeNode_Msg(root, "TSK.TreeNode", sheetIdx);
            MessageTreeNode.AddChildToLast(root, new MessageTreeNode(m));
            // ExpNumbers13.identifier still holds the ID taken inside Add_TSK_TreeNode_Msg, so
            // this entry describes the object node appended next; no allocation may happen between
            // the two calls.
            MessageMgr.Add_TSP_ArchiveInfo(root, ExpNumbers13.identifier, 205, "1,0,5");

            // tableInfo_IDs[idx] exists because each sheet's table-info ID was added while its
            // sheet archive message was built.
            StandardMessage m1 = Add_TSK_TreeNode_object_Msg(root, "TSK.TreeNode", tableInfo_IDs[idx]);
            MessageTreeNode.AddChildToLast(root, new MessageTreeNode(m1));
            // Sizes are recalculated once, after all three additions to the tree.
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Writes the archive info for sheets_IDs[sheetIdx] with type 2 and then appends the sheet
        /// message, so sheets_IDs must already contain that index.
        /// </summary>
        internal void Add_TN_SheetArchive(MessageTreeNode root, int sheetIdx)
        {
            int type = 2;
            string version = "1,0,5";
            MessageMgr.Add_TSP_ArchiveInfo(root, sheets_IDs[sheetIdx], type, version);

            StandardMessage message = Add_TN_SheetArchive_Msg("TN.SheetArchive", sheetIdx);
            MessageTreeNode.AddChildToLast(root, new MessageTreeNode(message));
        }
        /// <summary>
        /// Returns the first field's value from the first child message tagged with field 2, or 0
        /// if there is none.
        /// </summary>
        internal long GetTableInfoID(AbstractMessage tableInfoArchive, Workbook wb, MessageTreeNode root)
        {
            foreach (AbstractMessage mesg in tableInfoArchive.mesgs)
            {
                if (mesg.tag.FieldIndex == 2)
                {
                    long id = (long)mesg.fields[0].value;
                    return id;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads the document archive's children in order; field-1 references must come before the
        /// field-5 entry, so that index 0 of sheets_IDs is the existing sheet when new IDs are
        /// appended.
        /// </summary>
        internal void GetIDs(AbstractMessage documentArchive, Workbook wb, MessageTreeNode root)
        {
            // Iterating over a copy keeps the loop unaffected if the insertions below change
            // documentArchive.mesgs.
            List<AbstractMessage> mesgs = new List<AbstractMessage>(documentArchive.mesgs);
            // The fifth child holds the language value in its first field, and its first nested
            // message holds the locale and creation-locale strings.
            document_language = (string)mesgs[4].fields[0].value;
            locale_identifier = (string)mesgs[4].mesgs[0].fields[0].value;
            creation_locale_identifier = (string)mesgs[4].mesgs[0].fields[1].value;

            foreach (AbstractMessage mesg in mesgs)
            {
                if (mesg.tag.FieldIndex == 1)
                {
                    sheets_IDs.Add((long)mesg.fields[0].value);
                }
                else if (mesg.tag.FieldIndex == 4)
                {
                    stylesheet_ID = (long)mesg.fields[0].value;
                }
                else if (mesg.tag.FieldIndex == 5)
                {
                    if (wb.Worksheets.Count > 1)
                    {
                        // For each worksheet after the first: allocate a sheet ID, insert its
                        // field-1 reference at position i of the root's second child so references
                        // stay in sheet order, then append its archive info and sheet archive.
                        for (int i = 1; i < wb.Worksheets.Count; i++)
                        {
                            long sheetID = ++ExpNumbers13.identifier;
                            sheets_IDs.Add(sheetID);
                            AbstractMessage tsp_ref = MessageMgr.Add_TSP_Reference(sheetID, 1);
                            root._children[1]._value.mesgs.Insert(i, tsp_ref);

                            Add_TN_SheetArchive(root, i);
                        }
                    }

                    // Set before the tree-node loop, because Add_TSK_TreeNode looks up the archive
                    // info by this ID.
                    sidebar_order_ID = (long)mesg.fields[0].value;

                    // With a single worksheet this loop does nothing; otherwise sheets_IDs[i] was
                    // filled in just above.
                    for (int i = 1; i < wb.Worksheets.Count; i++)
                    {
                        Add_TSK_TreeNode(root, i, sheets_IDs[i]);
                    }
                }
                else if (mesg.tag.FieldIndex == 6)
                {
                    theme_ID = (long)mesg.fields[0].value;
                }
                else if (mesg.tag.FieldIndex == 12)
                {
                    // Built from the message's first two fields, both read as float.
                    pageSize = new TSPSize((float)mesg.fields[0].value, (float)mesg.fields[1].value);
                }
            }
        }
    }

}
