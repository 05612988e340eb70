/*
 * Wraps a byte array as a forward-only read cursor and remembers its absolute position in an outer
 * stream, so Tell reports that position as bytes are read.
 */
using System;

namespace Aspose.Cells.Encryption
{
    internal class SvStream
    {
        private UInt32 _startAbsPosition;
        private UInt32 _offset;
        private byte[] _pData;

        public SvStream()
        {
            _offset = 0;
            _pData = null;
        }

        /// <summary>
        /// The base is set to absPosition minus offset so that Tell returns absPosition right away:
        /// absPosition 1000 with offset 10 gives a base of 990 and Tell 1000, and after reading 6
        /// bytes Tell returns 1006.
        /// </summary>
        public void setDataSource(byte[] source, ushort offset, UInt32 absPosition)
        {
            _pData = source;
            _offset = offset;
            _startAbsPosition = absPosition - offset;
        }

        public UInt32 Tell()
        {
            return _startAbsPosition + _offset;
        }

        /// <summary>
        /// Copies exactly nSize bytes and advances by that amount; Array.Copy throws if fewer than
        /// nSize bytes remain.
        /// </summary>
        public UInt32 Read(byte[] pData, int offset, UInt32 nSize)
        {
            Array.Copy(_pData, _offset, pData, offset, nSize);
            _offset += nSize;
            return nSize;
        }

        public UInt32 Write(byte[] pData, UInt16 offset, UInt16 nBytes)
        {
            return 0;
        }
    }
}
