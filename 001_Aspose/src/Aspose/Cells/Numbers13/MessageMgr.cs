/*
 * Builds protobuf message objects (StandardMessage) for the archive format. Each one starts from a
 * definition looked up in ImpProtos.messageArchive.messageMaps under a dot-prefixed type name. A
 * builder fills fields through ImpProtos.CreateField, usually against the definition's own field
 * table. It then sets the message's own tag, mostly length-delimited with a caller-chosen or fixed
 * field index, so the message can be nested in a parent. Size is cached with GetSize once the
 * content is in place. Builders compose one another: list entries embed a reference message, the
 * archive-info builder attaches a message-info child and wraps both in MessageTreeNode nodes, and
 * the UUID-archive overloads chain from a new Guid to four words. The file also maps comparison
 * operators to AST node types.
 */
using System;
using System.Collections;
using System.Drawing;

using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Stateless holder of static builders; nothing is shared between calls apart from the message
    /// definitions read from ImpProtos.messageArchive.
    /// </summary>
    class MessageMgr
    {
        /// <summary>
        /// Splits the 16 bytes of a fresh Guid into two 64-bit values: bytes 0–7 become the lower
        /// half and bytes 8–15 the upper. BitConverter reads them in the machine's byte order.
        /// </summary>
        internal static TSPUUID CreateNewUUID()
        {

            Guid uguid = Guid.NewGuid();
            Int64 lowerValue = BitConverter.ToInt64( uguid.ToByteArray(),0);
            Int64 upperValue = BitConverter.ToInt64(uguid.ToByteArray(), 8);
            TSPUUID uuid = new TSPUUID(lowerValue,upperValue);

            return uuid;
        }


        /// <summary>
        /// Only color mode 1 is handled. In that mode each RGBA channel is scaled from 0–255 to a
        /// float in 0–1, e.g. R=255 gives 1.0 and R=128 gives about 0.502. Field 12 is written as
        /// 1.
        /// </summary>
        internal static StandardMessage Add_TSP_Color(int coloeMode, Color color, int fieldIdx)
        {
            StandardMessage ArchiveInfo = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+"TSP.Color"]);
            StandardFieldInfo fieldInfo = null;
            // The mode is written before the check below, but any unsupported mode throws, so the
            // partly built message is never returned.
            fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[1], new ProtobufTag(1, WireType.LengthDelimited), coloeMode);
            ArchiveInfo.fields.Add(fieldInfo);

            if (coloeMode == 1)
            {
                fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[3], new ProtobufTag(3, WireType.LengthDelimited), ((float)color.R / 255));

                ArchiveInfo.fields.Add(fieldInfo);

                fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[4], new ProtobufTag(4, WireType.LengthDelimited), ((float)color.G / 255));
                ArchiveInfo.fields.Add(fieldInfo);

                fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[5], new ProtobufTag(5, WireType.LengthDelimited), ((float)color.B / 255));
                ArchiveInfo.fields.Add(fieldInfo);

                fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[6], new ProtobufTag(6, WireType.LengthDelimited), ((float)color.A / 255));
                ArchiveInfo.fields.Add(fieldInfo);

                fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[12], new ProtobufTag(12, WireType.LengthDelimited), 1);
                ArchiveInfo.fields.Add(fieldInfo);
            }
            else
            {
                // Throwing here means no tag or size is set for other modes; callers must pass 1
                // or handle the CellsException.
                throw (new CellsException(ExceptionType.IO, "Unsupported color mode!"));
            }

            // The tag lets a parent embed this message as field fieldIdx. The size is taken last
            // so that it covers every field added above.
            ArchiveInfo.tag.WireType = WireType.LengthDelimited;
            ArchiveInfo.tag.FieldIndex = fieldIdx;
            ArchiveInfo.size = ArchiveInfo.GetSize();

            return ArchiveInfo;
        }

        /// <summary>
        /// Holds one varint field carrying the identifier of another object. This is how the
        /// list-entry builders below point at other archived objects.
        /// </summary>
        internal static StandardMessage Add_TSP_Reference(long identifier, int fieldIdx)
        {
            StandardMessage ArchiveInfo = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+"TSP.Reference"]);
            StandardFieldInfo fieldInfo = null;
            fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint) , identifier);


            ArchiveInfo.fields.Add(fieldInfo);

            ArchiveInfo.tag.WireType = WireType.LengthDelimited;
            ArchiveInfo.tag.FieldIndex = fieldIdx;
            ArchiveInfo.size = ArchiveInfo.GetSize();

            return ArchiveInfo;
        }

        /// <summary>
        /// Unlike the other builders, this defines its three fields on the fly with
        /// CreateField(number, name, type) instead of reading the definition's Fields table. It
        /// appends the result to ArchiveInfo.mesgs but does not refresh ArchiveInfo.size, so the
        /// caller must recompute it afterwards, as Create_TSP_ArchiveInfo does.
        /// </summary>
        internal static void ADD_TSP_MessageInfo(StandardMessage ArchiveInfo, int type,ArrayList version, int length)
        {
            StandardMessage meg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps[ "." + "TSP.MessageInfo"]);
            DefMessageField messageField = ImpProtos.CreateField(1, "type", "uint32");
            StandardFieldInfo fieldTypeInfo = new StandardFieldInfo(messageField);
            fieldTypeInfo.tag.WireType = WireType.Varint;
            fieldTypeInfo.tag.FieldIndex = messageField.FieldIndex;
            fieldTypeInfo.value = (uint)type;
            meg.fields.Add(fieldTypeInfo);

            messageField = ImpProtos.CreateField(2, "version", "uint32");
            // Packing writes the whole version list as one length-delimited blob, which is why its
            // tag below uses LengthDelimited rather than Varint.
            messageField.isPacked = true;
            StandardFieldInfo fieldVer = new StandardFieldInfo(messageField);
            fieldVer.tag.WireType = WireType.LengthDelimited;
                fieldVer.tag.FieldIndex = messageField.FieldIndex;
                fieldVer.value = version;
                meg.fields.Add(fieldVer); 
       

            messageField = ImpProtos.CreateField(3, "length", "uint32");
            StandardFieldInfo fieldLenInfo = new StandardFieldInfo(messageField);
            fieldLenInfo.tag.WireType = WireType.Varint;
            fieldLenInfo.tag.FieldIndex = messageField.FieldIndex;
            fieldLenInfo.value = (uint)length;
            meg.fields.Add(fieldLenInfo);

            meg.tag.WireType = WireType.LengthDelimited;
            // The field index is fixed at 2 whatever the caller passes.
            meg.tag.FieldIndex = 2;
            meg.size = meg.GetSize();

            ArchiveInfo.mesgs.Add(meg);
        }
        /// <summary>
        /// The version string is a comma-separated list of unsigned integers; "1,0,5" becomes [1,
        /// 0, 5]. The message-info length is always passed as 0. The returned node has the
        /// archive-info message at the top and its message-info as a child node.
        /// </summary>
        internal static MessageTreeNode Create_TSP_ArchiveInfo(MessageTreeNode root, long identifier, int type, string version)
        {

            StandardMessage ArchiveInfo = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.ArchiveInfo"]);
            StandardFieldInfo fieldInfo = null;
            fieldInfo = ImpProtos.CreateField((DefMessageField)ArchiveInfo.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), identifier);


            ArchiveInfo.fields.Add(fieldInfo);

            ArrayList ver = new ArrayList();
            string[] splitVersion = version.Split(',');
            foreach (string svIndex in splitVersion)
            {
                // Convert.ToUInt32 throws FormatException for non-numeric parts, including the
                // single empty part an empty version string produces. It throws OverflowException
                // for negative values or values above uint.MaxValue.
                ver.Add( Convert.ToUInt32(svIndex));
            }
            ADD_TSP_MessageInfo(ArchiveInfo, type, ver, 0);

            // Recomputed after the message-info child is attached, because ADD_TSP_MessageInfo
            // does not update this message's size.
            ArchiveInfo.size = ArchiveInfo.GetSize();


            MessageTreeNode tmIndex = new MessageTreeNode(ArchiveInfo);
            // The message-info is the only child message this method attaches, so it is read back
            // from index 0.
            MessageTreeNode Index02 = new MessageTreeNode((StandardMessage)ArchiveInfo.mesgs[0]);
            tmIndex.AddChild(Index02);

            return tmIndex;
        }
        /// <summary>
        /// Builds the archive-info subtree and appends it as the last child of root.
        /// </summary>
        internal static void Add_TSP_ArchiveInfo(MessageTreeNode root, long identifier, int type, string version)
        {
            MessageTreeNode node = Create_TSP_ArchiveInfo(root, identifier, type, version);
            MessageTreeNode.AddChildToLast(root, node);
        }


        /// <summary>
        /// Fills fields 1–4 of the named message with the fixed values 7, 99.0f, 0 and 0, all
        /// tagged as varints, and gives the message field index 2. Like the other name-taking
        /// builders, msgName is given without the leading dot, which is prepended for the lookup.
        /// </summary>
        internal static StandardMessage Add_Test_Msg(string msgName)
        {
            StandardMessage msg = new StandardMessage( (DefMessage) ImpProtos.messageArchive.messageMaps["."+ msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)7);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (float)99); 
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), (uint)0);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), (uint)0);
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 2;

            msg.size = msg.GetSize();

            return msg;

        }


        /// <summary>
        /// Writes the seven tile-row fields in declaration order and tags the message as field 5 of
        /// its parent. The int arguments are cast to uint, so a negative value wraps, e.g. -1
        /// becomes 4294967295. The four byte arrays go out as length-delimited fields.
        /// </summary>
        internal static StandardMessage Add_TileRowInfo_Msg(string msgName, int tile_row_index, int cell_count,
            byte[] cell_storage_buffer_pre_bnc, byte[] cell_offsets_pre_bnc, int storage_version, byte[] cell_storage_buffer, byte[] cell_offsets)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint),(uint)tile_row_index);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)cell_count);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.LengthDelimited), cell_storage_buffer_pre_bnc );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[4], new ProtobufTag(4, WireType.LengthDelimited), cell_offsets_pre_bnc );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), (uint)storage_version );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[6], new ProtobufTag(6, WireType.LengthDelimited), cell_storage_buffer );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[7], new ProtobufTag(7, WireType.LengthDelimited), cell_offsets);
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 5;

            msg.size = msg.GetSize();

            return msg;

        }


        /// <summary>
        /// A style list entry holds key, reference count and, as field 4, a TSP.Reference to the
        /// object with the given identifier. Field index 3 places it in the parent list.
        /// </summary>
        internal static StandardMessage Add_TableDataList_ListEntry_Style_Msg(string msgName, int key, int refcount, long identifier)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+ msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)key);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)refcount );
            msg.fields.Add(info);

            // Built through Add_TSP_Reference so the embedded reference already has its tag and
            // size before this message's size is taken.
            StandardMessage refMsg = MessageMgr.Add_TSP_Reference(identifier, 4);
            msg.mesgs.Add(refMsg);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 3;

            msg.size = msg.GetSize();

            return msg;
        }

        /// <summary>
        /// A shared-string list entry stores the key, a reference count fixed at 1, and the cell
        /// text in field 3.
        /// </summary>
        internal static StandardMessage Add_TableDataList_ListEntry_SharedString_Msg(string msgName, int key,string cellValue)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+ msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)key);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)1);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), cellValue );
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 3;

            msg.size = msg.GetSize();

            return msg;
        }

        /// <summary>
        /// A formula list entry stores the key and a reference count of 1, then nests a
        /// TSCE.FormulaArchive (field 5) that holds an empty TSCE.ASTNodeArrayArchive (field 1).
        /// </summary>
        internal static StandardMessage Add_TableDataList_ListEntry_Formula_Msg(string msgName, int key)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)key );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)1 );
            msg.fields.Add(info);

            StandardMessage formulaMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+ "TSCE.FormulaArchive"]);
            StandardMessage astnMsg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+ "TSCE.ASTNodeArrayArchive"]);
            astnMsg.tag.FieldIndex = 1;
            // Sizes are taken innermost first: the node array before it joins the formula, and the
            // formula before it joins the entry. Each size therefore reflects a message whose
            // children are already attached.
            astnMsg.size = astnMsg.GetSize();

            formulaMsg.mesgs.Add(astnMsg);

            formulaMsg.tag.FieldIndex = 5;
            formulaMsg.size = formulaMsg.GetSize();

            msg.mesgs.Add(formulaMsg);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 3;

            msg.size = msg.GetSize();

            return msg;
        }




        /// <summary>
        /// Generic list entry: key, a reference count of 1, and a reference to identifier placed at
        /// the caller's field index.
        /// </summary>
        internal static StandardMessage Add_TableDataList_ListEntry_Msg(string msgName, int key, long identifier, int index)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["."+ msgName]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)key );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)1);
            msg.fields.Add(info);
            
            StandardMessage refMsg =  Add_TSP_Reference(identifier, index);
            msg.mesgs.Add(refMsg);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = 3;

            msg.size = msg.GetSize();

            return msg;
        }

        /// <summary>
        /// Writes the two 64-bit halves as varint fields 1 and 2. These are the same two values
        /// CreateNewUUID extracts from a Guid.
        /// </summary>
        internal static StandardMessage Add_TSPUUID_Msg(long lower, long upper, int fieldIdx)
        {//TSP.UUID
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.UUID"]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint) , lower);
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint) , upper );
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = fieldIdx;

            msg.size = msg.GetSize();

            return msg;
        }

        /// <summary>
        /// The seconds value is written as a double in a Fixed64 field.
        /// </summary>
        internal static StandardMessage Add_TSPDate_Msg(double creation_date_seconds, int fieldIdx)
        {//TSP.Date
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.Date"]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Fixed64) , (creation_date_seconds));
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = fieldIdx;

            msg.size = msg.GetSize();

            return msg;
        }


        /// <summary>
        /// Both coordinates are 32-bit floats, hence Fixed32 tags.
        /// </summary>
        internal static StandardMessage Add_TSPPoint_Msg(float x, float y, int fieldIdx)
        {//TSP.Point
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.Point"]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Fixed32) ,x );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Fixed32) ,y) ;
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = fieldIdx;

            msg.size = msg.GetSize();

            return msg;
        }
        /// <summary>
        /// Width and height are 32-bit floats, hence Fixed32 tags.
        /// </summary>
        internal static StandardMessage Add_TSPSize_Msg(float width, float height, int fieldIdx)
        {//TSP.Size
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.Size"]);
            StandardFieldInfo info = null;
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[1], new ProtobufTag(1, WireType.Fixed32), width );
            msg.fields.Add(info);
            info = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Fixed32), height);
            msg.fields.Add(info);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = fieldIdx;

            msg.size = msg.GetSize();

            return msg;
        }

        /// <summary>
        /// Creates a random UUID, formats it with TSPUUID.ConvertTSPUUID2string, and parses that
        /// string back into four 32-bit words. Those words go to the word-based overload, so both
        /// string-based paths share one encoding.
        /// </summary>
        internal static StandardMessage Add_TSP_CFUUIDArchive(int fieldIdx)
        {
            uint uuid_w0, uuid_w2, uuid_w3, uuid_w4;

            TSPUUID uuid = CreateNewUUID();
            string tsp_uuid = TSPUUID.ConvertTSPUUID2string(uuid);

            TSPUUID.ConvertUuidString(tsp_uuid, out uuid_w0, out uuid_w2, out uuid_w3, out uuid_w4);

            StandardMessage msg = Add_TSP_CFUUIDArchive(uuid_w0, uuid_w2, uuid_w3, uuid_w4, fieldIdx);

            return msg;
        }

        /// <summary>
        /// Same as the random variant, but parses an existing UUID string supplied by the caller.
        /// </summary>
        internal static StandardMessage Add_TSP_CFUUIDArchive(string ID, int fieldIdx)
        {
            uint uuid_w0, uuid_w2, uuid_w3, uuid_w4;

            TSPUUID.ConvertUuidString(ID, out uuid_w0, out uuid_w2, out uuid_w3, out uuid_w4);

            StandardMessage msg = Add_TSP_CFUUIDArchive(uuid_w0, uuid_w2, uuid_w3, uuid_w4, fieldIdx);

            return msg;
        }

        /// <summary>
        /// The four words are written to fields 2–5 in the order given; field 1 of the definition
        /// is not written.
        /// </summary>
        internal static StandardMessage Add_TSP_CFUUIDArchive(uint uuid_w0, uint uuid_w2, uint uuid_w3, uint uuid_w4, int fieldIdx)
        {
            StandardMessage msg = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + "TSP.CFUUIDArchive"]);
            StandardFieldInfo info2 = null;
            StandardFieldInfo info3 = null;
            StandardFieldInfo info4 = null;
            StandardFieldInfo info5 = null;
            info2 = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)uuid_w0);
            msg.fields.Add(info2);
            info3 = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[3], new ProtobufTag(3, WireType.Varint), (uint)uuid_w2);
            msg.fields.Add(info3);
            info4 = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), (uint)uuid_w3);
            msg.fields.Add(info4);
            info5 = ImpProtos.CreateField((DefMessageField)msg.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), (uint)uuid_w4);
            msg.fields.Add(info5);

            msg.tag.WireType = WireType.LengthDelimited;
            msg.tag.FieldIndex = fieldIdx;

            msg.size = msg.GetSize();

            return msg;
        }




        /// <summary>
        /// Translates the six comparison operators to their AST comparison node types. Any other
        /// operator throws CellsException with ExceptionType.DataType, so callers must check for
        /// supported operators first.
        /// </summary>
        internal static ASTNodeType GetASTNodeType(OperatorType op)
        {
            ASTNodeType result;

            switch (op)
            {
                case OperatorType.Equal:                    
                    result = ASTNodeType.EQUAL_TO_NODE;
                    break;
                case OperatorType.NotEqual:             
                    result = ASTNodeType.NOT_EQUAL_TO_NODE;
                    break;
                case OperatorType.GreaterThan:          
                    result = ASTNodeType.GREATER_THAN_NODE;
                    break;
                case OperatorType.GreaterOrEqual:       
                    result = ASTNodeType.GREATER_THAN_OR_EQUAL_TO_NODE;
                    break;
                case OperatorType.LessThan:             
                    result = ASTNodeType.LESS_THAN_NODE;
                    break;
                case OperatorType.LessOrEqual:          
                    result = ASTNodeType.LESS_THAN_OR_EQUAL_TO_NODE;
                    break;
                default: 
                    throw (new CellsException(ExceptionType.DataType, "UnSupported Conditional formatting OperatorType."));
                  
            }

            return result;
        }
    }

}
