/*
 * Represents a 128-bit identifier as two 64-bit halves and converts it between three forms:
 * protobuf, a four-word archive and hyphenated text. Read builds an instance from fields 1 and 2.
 * ConvertStr2TSPUUID parses text through ParseUuidToBytes and ConvertUuidString into four
 * little-endian words, then ConvertTSPCFUUID2TSPUUID packs those words into the halves.
 * ConvertTSPUUID2string goes the other way: it lays the halves out as bytes and formats them as an
 * upper-case Guid string.
 */
using Aspose.Cells.Tsp;
using System;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /**
	Protobuf message: TSP.UUID
	*/
    internal class TSPUUID
    {
        internal long lower;
        internal long upper;

        internal TSPUUID(long lower, long upper)
        {
            this.lower = lower;
            this.upper = upper;
        }

        /// <summary>
        /// Two instances are equal only when both halves match. A null argument or an object of
        /// another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            TSPUUID uuid = obj as TSPUUID;
            if (uuid == null)
            {
                return false;
            }
            else
                return (this.lower == uuid.lower) && (this.upper == uuid.upper);
        }
        /**
		Protobuf message: TSP.UUID
		*/
        internal static TSPUUID Read(ImpProtobuf impProtobuf)
        {
            //uint64 lower = 1[default = 0];
            long lower = 0;
            //uint64 upper = 2[default = 0];
            long upper = 0;

            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: {
                        // Field index 0 ends the message. A half that never appeared stays 0.
                        return new TSPUUID(lower, upper);
                    }
                    //uint64 lower = 1[default = 0];
                    case 1: lower = impProtobuf.ReadUInt64(); break;
                    //uint64 upper = 2[default = 0];
                    case 2: upper = impProtobuf.ReadUInt64(); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
        internal static string ConvertTSPUUID2string(TSPUUID uuid)
        {
            byte[] b = new byte[16];
            // BitConverter uses the platform's byte order. Lower fills bytes 0 to 7 and upper
            // fills bytes 8 to 15.
            BitConverter.GetBytes(uuid.lower).CopyTo(b, 0);
            BitConverter.GetBytes(uuid.upper).CopyTo(b, 8);
            // 转换为 .NET 的 Guid 格式
            Array.Reverse(b, 0, 4);
            Array.Reverse(b, 4, 2);
            Array.Reverse(b, 6, 2);
            // Guid(byte[]) reads its first 4, next 2 and next 2 bytes as little-endian numbers.
            // The three reversals above therefore make the printed text show the bytes in array
            // order. For example, bytes 01 02 03 04 print as 01020304, not 04030201.
            Guid guid = new Guid(b);
            string res = guid.ToString("D").ToUpper();
            return res;

        }
        internal static TSPUUID ConvertTSPCFUUID2TSPUUID(TSPCFUUIDArchive uuidArchive)
        {
            // w3 becomes the high 32 bits of upper and w2 its low 32 bits. w1 and w0 fill lower in
            // the same way.
            long upper =(long) uuidArchive.uuid_w3 << 32 |   uuidArchive.uuid_w2;
            long lower =(long)uuidArchive.uuid_w1 << 32 | uuidArchive.uuid_w0;
            return new TSPUUID(lower, upper);

        }
        /// <summary>
        /// 将表的ID转换为tsp中的uuid
        /// </summary>
        internal static void ConvertUuidString(string tableId, out uint uuidW0, out uint uuidW1, out uint uuidW2, out uint uuidW3)
        {
            // Null or empty ids are rejected here, before ParseUuidToBytes would index into them.
            if (string.IsNullOrEmpty(tableId))
                throw new CellsException(ExceptionType.IO,"Table ID cannot be null or empty");

            // 解析UUID字符串为字节数组
            byte[] bytes = ParseUuidToBytes(tableId);

            // 按小端序转换为4个uint32
            uuidW0 = (uint)(bytes[3] << 24 | bytes[2] << 16 | bytes[1] << 8 | bytes[0]);
            // Each group of four bytes is read little-endian. For text starting 00112233, bytes 0
            // to 3 are 00 11 22 33, so uuidW0 is 0x33221100.
            uuidW1 = (uint)(bytes[7] << 24 | bytes[6] << 16 | bytes[5] << 8 | bytes[4]);
            uuidW2 = (uint)(bytes[11] << 24 | bytes[10] << 16 | bytes[9] << 8 | bytes[8]);
            uuidW3 = (uint)(bytes[15] << 24 | bytes[14] << 16 | bytes[13] << 8 | bytes[12]);
        }
        internal static TSPUUID ConvertStr2TSPUUID(string ID)
        {
            uint uuid1 = 0, uuid2 = 0, uuid3 = 0, uuid4 = 0;
            ConvertUuidString(ID, out uuid1, out uuid2, out uuid3, out uuid4);
            TSPCFUUIDArchive cFUUIDArchive = new TSPCFUUIDArchive(uuid1, uuid2, uuid3, uuid4);
            TSPUUID tSPUUID = TSPUUID.ConvertTSPCFUUID2TSPUUID(cFUUIDArchive);
            return tSPUUID;
        }
        internal static byte[] ParseUuidToBytes(string uuid)
        {
            // 移除连字符并验证格式
            if (uuid.Length != 36 || uuid[8] != '-' || uuid[13] != '-' || uuid[18] != '-' || uuid[23] != '-')
                throw new CellsException(ExceptionType.IO,"Invalid UUID format.");

            // Only the length and the four hyphen positions are checked. A non-hex character makes
            // Convert.ToInt32 throw a FormatException, and hex digits of either case are accepted.
            string hex = uuid.Replace("-", string.Empty);
            byte[] bytes = new byte[16];

            // 按每两个字符解析为字节
            for (int i = 0; i < 16; i++)
            {
                int b = Convert.ToInt32(hex.Substring(i * 2, 2), 16);
                bytes[i] = (byte)b;
            }

            return bytes;
        }
    }
}
