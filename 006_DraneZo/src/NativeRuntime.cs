/*
 * Declares native-layout value types for pointer-based code: fixed-size inline buffers, records
 * that hold raw pointers, and two delegate types that take raw pointers. CallbackDescriptor groups
 * a selector delegate, a callback delegate and an untyped context pointer, and ContextRecord holds
 * other records by value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class NativeRuntime
{
    internal partial struct FixedBuffers
    {
        /// <summary>
        /// Size makes the struct 64 bytes, but only the first int is declared. Later elements are
        /// reached through that field's address, so 64 / 4 gives 16 ints. UnsafeValueType marks the
        /// type as holding an unsafe buffer, so the runtime may add overrun checks.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        [UnsafeValueType]
        internal struct IntBlock64
        {
            public int FixedElementField;
        }

        /// <summary>
        /// The same pattern with ushort elements gives 256 / 2 = 128 slots.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        [UnsafeValueType]
        internal struct UShortBlock256
        {
            public ushort FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        internal struct IntBlock16
        {
            public int FixedElementField;
        }

        /// <summary>
        /// With byte elements, the slot count equals Size: 16 here, then 512 and 128 below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [UnsafeValueType]
        internal struct ByteBlock16
        {
            public byte FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 512)]
        [UnsafeValueType]
        internal struct ByteBlock512
        {
            public byte FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 128)]
        [UnsafeValueType]
        internal struct ByteBlock128
        {
            public byte FixedElementField;
        }
    }

    internal struct CallbackDescriptor
    {
        public PointerSelector Selector;
        public PointerAction Callback;
        public unsafe void* Context;
    }

    internal struct StateHeader
    {
        public uint Slot1;
        public uint Slot2;
        public uint Slot3;
        public uint Slot4;
        public uint Slot5;

        public uint Slot6;

        public unsafe byte* StartPointer;

        public unsafe byte* EndPointer;
    }

    internal struct ChainEntry
    {
        public unsafe ChainNode** Entries;

        public unsafe ChainNode* Head;

        /// <summary>
        /// Count and Capacity are ushort, which caps both at 65535.
        /// </summary>
        public ushort Count;

        public ushort Capacity;
    }

    internal struct ContextRecord
    {
        public RecordHeader Header;

        public int FirstValue;

        public int SecondValue;

        public int ThirdValue;

        public NativePointer Mode;

        public bool IsEnabled;

        public CallbackHandler Handler;
    }

    internal struct OpaqueHandle
    {
        public ulong Value;
    }

    /// <summary>
    /// Both delegate types take raw pointers, so they can only be declared and called in an unsafe
    /// context.
    /// </summary>
    internal unsafe delegate void* PointerSelector(void* p0, NativePointer p1);

    internal unsafe delegate void PointerAction(void* p0, void* p1);
}
