/*
 * Plain value type carrying two single bytes and a byte array behind getter and setter methods,
 * with all three fields hidden from the debugger view. Because it is a struct, copying it copies
 * only the array reference, so every copy shares the same array and sees changes to its contents.
 */
namespace Aspose.Diagram
{
    using System.Diagnostics;

    internal struct PairedBytes
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte first;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] data;

        internal byte First()
        {
            return this.first;
        }

        internal void SetFirst(byte value)
        {
            this.first = value;
        }

        internal byte Second()
        {
            return this.second;
        }

        internal void SetSecond(byte value)
        {
            this.second = value;
        }

        internal byte[] Data()
        {
            return this.data;
        }

        internal void SetData(byte[] value)
        {
            this.data = value;
        }
    }
}
