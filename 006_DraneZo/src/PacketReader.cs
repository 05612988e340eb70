internal sealed partial class PacketReader : PacketBase {
    /// <summary>
    /// Factory whose CreateReader returns a new PacketReader for GetOwner() and the given context.
    /// Its ApplyFieldAt methods store values into the buffer returned by GetBuffer.
    /// </summary>
    internal sealed class PacketReaderFactory : PacketFactoryBase {
        protected override Packet CreateReader(PacketContext context) {
            return new PacketReader(GetOwner(), context);
        }
        /// <summary>
        /// Offset 0 holds a 32-bit field covering bytes 0–3, which is why the next field starts at
        /// 4.
        /// </summary>
        public void ApplyFieldAt0(int value)  {
            GetBuffer().WriteInt32(0, value);
        }
        public void ApplyFieldAt4(int value)  {
            // Offsets 4 through 16 are unsigned 16-bit fields, except offset 10, which is signed.
            GetBuffer().WriteUInt16(4, value);
        }
        public void ApplyFieldAt6(int value)  {
            GetBuffer().WriteUInt16(6, value);
        }
        public void ApplyFieldAt8(int value)  {
            GetBuffer().WriteUInt16(8, value);
        }
        public void ApplyFieldAt10(int value)  {
            GetBuffer().WriteInt16(10, value);
        }
        public void ApplyFieldAt12(int value)  {
            GetBuffer().WriteUInt16(12, value);
        }
        public void ApplyFieldAt14(int value)  {
            GetBuffer().WriteUInt16(14, value);
        }
        public void ApplyFieldAt16(int value)  {
            GetBuffer().WriteUInt16(16, value);
        }
        /// <summary>
        /// Signed 16-bit fields sit at 18, 20 and 22. Bytes 24 through 31 have no setter, and the
        /// last two fields are at 32 and 34.
        /// </summary>
        public void ApplyFieldAt18(int value)  {
            GetBuffer().WriteInt16(18, value);
        }
        public void ApplyFieldAt20(int value)  {
            GetBuffer().WriteInt16(20, value);
        }
        public void ApplyFieldAt22(int value)  {
            GetBuffer().WriteInt16(22, value);
        }
        public void ApplyFieldAt32(int value)  {
            GetBuffer().WriteInt16(32, value);
        }
        public void ApplyFieldAt34(int value)  {
            GetBuffer().WriteInt16(34, value);
        }
    }
}
