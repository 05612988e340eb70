/*
 * Adds to a Numbers package metadata tree the entries that each worksheet after the first needs.
 * PreProcess finds the .TSP.PackageMetadata message and caches it and the tree root in static
 * fields. It reads a name from the entry whose identifier is ExpCalculationEngine.format_table_ID,
 * then adds component references and UUID map entries for every later sheet. For sheets with a
 * tile, it also creates header, tile and data-list IWA files through ExpNumbers13, registering
 * each with a component info and a CalculationEngine reference. The ADD_TSP_ builders return
 * standalone messages with tag and size set, and the Add helpers insert them into the root's
 * second child node.
 */
using System;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class ExpMetadataIwa
    {
        /// <summary>
        /// Static, so one value is shared by all instances; PreProcess sets it from the third field
        /// of the matching field-3 entry and leaves it unchanged when no entry matches.
        /// </summary>
        internal static string format_table_name;
        /// <summary>
        /// Static copy of the tree root, overwritten on every PreProcess call.
        /// </summary>
        internal static MessageTreeNode _root = null;
        /// <summary>
        /// Static reference to the .TSP.PackageMetadata message that PreProcess found; its
        /// sub-messages are scanned for the format table entry.
        /// </summary>
        internal static AbstractMessage packageMetadata = null;

        /// <summary>
        /// Reads IDs from static arrays on ExpCalculationEngine and ExpDocument indexed by sheet,
        /// so those arrays must already be filled for every worksheet index before this runs.
        /// </summary>
        internal void PreProcess(MessageTreeNode root, Workbook workbook, ExpNumbers13 expNumbers13)
        {
            _root = root;
            packageMetadata = MessageTreeNode.FindMassage(root, ".TSP.PackageMetadata");
            foreach (AbstractMessage m in packageMetadata.mesgs)
            {
                // Only field-3 sub-messages are compared; ADD_TSP_ComponentInfo gives its messages
                // this same tag.
                if (m.tag.FieldIndex == 3)
                {
                    // Both sides are cast to long, so a boxed value of another type in fields[0]
                    // would make the unboxing cast fail rather than the comparison be false.
                    if ((long)m.fields[0].value == (long)ExpCalculationEngine.format_table_ID)
                    {
                        format_table_name = (string)m.fields[2].value;
                        // Stops at the first match, so a later entry with the same identifier is
                        // ignored.
                        break;
                    }
                }
            }
            // Starts at 1, so worksheet 0 gets none of the entries added below.
            for (int i = 1; i < workbook.Worksheets.Count; i++)
            {
                //ViewState
                this.AddComponentExternalReference(_root, "ViewState", 1, ExpDocument.sheets_IDs[i], true);
                //Table.TableInfoArchive
                this.AddComponentExternalReference(_root, "ViewState", ExpCalculationEngine.calculationEngine_ID, ExpDocument.tableInfo_IDs[i], true);
                // Each call builds a fresh entry with a new UUID, so the table info and table
                // model entries below get different UUIDs.
                AbstractMessage objectUUIDMapEntry = this.ObjectUUIDMapEntry(ExpDocument.tableInfo_IDs[i]);
                MessageTreeNode.InsertMassageById(_root, ".TSP.PackageMetadata", ExpCalculationEngine.calculationEngine_ID, objectUUIDMapEntry, ".TSP.ObjectUUIDMapEntry");
                //Tables.TableModelArchive
                objectUUIDMapEntry = this.ObjectUUIDMapEntry(ExpCalculationEngine.tableModel_IDs[i]);
                MessageTreeNode.InsertMassageById(_root, ".TSP.PackageMetadata", ExpCalculationEngine.calculationEngine_ID, objectUUIDMapEntry, ".TSP.ObjectUUIDMapEntry");

                //ComponentExternalReference
                this.AddComponentExternalReference(_root, "Document", ExpCalculationEngine.calculationEngine_ID, ExpDocument.tableInfo_IDs[i], false);

                // tileFile_IDs holds two slots per sheet and only the even one is tested, e.g.
                // sheet 2 reads slot 4; a zero there skips every file and component below for that
                // sheet.
                if (ExpCalculationEngine.tileFile_IDs[2 * i] != 0)
                {
                    // One-based sheet suffix: for i = 1 this is "-2", giving names such as
                    // "HeaderStorageBucket-<id>-2.iwa".
                    string id_sheetIdxStr = "-" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i + 1);
                    long headerRowStorageBucketID = ExpCalculationEngine.rowHeaders_IDs[i];
                    // Each created file is then matched by an AddIwaComponentInfo call using the
                    // same ID and the same name without the ".iwa" extension.
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "HeaderStorageBucket-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(headerRowStorageBucketID) + id_sheetIdxStr + ".iwa", headerRowStorageBucketID, 6006, "1,0,5");
                    //Components/Tables/HeaderStorageBucket
                    this.AddIwaComponentInfo(root, headerRowStorageBucketID, "Tables/HeaderStorageBucket", "Tables/HeaderStorageBucket-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(headerRowStorageBucketID) + id_sheetIdxStr);
                    // Uses the string overload, so the reference goes into the first component
                    // info whose preferred locator is "CalculationEngine"; object ID 0 means only
                    // the component ID field is written.
                    this.AddComponentExternalReference(root, "CalculationEngine", headerRowStorageBucketID, 0, false);

                    long headerColumnStorageBucketID = ExpCalculationEngine.columnHeaders_IDs[i];
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "HeaderStorageBucket-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(headerColumnStorageBucketID) + id_sheetIdxStr + ".iwa", headerColumnStorageBucketID, 6006, "1,0,5");
                    //Components/Tables/HeaderStorageBucket
                    this.AddIwaComponentInfo(root, headerColumnStorageBucketID, "Tables/HeaderStorageBucket", "Tables/HeaderStorageBucket-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(headerColumnStorageBucketID) + id_sheetIdxStr);
                    this.AddComponentExternalReference(root, "CalculationEngine", headerColumnStorageBucketID, 0, false);

                    long tileID = ExpCalculationEngine.tileFile_IDs[2 * i];
                    // Unlike the header and data-list files, the tile file name carries no sheet
                    // suffix.
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "Tile-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(tileID) + ".iwa", tileID, 6002, "1,0,5");
                    //Components/Tables/Tile
                    this.AddIwaComponentInfo(root, tileID, "Tables/Tile", "Tables/Tile-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(tileID));
                    this.AddComponentExternalReference(root, "CalculationEngine", tileID, 0, false);

                    long dataListStorageBucketID = ExpCalculationEngine.stringTable_IDs[i];
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr + ".iwa", dataListStorageBucketID, 6005, "1,0,5");
                    //Components/Tables/DataList
                    this.AddIwaComponentInfo(root, dataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr);
                    this.AddComponentExternalReference(root, "CalculationEngine", dataListStorageBucketID, 0, false);

                    // dataListStorageBucketID is reused for the format, formula and style data
                    // lists; each repeats the create, register and reference steps with the ID
                    // from its own array.
                    dataListStorageBucketID = ExpCalculationEngine.format_table_IDs[i];
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr + ".iwa", dataListStorageBucketID, 6005, "1,0,5");
                    //Components/Tables/DataList
                    this.AddIwaComponentInfo(root, dataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr);
                    this.AddComponentExternalReference(root, "CalculationEngine", dataListStorageBucketID, 0, false);

                    dataListStorageBucketID = ExpCalculationEngine.formula_table_IDs[i];
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr + ".iwa", dataListStorageBucketID, 6005, "1,0,5");
                    //Components/Tables/DataList
                    this.AddIwaComponentInfo(root, dataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr);
                    this.AddComponentExternalReference(root, "CalculationEngine", dataListStorageBucketID, 0, false);

                    dataListStorageBucketID = ExpCalculationEngine.styleTable_IDs[i];
                    expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr + ".iwa", dataListStorageBucketID, 6005, "1,0,5");
                    //Components/Tables/DataList
                    this.AddIwaComponentInfo(root, dataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(dataListStorageBucketID) + id_sheetIdxStr);
                    this.AddComponentExternalReference(root, "CalculationEngine", dataListStorageBucketID, 0, false);

                    // A zero ID means the sheet has no comment data list; this file and the
                    // conditional style one below are named without the sheet suffix.
                    if (ExpCalculationEngine.commentStorageTable_IDs[i] != 0)
                    {
                        long commentDataListStorageBucketID = ExpCalculationEngine.commentStorageTable_IDs[i];
                        expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(commentDataListStorageBucketID) + ".iwa", commentDataListStorageBucketID, 6005, "1,0,5");
                        //Components/Tables/DataList
                        StandardMessage streamMessage = this.AddIwaComponentInfo(root, commentDataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(commentDataListStorageBucketID));
                        this.AddComponentExternalReference(root, "CalculationEngine", commentDataListStorageBucketID, 0, false);
                    }
                    if (ExpCalculationEngine.conditionalstyletable_IDs[i] != 0)
                    {
                        long conditionalstyleDataListStorageBucketID = ExpCalculationEngine.conditionalstyletable_IDs[i];
                        expNumbers13.CreateIWAFile(i, "Index/Tables/", "DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(conditionalstyleDataListStorageBucketID) + ".iwa", conditionalstyleDataListStorageBucketID, 6005, "1,0,5");
                        //Components/Tables/DataList
                        StandardMessage streamMessage = this.AddIwaComponentInfo(root, conditionalstyleDataListStorageBucketID, "Tables/DataList", "Tables/DataList-" + Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(conditionalstyleDataListStorageBucketID));
                        this.AddComponentExternalReference(root, "CalculationEngine", conditionalstyleDataListStorageBucketID, 0, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a detached component info message with identifier (field 1), preferred locator
        /// (field 2), the optional locator (field 3), two version lists (fields 4 and 5), false
        /// (field 10) and 536 (field 12).
        /// </summary>
        internal StandardMessage ADD_TSP_ComponentInfo(string msgName, long identifier, string preferred_locator, string locator)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
            StandardFieldInfo fieldInfo;
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), identifier);
            msg.fields.Add(fieldInfo);
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.LengthDelimited), preferred_locator);
            msg.fields.Add(fieldInfo);
            // A null locator leaves field 3 out entirely.
            if (locator != null)
            {
                fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.LengthDelimited), locator);
                msg.fields.Add(fieldInfo);
            }
            // Parsed into the unsigned list [2, 0, 0]; the same ArrayList object is passed for
            // both fields 4 and 5.
            string numList = "2,0,0";
            System.Collections.ArrayList uniparam = new System.Collections.ArrayList();
            foreach (var number in numList.Split(','))
            {
                uniparam.Add((uint)Convert.ToUInt32(number));
            }
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[4], new ProtobufTag(4, WireType.LengthDelimited), uniparam);
            msg.fields.Add(fieldInfo);
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[5], new ProtobufTag(5, WireType.LengthDelimited), uniparam);
            msg.fields.Add(fieldInfo);
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[10], new ProtobufTag(10, WireType.Varint), false);
            msg.fields.Add(fieldInfo);
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[12], new ProtobufTag(12, WireType.Varint), 536L);
            msg.fields.Add(fieldInfo);
            msg.tag.WireType = WireType.LengthDelimited;
            // Field index 3 is the tag that AddIwaComponentInfo, AddComponentExternalReference and
            // PreProcess look for when locating component infos.
            msg.tag.FieldIndex = 3;
            // Size is computed only after all fields are added, so later additions to this message
            // need the size recomputed.
            msg.size = msg.GetSize();
            return msg;
        }

        /// <summary>
        /// Inserts the new component info right after the last field-3 message in the root's second
        /// child; if none exists, id_i stays -1 and it goes to position 0. No tree-wide size
        /// recalculation happens here.
        /// </summary>
        internal StandardMessage AddIwaComponentInfo(MessageTreeNode root, long identifier, string preferred_locator, string locator)
        {
            StandardMessage msg = this.ADD_TSP_ComponentInfo("TSP.ComponentInfo", identifier, preferred_locator, locator);
            int id_i = -1;
            int index_i = -1;
            // Every message in the list is cast to StandardMessage by the foreach.
            foreach (StandardMessage stdMessage in root._children[1]._value.mesgs)
            {
                index_i += 1;
                if (stdMessage.tag.FieldIndex == 3)
                {
                    id_i = index_i;
                }
            }
            root._children[1]._value.mesgs.Insert(id_i + 1, msg);
            return msg;
        }

        /// <summary>
        /// Builds a detached field-11 message holding the identifier and a newly generated UUID
        /// sub-message.
        /// </summary>
        internal StandardMessage ADD_TSP_ObjectUUIDMapEntry(string msgName, long identifier)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
            StandardFieldInfo fieldInfo;
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), identifier);
            msg.fields.Add(fieldInfo);
            TSPUUID uuid = MessageMgr.CreateNewUUID();
            // The UUID's lower and upper halves are passed with 2 as the third argument.
            AbstractMessage message = MessageMgr.Add_TSPUUID_Msg(uuid.lower, uuid.upper, 2);
            msg.mesgs.Add(message);
            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 11;
            msg.size = msg.GetSize();
            return msg;
        }

        internal AbstractMessage ObjectUUIDMapEntry(long identifier)
        {
            return ADD_TSP_ObjectUUIDMapEntry("TSP.ObjectUUIDMapEntry", identifier);
        }

        //CalculationEngine,ViewState,Document
        internal static StandardMessage ADD_TSP_ComponentExternalReference(string msgName, long component_identifier, long object_identifier, bool is_weak)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
            StandardFieldInfo fieldInfo;
            fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), component_identifier);
            msg.fields.Add(fieldInfo);
            if (object_identifier != 0)
            {
                fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), object_identifier);
                msg.fields.Add(fieldInfo);
            }
            if (is_weak == true)
            {
                fieldInfo = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), true);
                msg.fields.Add(fieldInfo);
            }
            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 6;
            msg.size = msg.GetSize();
            return msg;
        }

        /// <summary>
        /// Builds a field-13 message naming TSDThreadedComments with the version list [2, 2, 0] in
        /// both fields 2 and 3; each field gets its own freshly built list.
        /// </summary>
        internal static StandardMessage ADD_TSP_FeatureInfo()
        {
            StandardMessage featureInfoMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[".TSP.FeatureInfo"]);
            StandardFieldInfo fieldInfo;
            fieldInfo = ImpProtos.CreateField((DefMessageField)featureInfoMessage.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), "TSDThreadedComments");
            featureInfoMessage.fields.Add(fieldInfo);
            string numList = "2,2,0";
            System.Collections.ArrayList uniparam = new System.Collections.ArrayList();
            foreach (var number in numList.Split(','))
            {
                uniparam.Add((uint)Convert.ToUInt32(number));
            }
            fieldInfo = ImpProtos.CreateField((DefMessageField)featureInfoMessage.defMsg.Fields[2], new ProtobufTag(2, WireType.LengthDelimited), uniparam);
            featureInfoMessage.fields.Add(fieldInfo);
            numList = "2,2,0";
            uniparam = new System.Collections.ArrayList();
            foreach (var number in numList.Split(','))
            {
                uniparam.Add((uint)Convert.ToUInt32(number));
            }
            fieldInfo = ImpProtos.CreateField((DefMessageField)featureInfoMessage.defMsg.Fields[3], new ProtobufTag(3, WireType.LengthDelimited), uniparam);
            featureInfoMessage.fields.Add(fieldInfo);
            featureInfoMessage.tag.WireType = WireType.LengthDelimited;
            featureInfoMessage.tag.FieldIndex = 13;
            featureInfoMessage.size = featureInfoMessage.GetSize();
            return featureInfoMessage;
        }

        /// <summary>
        /// Finds the field-3 entry whose identifier equals styleTable_IDs[sheetIdx] and appends the
        /// reference at the end of its sub-messages, rather than after the last existing reference.
        /// </summary>
        internal void AddComponentExternalReferenceForStyleNode(MessageTreeNode root, long component_identifier, long object_identifier, bool is_weak, int sheetIdx)
        {
            StandardMessage msg = ADD_TSP_ComponentExternalReference("TSP.ComponentExternalReference", component_identifier, object_identifier, is_weak);
            foreach (StandardMessage stdMessage in root._children[1]._value.mesgs)
            {
                if (stdMessage.tag.FieldIndex == 3)
                {
                    if ((long)stdMessage.fields[0].value == (long)ExpCalculationEngine.styleTable_IDs[sheetIdx])
                    {
                        stdMessage.mesgs.Add(msg);
                        // Only the first match is updated; if none matches, msg is dropped but the
                        // tree size is still recalculated.
                        stdMessage.size = stdMessage.GetSize();
                        break;
                    }
                }
            }
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Targets the first field-3 entry whose second field equals preferred_locator, so several
        /// entries sharing a locator only ever have the first one updated.
        /// </summary>
        internal void AddComponentExternalReference(MessageTreeNode root, string preferred_locator, long component_identifier, long object_identifier, bool is_weak)
        {
            StandardMessage msg = ADD_TSP_ComponentExternalReference("TSP.ComponentExternalReference", component_identifier, object_identifier, is_weak);
            foreach (StandardMessage stdMessage in root._children[1]._value.mesgs)
            {
                if (stdMessage.tag.FieldIndex == 3)
                {
                    if ((string)stdMessage.fields[1].value == preferred_locator)
                    {
                        int id_i = -1;
                        int id_j = -1;
                        foreach (AbstractMessage message in stdMessage.mesgs)
                        {
                            id_j += 1;
                            // Tracks the last existing reference so the new one stays grouped with
                            // the others; with none, id_i stays -1 and the reference is inserted
                            // first.
                            if (message.defMsg.Type == ".TSP.ComponentExternalReference")
                            {
                                id_i = id_j;
                            }
                        }
                        stdMessage.mesgs.Insert(id_i + 1, msg);
                        // The parent's size is refreshed here, and ReCalculateSize below then runs
                        // on the whole tree.
                        stdMessage.size = stdMessage.GetSize();
                        break;
                    }
                }
            }
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Same as the string overload but matches on the identifier in fields[0]; it does not call
        /// MessageTreeNode.ReCalculateSize on the root.
        /// </summary>
        internal void AddComponentExternalReference(MessageTreeNode root, long identifier, long component_identifier, long object_identifier, bool is_weak)
        {
            StandardMessage msg = ADD_TSP_ComponentExternalReference("TSP.ComponentExternalReference", component_identifier, object_identifier, is_weak);
            foreach (StandardMessage stdMessage in root._children[1]._value.mesgs)
            {
                if (stdMessage.tag.FieldIndex == 3)
                {
                    if ((long)stdMessage.fields[0].value == identifier)
                    {
                        int id_i = -1;
                        int id_j = -1;
                        foreach (AbstractMessage message in stdMessage.mesgs)
                        {
                            id_j += 1;
                            if (message.defMsg.Type == ".TSP.ComponentExternalReference")
                            {
                                id_i = id_j;
                            }
                        }
                        stdMessage.mesgs.Insert(id_i + 1, msg);
                        stdMessage.size = stdMessage.GetSize();
                        break;
                    }
                }
            }
        }
    }
}
