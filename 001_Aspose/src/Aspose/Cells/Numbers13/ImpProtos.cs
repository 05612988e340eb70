/*
 * Parses an IWA byte stream into a tree of generic protobuf messages, using a schema of message
 * definitions loaded once from an embedded proto zip. ReadIwa walks the stream archive by archive.
 * For each archive it builds a synthetic .TSP.ArchiveInfo message holding the identifier and the
 * type, version and length of each contained message. It then decodes each payload with
 * ReadMessage, or keeps it as raw bytes when its type is not in the schema. ReadMessage reads tags
 * until a zero field index and hands each field to ReadField, which picks a reader by wire type
 * and calls ReadMessage again for nested messages. All readers share the static impProtobuf
 * cursor, which ReadIwa replaces on each call, so calls must not overlap.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Zip;

using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells.Numbers13
{
    class ImpProtos
    {
        /// <summary>
        /// Reader for the stream being parsed; every Read method below advances this one shared
        /// position.
        /// </summary>
        internal static ImpProtobuf impProtobuf;
        /// <summary>
        /// Schema with the message, enum and type-number maps; it is built on the first ReadIwa
        /// call and kept for later calls.
        /// </summary>
        internal static MessageArchive messageArchive;

        internal static DefMessageField CreateField(int fieldIndex, string name, string type)
        {
            DefMessageField defMessage = new DefMessageField();
            defMessage.FieldIndex = fieldIndex;
            defMessage.Name = name;
            defMessage.Type = type;
            return defMessage;
        }
        internal static StandardFieldInfo CreateField(DefMessageField field, ProtobufTag tag, Object value)
        {
            StandardFieldInfo fieldInfo = new StandardFieldInfo(field, tag, value);
            fieldInfo.tag = tag;
            fieldInfo.value = value;
            return fieldInfo;
        }
        /// <summary>
        /// Gives the synthetic ArchiveInfo its field 1, the archive identifier, as a varint; the
        /// value is stored as Int64 although the field is declared uint64.
        /// </summary>
        private static void AddFields(StandardMessage ArchiveInfo, int identifier)
        {
            DefMessageField field = CreateField(1, "identifier", "uint64");
            StandardFieldInfo fieldInfo = new StandardFieldInfo(field);
            fieldInfo.tag.WireType = WireType.Varint;
            fieldInfo.tag.FieldIndex = field.FieldIndex;
            fieldInfo.value = (Int64)identifier;
            ArchiveInfo.fields.Add(fieldInfo);
        }
        /// <summary>
        /// Appends one .TSP.MessageInfo as field 2 of the ArchiveInfo, holding type (field 1),
        /// version as a packed list (field 2) and payload length (field 3). Its size is computed
        /// here so that the ArchiveInfo size can include it later.
        /// </summary>
        private static void AddMsgs(StandardMessage ArchiveInfo, int type, ArrayList version, int length)
        {
            StandardMessage msgInfo = new StandardMessage((DefMessage)messageArchive.messageMaps[".TSP.MessageInfo"]);
            DefMessageField field = CreateField(1, "type", "uint32");
            StandardFieldInfo fieldInfo = new StandardFieldInfo(field);
            fieldInfo.tag.WireType = WireType.Varint;
            fieldInfo.tag.FieldIndex = field.FieldIndex;
            fieldInfo.value = (UInt32)type;
            msgInfo.fields.Add(fieldInfo);
            field = CreateField(2, "version", "uint32");
            field.isPacked = true;
            fieldInfo = new StandardFieldInfo(field);
            fieldInfo.tag.WireType = WireType.LengthDelimited;
            fieldInfo.tag.FieldIndex = field.FieldIndex;
            fieldInfo.value = version;
            msgInfo.fields.Add(fieldInfo);
            field = CreateField(3, "length", "uint32");
            fieldInfo = new StandardFieldInfo(field);
            fieldInfo.tag.WireType = WireType.Varint;
            fieldInfo.tag.FieldIndex = field.FieldIndex;
            fieldInfo.value = (UInt32)length;
            msgInfo.fields.Add(fieldInfo);
            msgInfo.tag.WireType = WireType.LengthDelimited;
            msgInfo.tag.FieldIndex = 2;
            msgInfo.size = msgInfo.GetSize();
            ArchiveInfo.mesgs.Add(msgInfo);
        }

        /// <summary>
        /// Wraps a message in a tree node and attaches it to parent when one is given; a null
        /// parent yields a detached node.
        /// </summary>
        private static MessageTreeNode AddToMessageTree(MessageTreeNode parent, AbstractMessage message)
        {
            MessageTreeNode msgNode = new MessageTreeNode(message);
            if (parent != null)
            {
                parent.AddChild(msgNode);
            }
            return msgNode;
        }

        internal static void ReadIwa(byte[] data, MessageTreeNode root)
        {
            impProtobuf = new ImpProtobuf(data, null);
            IwaParser iwaParser = new IwaParser(impProtobuf);
            if (messageArchive == null)
            {
                // The schema is loaded only while messageArchive is still null.
                Stream protoStream = Internal.Porting.PalSystem.FetchResourceStream("Aspose.Cells.Converter.Numbers13.proto.zip");
                ZipFile protoZip = ZipFile.Read(protoStream);
                messageArchive = MessageArchive.CreateMessageArchive(protoZip);
            }
            while (!impProtobuf.IsEnd)
            {
                TspArchiveInfo tspArchiveInfo = iwaParser.ReadArchiveInfo();
                StandardMessage archiveInfo = new StandardMessage((DefMessage)messageArchive.messageMaps[".TSP.ArchiveInfo"]);
                AddFields(archiveInfo, tspArchiveInfo.Id);
                // An archive info with no message infos adds no node to the tree.
                if (tspArchiveInfo.tspMessageInfos.Count == 0)
                {
                    continue;
                }
                int num = 0;
                MessageTreeNode msgTree = new MessageTreeNode(archiveInfo);
                foreach (TspMessageInfo messageInfo in tspArchiveInfo.tspMessageInfos)
                {
                    num++;
                    int len = messageInfo.Length;
                    int msgType = messageInfo.Type;
                    AddMsgs(archiveInfo, messageInfo.Type, messageInfo.version, messageInfo.Length);
                    // The ArchiveInfo size is computed once, after its last MessageInfo has been
                    // added, so that it covers all of them.
                    if (tspArchiveInfo.tspMessageInfos.Count == num)
                    {
                        archiveInfo.size = archiveInfo.GetSize();
                    }
                    msgTree.AddChild(new MessageTreeNode((StandardMessage)archiveInfo.mesgs[num - 1]));
                    // The ArchiveInfo node joins root on the first message, before that message's
                    // payload node. Root's children therefore run: an ArchiveInfo node, its
                    // payload messages in order, then the next ArchiveInfo node.
                    if (num == 1)
                    {
                        root.AddChild(msgTree);
                    }
                    string type = null;
                    if (messageArchive.messageTypeMaps.ContainsKey(msgType))
                    {
                        type = (string)messageArchive.messageTypeMaps[msgType];
                    }
                    // A message type missing from the schema keeps its exact len bytes, so the
                    // stream stays aligned and the data is kept.
                    if (type == null)
                    {
                        UnknownMessage message = new UnknownMessage();
                        message.unknowndata = impProtobuf.ReadBytes(len);
                        AddToMessageTree(root, message);
                    }
                    else
                    {
                        // Known types are parsed with the length from their MessageInfo and marked
                        // as top-level messages.
                        StandardMessage message = ReadMessage(type, null, null, len, true);
                        AddToMessageTree(root, message);
                    }
                }
            }
        }

        private static StandardFieldInfo ReadVarintField(ProtobufTag tag, DefMessageField defField)
        {
            StandardFieldInfo varintFieldInfo = new StandardFieldInfo(defField);
            varintFieldInfo.tag.WireType = WireType.Varint;
            varintFieldInfo.tag.FieldIndex = defField.FieldIndex;
            // Enum or message fields read as varints keep the raw number whether or not the
            // schema's enum lists it, so unlisted values are not dropped.
            if (defField.IsMessageOrEnum)
            {
                int value = impProtobuf.ReadEnum();
                if (messageArchive.enumMaps.ContainsKey(defField.Type))
                {
                    DefMessageEnum defEnum = (DefMessageEnum)messageArchive.enumMaps[defField.Type];
                    if (defEnum.maps.ContainsKey(value))
                    {
                        varintFieldInfo.value = value;
                    }
                }
                if (varintFieldInfo.value == null)
                {
                    varintFieldInfo.value = value;
                }
                return varintFieldInfo;
            }
            switch (defField.Type)
            {
                case "int32":
                    varintFieldInfo.value = impProtobuf.ReadInt32();
                    break;
                case "uint32":
                    varintFieldInfo.value = impProtobuf.ReadUInt32();
                    break;
                case "int64":
                    varintFieldInfo.value = impProtobuf.ReadInt64();
                    break;
                case "uint64":
                    varintFieldInfo.value = impProtobuf.ReadUInt64();
                    break;
                case "sint32":
                    varintFieldInfo.value = impProtobuf.ReadSInt32();
                    break;
                case "sint64":
                    varintFieldInfo.value = impProtobuf.ReadSInt64();
                    break;
                // Any nonzero varint gives true.
                case "bool":
                    varintFieldInfo.value = impProtobuf.ReadInt32() == 0 ? false : true;
                    break;
                // A varint field whose declared type is not one of these throws; for example, a
                // field declared string that arrives with wire type Varint.
                default:
                    throw new CellsException(ExceptionType.DataType, "Invalid field type!");
            }
            return varintFieldInfo;
        }

        /// <summary>
        /// Reads a length prefix, then values of the declared type back to back until that many
        /// bytes are consumed. Example: a uint32 field with length 3 and bytes 01 AC 02 gives the
        /// values 1 and 300, the second taking two bytes. A zero length gives an empty list.
        /// </summary>
        private static ArrayList ReadPackedField(DefMessageField defField)
        {
            ArrayList values = new ArrayList();
            int len = impProtobuf.ReadInt32();
            int endPos = impProtobuf.pos + len;
            while (impProtobuf.pos < endPos)
            {
                switch (defField.Type)
                {
                    case "int32":
                        values.Add(impProtobuf.ReadInt32());
                        break;
                    case "uint32":
                        values.Add(impProtobuf.ReadUInt32());
                        break;
                    case "int64":
                        values.Add(impProtobuf.ReadInt64());
                        break;
                    case "uint64":
                        values.Add(impProtobuf.ReadUInt64());
                        break;
                    case "sint32":
                        values.Add(impProtobuf.ReadSInt32());
                        break;
                    case "sint64":
                        values.Add(impProtobuf.ReadSInt64());
                        break;
                    case "bool":
                        values.Add(impProtobuf.ReadInt32() == 0 ? false : true);
                        break;
                    case "fixed64":
                        values.Add(impProtobuf.ReadFixed64());
                        break;
                    case "sfixed64":
                        values.Add(impProtobuf.ReadSFixed64());
                        break;
                    case "double":
                        values.Add(impProtobuf.ReadDouble());
                        break;
                    case "fixed32":
                        values.Add(impProtobuf.ReadFixed32());
                        break;
                    case "sfixed32":
                        values.Add(impProtobuf.ReadSFixed32());
                        break;
                    case "float":
                        values.Add(impProtobuf.ReadFloat());
                        break;
                    default:
                        throw new CellsException(ExceptionType.DataType, "Invalid field type!");
                }
            }
            return values;

        }

        private static StandardFieldInfo ReadLengthDelimited(ProtobufTag tag, DefMessageField defField)
        {
            StandardFieldInfo lengthDelimitedInfo = new StandardFieldInfo(defField);
            lengthDelimitedInfo.tag.WireType = WireType.LengthDelimited;
            lengthDelimitedInfo.tag.FieldIndex = defField.FieldIndex;
            // Packed fields are checked first, so a field marked packed is never read as a nested
            // message.
            if (defField.isPacked)
            {
                lengthDelimitedInfo.value = ReadPackedField(defField);
                return lengthDelimitedInfo;
            }
            if (defField.IsMessageOrEnum)
            {
                // Length -1 tells ReadMessage to read the nested message's own length prefix; the
                // field name becomes the nested message's name.
                StandardMessage message = ReadMessage(defField.Type, defField.Name, tag, -1, false);
                lengthDelimitedInfo.value = message;
                return lengthDelimitedInfo;
            }
            switch (defField.Type)
            {
                case "string":
                    lengthDelimitedInfo.value = impProtobuf.ReadString();
                    break;
                case "bytes":
                    lengthDelimitedInfo.value = impProtobuf.ReadBytes();
                    break;
                default:
                    throw new CellsException(ExceptionType.DataType, "Invalid field type!");

            }
            return lengthDelimitedInfo;
        }

        private static StandardFieldInfo ReadFixed64Field(ProtobufTag tag, DefMessageField defField)
        {
            StandardFieldInfo fixed64FieldInfo = new StandardFieldInfo(defField);
            fixed64FieldInfo.tag.WireType = WireType.Fixed64;
            fixed64FieldInfo.tag.FieldIndex = defField.FieldIndex;
            switch (defField.Type)
            {
                case "fixed64":
                    fixed64FieldInfo.value = impProtobuf.ReadFixed64();
                    break;
                case "sfixed64":
                    fixed64FieldInfo.value = impProtobuf.ReadSFixed64();
                    break;
                case "double":
                    fixed64FieldInfo.value = impProtobuf.ReadDouble();
                    break;
                default:
                    throw new CellsException(ExceptionType.DataType, "Invalid field type!");
            }
            return fixed64FieldInfo;
        }
        private static StandardFieldInfo ReadFixed32Field(ProtobufTag tag, DefMessageField defField)
        {
            StandardFieldInfo fixed32FieldInfo = new StandardFieldInfo(defField);
            fixed32FieldInfo.tag.WireType = WireType.Fixed32;
            fixed32FieldInfo.tag.FieldIndex = defField.FieldIndex;
            switch (defField.Type)
            {
                case "fixed32":
                    fixed32FieldInfo.value = impProtobuf.ReadFixed32();
                    break;
                case "sfixed32":
                    fixed32FieldInfo.value = impProtobuf.ReadSFixed32();
                    break;
                case "float":
                    fixed32FieldInfo.value = impProtobuf.ReadFloat();
                    break;
                default:
                    throw new CellsException(ExceptionType.DataType, "Invalid value type!");
            }
            return fixed32FieldInfo;
        }
        private static void ReadField(StandardMessage message, ProtobufTag tag, DefMessageField defField)
        {
            StandardFieldInfo fieldInfo = null;
            // The reader is chosen by the wire type found in the stream, not by the declared type,
            // so a mismatch between the two ends in the typed reader's exception.
            switch (tag.WireType)
            {
                case WireType.Varint:
                    fieldInfo = ReadVarintField(tag, defField);
                    break;
                case WireType.Fixed64:
                    fieldInfo = ReadFixed64Field(tag, defField);
                    break;
                case WireType.LengthDelimited:
                    fieldInfo = ReadLengthDelimited(tag, defField);
                    break;
                case WireType.Fixed32:
                    fieldInfo = ReadFixed32Field(tag, defField);
                    break;
                default:
                    throw new CellsException(ExceptionType.DataType, "Invalid filed WireType!");
            }
            fieldInfo.tag.FieldIndex = defField.FieldIndex;
            if (fieldInfo != null)
            {
                // Nested messages go into mesgs, while enum values and scalars go into fields.
                if (fieldInfo.defField.IsMessageOrEnum)
                {
                    if (fieldInfo.value is AbstractMessage)
                    {
                        message.mesgs.Add((AbstractMessage)fieldInfo.value);
                    }
                    else
                    {
                        message.fields.Add(fieldInfo);
                    }
                }
                else
                {
                    message.fields.Add(fieldInfo);
                }

            }
        }

        /// <summary>
        /// Fields missing from the schema are kept with their tag: length-delimited as raw bytes,
        /// varints as raw 64-bit values, fixed32 as float and fixed64 as double. Other wire types
        /// add an entry without reading a value.
        /// </summary>
        private static void ReadExtensionsField(StandardMessage message, ProtobufTag tag)
        {
            ExtensionsFieldInfo extensionsFieldInfo = new ExtensionsFieldInfo();
            switch (tag.WireType)
            {
                case WireType.LengthDelimited:
                    extensionsFieldInfo.value = impProtobuf.ReadBytes();
                    break;
                case WireType.Varint:
                    extensionsFieldInfo.value = impProtobuf.ReadRawVarint64();
                    break;
                case WireType.Fixed32:
                    extensionsFieldInfo.value = impProtobuf.ReadFloat();
                    break;
                case WireType.Fixed64:
                    extensionsFieldInfo.value = impProtobuf.ReadDouble();
                    break;
            }
            extensionsFieldInfo.tag.WireType = tag.WireType;
            extensionsFieldInfo.tag.FieldIndex = tag.FieldIndex;
            message.fields.Add(extensionsFieldInfo);
        }
        private static StandardMessage ReadMessage(string messageType, string fieldName, ProtobufTag _tag, int length, bool isTopMsg)
        {
            int oriSize = -1;
            DefMessage defMsgType = messageType == null ? null : (DefMessage)messageArchive.messageMaps[messageType];
            // A type missing from the schema, or a null type name, ends in an exception.
            if (defMsgType == null)
            {
                if (length == -1)
                {
                    impProtobuf.Skip(length);
                }
                else
                {
                    impProtobuf.Skip(impProtobuf.ReadInt32());
                }
                throw new CellsException(ExceptionType.DataType, "Invalid Message type!");
            }
            // Top-level messages from ReadIwa have a known length and are bounded with PushLimit;
            // nested ones (length -1) read their own length prefix, which is kept in oriSize.
            if (length != -1)
            {
                impProtobuf.PushLimit(length);
            }
            else
            {
                oriSize = impProtobuf.ReadLength();
            }
            // A new definition object is made so that setting Name to the field name below does
            // not rename the shared schema entry.
            DefMessage defMessage = new DefMessage(defMsgType.Type, defMsgType.Name, defMsgType.Fields);
            StandardMessage message = new StandardMessage(defMessage);
            message.oriSize = oriSize;
            message.isTopMsg = isTopMsg;
            message.defMsg.Name = fieldName;
            if (_tag != null)
            {
                message.tag = new ProtobufTag(_tag.FieldIndex, _tag.WireType);
            }
            // Tags are read until one has field index 0, which marks the end of the message; each
            // tag is looked up in the schema by its field index.
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                if (tag.FieldIndex == 0)
                {
                    break;
                }
                DefMessageField field = null;
                if (defMsgType.Fields.ContainsKey(tag.FieldIndex))
                {
                    field = (DefMessageField)defMsgType.Fields[tag.FieldIndex];
                }
                if (field == null)
                {
                    ReadExtensionsField(message, tag);
                }
                else
                {
                    ReadField(message, tag, field);
                }
            }
            message.GetSize();
            return message;
        }

    }
}
