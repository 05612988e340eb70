/*
 * Plain holder for one stored message: its type number, version list, length and raw bytes.
 */
using System.Collections;

namespace Aspose.Cells.Numbers13
{
    internal class TspMessageInfo
    {
        internal int Type;
        internal ArrayList version;
        internal int Length;
        internal byte[] Data;
        internal int memoizedSerializedSize = -1;
        internal int versionMemoizedSerializedSize;
    }
}
