/*
 * Static helpers for the rendering code: byte-order swaps, little-endian writes into arrays and
 * streams, bit counting, rounding to multiples, stream and file copying and comparison, range
 * clamping, number formatting, hex-digit tests and paper-size comparison. The methods are
 * independent of each other except for a few chains: RoundUp relies on DivUp, SeekToNextPage
 * relies on RoundUp, the file helpers rely on the stream helpers, and the fixed-point conversion
 * relies on DoubleToInt.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>Contains static miscellaneous utility methods.</summary>
	internal class MiscUtil
	{
		private const Int64 Win32Epoch = 504911232000000000L;

		private MiscUtil()
		{
		}

		public static bool[] ByteToBool(byte input)
		{
			// Index i holds bit i, least significant first; e.g. 0x05 gives true, false, true and
			// then five false values.
			bool[] result = new bool[8];
			for (int i = 0; i < result.Length; i++)
				result [i] = (input & (1 << i)) != 0;

			return result;
		}

		#region Swap


		public static int SwapInt32(int value)
		{
			return (int)SwapUInt32((uint)value);
		}

		public static UInt32 SwapUInt32(UInt32 value)
		{
			// Reverses the four bytes: 0x12345678 becomes 0x78563412.
			return ((value & 0x000000FF) << 24) | ((value & 0x0000FF00) << 8) | ((value & 0x00FF0000) >> 8) | ((value & 0xFF000000) >> 24);
		}


		public static Int16 SwapInt16(Int16 value)
		{
			return (Int16)SwapUInt16((UInt16)value);
		}

		public static UInt16 SwapUInt16(UInt16 value)
		{
			return (UInt16)(((value & 0x00FF) << 8) | ((value & 0xFF00) >> 8));
		}


		#endregion

		#region Write values to arrays/streams

		public static void WriteUInt32ToByteArray(Int32 value, byte[] bytes, int offset)
		{
			// Writes low byte first into bytes[offset] through bytes[offset + 3]; e.g. 0x01020304
			// is stored as 04 03 02 01.
			for (int i = 0; i < 4; i++)
			{
				bytes[offset + i] = (byte)(value & 0xFF);
				value >>= 8;
			}
		}

		public static void WriteUInt32ToStream(UInt32 value, Stream stream)
		{
			for (int i = 0; i < 4; i++)
			{
				stream.WriteByte((byte)(value & 0xFF));
				value >>= 8;
			}
		}

		public static void WriteAnsiStringToByteArray(String value, byte[] bytes, int offset)
		{
			int index = 0;
			// Each char is truncated to its low byte, so a char above 0xFF loses its high byte;
			// the array needs room for value.Length bytes from offset.
			foreach (char ch in value)
			{
				bytes[offset + index] = (byte)ch;
				index++;
			}
		}

		public static void WriteAnsiStringToStream(String value, Stream stream)
		{
			foreach (char ch in value)
				stream.WriteByte((byte)ch);
		}

		#endregion

		public static int SetBit(int curValue, int bitMask, bool newValue)
		{
			if (newValue)
				return curValue | bitMask;
			else
				return curValue & (~bitMask);
		}


		public static int CountBits(uint i)
		{
			// Counts set bits in parallel: per pair, then per nibble, then per byte, and the
			// partial sums are then folded together; the final mask 0x3F keeps the total, which is
			// at most 32. E.g. 0xF0 gives 4.
			i = i - ((i >> 1) & 0x55555555);
			i = (i & 0x33333333) + ((i >> 2) & 0x33333333);
			i = (i + (i >> 4)) & 0x0F0F0F0F;
			i = i + (i >> 8);
			i = i + (i >> 16);
			return (int)(i & 0x3F);
		}


		public static bool IsOdd(long value)
		{
			return (value & 1) != 0;
		}

		public static int DivUp(long value, int divider)
		{
			// Rounds a positive quotient up when there is a remainder: 10 / 4 gives 2 with
			// remainder 2, so the result is 3.
			long result = value / divider;
			if ((value % divider) != 0)
				result++;

			return (int)result;
		}

		public static int RoundUp(long value, int divider)
		{
			// E.g. value 10 with divider 4 gives 3 × 4 = 12.
			return DivUp(value, divider)*divider;
		}

		public static void SeekToNextPage(Stream stream, int pageSize)
		{

			// E.g. position 5000 with page size 4096 gives 8192; the stream is lengthened first if
			// it is shorter than that.
			int nextPagePos = RoundUp(stream.Position, pageSize);

			if (stream.Length < nextPagePos)
				stream.SetLength(nextPagePos);

			stream.Position = nextPagePos;
		}


		public static bool CompareFiles(String filename1, String filename2)
		{
			// A missing first file throws, while a missing second file only returns false.
			if (! File.Exists(filename1))
			{
				throw PalInternal.BuildCellsException(ExceptionType.InvalidData, "File is not found: " + filename1);
			}

			if (! File.Exists(filename2))
				return false;

			using (FileStream stream1 = new FileStream(filename1, FileMode.Open, FileAccess.Read))
			{
				using (FileStream stream2 = new FileStream(filename2, FileMode.Open, FileAccess.Read))
					return CompareStreams(stream1, stream2);
			}
		}

		public static bool CompareStreams(Stream stream1, Stream stream2)
		{
			if (stream1.Length == stream2.Length)
			{
				// Bytes are compared from each stream's current position, so both streams should
				// be at their start for a full comparison.
				while (stream1.Position < stream1.Length)
				{
					if (stream1.ReadByte() != stream2.ReadByte())
						return false;
				}

				return true;
			}
			else
				return false;
		}

        public static void CopyStream(Stream srcStream, Stream dstStream)
        {
            if (srcStream == null) throw new ArgumentNullException("srcStream");
            if (dstStream == null) throw new ArgumentNullException("dstStream");

            byte[] buffer = new byte[4096];
            // Copies from the source's current position in 4096-byte chunks until Read returns 0.
            while (true)
            {
                int readNum = srcStream.Read(buffer, 0, buffer.Length);
                if (readNum == 0)
                    return;
                dstStream.Write(buffer, 0, readNum);
            }
        }

		public static void CopyFileToStream(String fileName, Stream dstStream)
		{
			using (Stream stream = File.OpenRead(fileName))
			{
				MiscUtil.CopyStream(stream, dstStream);
			}
		}

		public static bool HasChars(String value)
		{
			return ! String.IsNullOrEmpty(value);
		}

		public static void CheckNonNull(string value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		public static void CheckHasChars(String value, String paramName)
		{
			if (! HasChars(value))
				throw new ArgumentException("The argument cannot be null or empty string.", paramName);
		}


		#region Ranges

        public static double ValidateRange(double value, double min, double max, bool isThrow)
        {
            // With isThrow false, out-of-range values are clamped; e.g. 12 with range 0 to 10
            // gives 10.
            if (value < min)
            {
                if (isThrow) throw new ArgumentOutOfRangeException("value");
                return min;
            }

            if (value > max)
            {
                if (isThrow) throw new ArgumentOutOfRangeException("value");
                return max;
            }

            return value;
        }

		#endregion

        public static string DoubleToStringG(double value)
        {
            return PalFormatter.DoubleToStrG(value);
        }

        public static string DoubleToStringTwoDecimals(double value)
        {
            return PalFormatter.FormatWithCache(value, "0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

		public static string FloatToStringTwoDecimals(Single value)
		{
            return PalFormatter.FormatWithCache((double)value, "0.##", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts double to int.
		/// </summary>
		public static int DoubleToInt(double value)
		{
			// Math.Round defaults to rounding halves to even, so 2.5 gives 2 and 3.5 gives 4.
			return (int)Math.Round(value);
		}

		/// <summary>
		/// Converts double to 16.16 fixed point format.
		/// </summary>
		public static int DoubleToFixed(double value)
		{
			// Scales by 2^16, so 1.5 becomes 98304.
			return MiscUtil.DoubleToInt(value * 65536.0);
		}

		#region Char tests

		public static bool IsExtendedAscii(char c)
		{
			return c > 0x7F && c < 0x100;
		}

		public static int HexCharToDigit(char digit)
		{
			// Assumes a valid hex digit: '7' gives 7, and 'B' or 'b' gives 11.
			if (digit <= '9')
				return digit - '0';
			else
				return (digit <= 'F' ? digit - 'A' : digit - 'a') + 10;
		}

		public static bool IsHexDigit(char ch)
		{
			return ('0' <= ch && ch <= '9') ||
				('A' <= ch && ch <= 'F') ||
				('a' <= ch && ch <= 'f');
		}

		#endregion

		#region String comparison

		public static bool EqualsIgnoreCase(string a, string b)
		{
			// String.Compare with ignoreCase set compares by the current culture, not ordinally.
			return String.Compare(a, b, true) == 0;
		}

		#endregion

		/// <summary>
		/// Returns true if two sheet sizes are the same within given tolerance.
		/// For example, A4 as width = 210, Height = 297 is the same as width = 297, Height = 210.
		/// </summary>
		public static bool EqualsPaperSize(SizeF size1, SizeF size2, double tolerance)
		{
			if (Math.Abs(size1.Width - size2.Width) <= tolerance
				&& Math.Abs(size1.Height - size2.Height) <= tolerance)
				return true;
			else if (Math.Abs(size1.Width - size2.Height) <= tolerance
				&& Math.Abs(size1.Height - size2.Width) <= tolerance)
				return true;
			else
				return false;
		}

		public static bool Contains(string text, string searchStr, bool ignoreCase)
		{
			if (ignoreCase)
			{
				text = text.ToUpper();
				searchStr = searchStr.ToUpper();
			}
			return text.IndexOf(searchStr) >= 0;
		}

        public static byte[] CopyFileToByteArray(String fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
                return MiscUtil.CopyStreamToByteArray(stream);
        }

        public static byte[] CopyStreamToByteArray(Stream srcStream)
        {
            if (srcStream == null)
                throw new ArgumentNullException("srcStream");

            // The MemoryStream wraps this fixed buffer and cannot grow, so the source must not
            // yield more than Length bytes.
            byte[] buffer = new byte[(int)srcStream.Length];
            using (MemoryStream dstStream = new MemoryStream(buffer))
            {
                // Copy complete source stream because it may be seeked to some position
                srcStream.Position = 0;
                CopyStream(srcStream, dstStream);
                return buffer;
            }
        }
	}
}
