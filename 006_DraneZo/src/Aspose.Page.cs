internal sealed partial class PacketWriter : PacketBase {
    /// <summary>
    /// Factory whose CreateWriter returns a new PacketWriter built from GetOwner() and the given
    /// context. Its StoreFieldAt methods put values into a fixed layout in the buffer returned by
    /// GetBuffer.
    /// </summary>
    internal sealed class PacketWriterFactory : PacketFactoryBase {
        protected override Packet CreateWriter(PacketContext context) {
            return new PacketWriter(GetOwner(), context);
        }
        /// <summary>
        /// Each StoreFieldAtN writes value as a signed 16-bit field at byte offset N. The offsets
        /// run from 0 to 30 in steps of two but skip 2 and 22, so these setters never touch bytes
        /// 2–3 or 22–23.
        /// </summary>
        public void StoreFieldAt0(int value)  {
            GetBuffer().WriteInt16(0, value);
        }
        public void StoreFieldAt4(int value)  {
            GetBuffer().WriteInt16(4, value);
        }
        public void StoreFieldAt6(int value)  {
            GetBuffer().WriteInt16(6, value);
        }
        public void StoreFieldAt8(int value)  {
            GetBuffer().WriteInt16(8, value);
        }
        public void StoreFieldAt10(int value)  {
            GetBuffer().WriteInt16(10, value);
        }
        public void StoreFieldAt12(int value)  {
            GetBuffer().WriteInt16(12, value);
        }
        public void StoreFieldAt14(int value)  {
            GetBuffer().WriteInt16(14, value);
        }
        public void StoreFieldAt16(int value)  {
            GetBuffer().WriteInt16(16, value);
        }
        public void StoreFieldAt18(int value)  {
            GetBuffer().WriteInt16(18, value);
        }
        public void StoreFieldAt20(int value)  {
            GetBuffer().WriteInt16(20, value);
        }
        /// <summary>
        /// Offset 24 follows 20 directly, which leaves the two-byte slot at 22 without a setter.
        /// </summary>
        public void StoreFieldAt24(int value)  {
            GetBuffer().WriteInt16(24, value);
        }
        public void StoreFieldAt26(int value)  {
            GetBuffer().WriteInt16(26, value);
        }
        public void StoreFieldAt28(int value)  {
            GetBuffer().WriteInt16(28, value);
        }
        public void StoreFieldAt30(int value)  {
            GetBuffer().WriteInt16(30, value);
        }
    }
}
