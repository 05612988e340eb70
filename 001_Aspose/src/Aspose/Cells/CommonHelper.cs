/*
 * Static helpers for block-sized stream layout, stream copying, tick-offset date conversion and
 * string checks. CountBlocks feeds RoundUpToBlock, which AlignStream uses to pad and seek a stream
 * to the next block boundary, and RequireText builds on HasText.
 */
using System;
using System.IO;
using Aspose.Cells;

using System.Data;

namespace Aspose.Cells
{
    internal sealed class CommonHelper
    {
        private CommonHelper()
        {
        }

        /// <summary>
        /// Ceiling division: 10 bytes in blocks of 4 gives 2 full blocks plus 1 for the remainder,
        /// so 3. A blockSize of 0 throws DivideByZeroException.
        /// </summary>
        public static int CountBlocks(long length, int blockSize)
        {
            long num = length / blockSize;
            if (length % blockSize != 0)
            {
                num++;
            }
            return (int)num;
        }

        public static int RoundUpToBlock(long length, int blockSize)
        {
            return CountBlocks(length, blockSize) * blockSize;
        }

        /// <summary>
        /// Moves the position to the next multiple of blockSize and grows the stream when it is
        /// shorter. With position 10 and block size 4, the length becomes at least 12 and the
        /// position 12; an already aligned position stays put.
        /// </summary>
        public static void AlignStream(Stream stream, int blockSize)
        {
            int num = RoundUpToBlock(stream.Position, blockSize);
            if (stream.Length < num)
            {
                stream.SetLength(num);
            }
            stream.Position = num;
        }

        public static void CopyStream(Stream source, Stream destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.GetString(-301934542));
            }
            if (destination == null)
            {
                throw new ArgumentNullException(StringTable.GetString(-301934545));
            }
            // Copies from the source's current position in 4096-byte chunks until Read returns 0;
            // neither stream is rewound.
            byte[] buffer = new byte[4096];
            while (true)
            {
                int num = source.Read(buffer, 0, buffer.Length);
                if (num <= 0)
                {
                    break;
                }
                destination.Write(buffer, 0, num);
            }
        }

        /// <summary>
        /// Adds a fixed tick offset to fileTime and marks the result as UTC. ToFileTime subtracts
        /// the same offset, so the two methods round-trip, and a value below zero is rejected in
        /// either direction.
        /// </summary>
        public static DateTime ToDateTime(long fileTime, string paramName)
        {
            if (fileTime < 0)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
            return new DateTime(fileTime + 504911232000000000L, DateTimeKind.Utc);
        }

        public static long ToFileTime(DateTime dateTime, string paramName)
        {
            long num = dateTime.Ticks - 504911232000000000L;
            if (num < 0)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
            return num;
        }

        public static bool HasText(string text)
        {
            if (text != null)
            {
                return text.Length > 0;
            }
            return false;
        }

        public static void RequireText(string value, string name)
        {
            // A null or empty value throws ArgumentException, with name as the parameter name.
            if (!HasText(value))
            {
                throw new ArgumentException(StringTable.GetString(-301250472), name);
            }
        }
    }
}
