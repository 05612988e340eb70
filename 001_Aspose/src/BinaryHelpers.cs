/*
 * Static helpers for bit flags, byte order, little-endian writing, rounding and alignment, stream
 * and file copying or comparison, string checks, and number formatting. The members are mostly
 * independent, with a few chains. FilesEqual opens both files and hands them to StreamsEqual.
 * CopyFileTo and ReadAllBytes both copy through CopyStream. AlignPosition rounds through
 * RoundUpToMultiple, which calls DivideRoundUp. The three formatters delegate to NumberFormatter.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using Aspose.Cells;

	internal sealed class BinaryHelpers
	{
		/// <summary>
		/// The private constructor means the class is used only through its static members.
		/// </summary>
		private BinaryHelpers()
		{

		}

		public static bool[] ToBits(byte flags)
		{
			// Index i holds bit i, so 0x05 gives true, false, true and then five false values.
			bool[] b = new bool[8];
			for(int i=0;i<b.Length;i++)
			{
				b[i] = (flags & (1<<i))!=0;
			}

			return b;
		}

		public static int SwapEndian(int flags)
		{
			// Reinterprets the bits as unsigned and back, so a negative value swaps its bytes the
			// same way as a positive one.
			return (int)SwapEndian((uint) flags);
		}

		public static uint SwapEndian(uint flags)
		{
			// Moves each of the four bytes to its mirrored position, so 0x11223344 becomes
			// 0x44332211.
			return ((flags & 255) << 24) | ((flags & 65280) << 8) | ((flags & 16711680) >> 8) | ((flags & 4278190080) >> 24);
		}

		public static short SwapEndian(short flags)
		{
			return (short)SwapEndian((ushort) flags);
		}

		public static ushort SwapEndian(ushort flags)
		{
			return (ushort) (((flags & 255) << 8) | ((flags & 65280) >> 8));
		}

	
		public static void WriteInt32(int val, byte[] buf, int offset)
		{
			// Writes the low byte first into buf[offset] through buf[offset+3], so 0x01020304
			// becomes 04 03 02 01.
			for(int i=0;i<4;i++)
			{
				buf[offset + i] = (byte) val;
				val >>=8;
			}
		}

		public static void WriteUInt32(uint val, Stream ms)
		{
			for(int i=0;i<4;i++)
			{
				ms.WriteByte( (byte)val);
				val>>=8;
			}
		}

		public static void WriteAscii(string val, byte[] buf , int offset)
		{
			int b = 0;
			foreach (char ch in val)
			{
				// Keeps only the low 8 bits of each char, and buf must have val.Length bytes free
				// from offset.
				buf[offset+ b] = (byte) ch; 
				b++;
			}
		}

		public static void WriteAscii(string val, Stream ms)
		{
			foreach (char ch in val)
			{

				ms.WriteByte ( (byte) ch);
			}
		}

		public static int SetFlag(int val, int flg, bool flag)
		{
			if(flag)
				return val | flg; 
			else
				return val & ~flg;
		}

		public static int CountSetBits(uint i)
		{
			// Counts bits in parallel: first per pair, then per nibble, then per byte, with the
			// byte counts summed by the last shifts. The 0x3f mask keeps the result between 0 and
			// 32, so 0xFF gives 8.
			i = i - ((i >> 1) & 0x55555555);
			i = (i & 0x33333333) + ((i >> 2) & 0x33333333);
			i = (i + (i >> 4)) & 0x0f0f0f0f;
			i = i + (i >> 8);
			i = i + (i >> 16);
			return (int)(i & 0x3f);
		}
        /// <summary>
        /// Returns whether the number is an odd number.
        /// </summary>
		public static bool IsOdd(long val)
		{
			return ( val & 1) != 0;
		}

		public static int DivideRoundUp(long x, int y)
		{
			// For x=10 and y=4 the quotient is 2 and the remainder 2, so the result is 3. A y of
			// zero throws.
			long c = x / y;
			if (x % (long)y != 0)
				c++;
			return (int)c;
		}
        /// <summary>
        /// Returns the number of bytes used for the specified number divided by the given unit,
        /// that rounds up the given number to the multiple of the given number.
        /// </summary>
        /// <param name="x">Specifies the number of bytes</param>
        /// <param name="y">Specifies the bytes unit</param>
		public static int RoundUpToMultiple(long x, int y)
		{
			// For x=10 and y=4 the result is 3*4 = 12.
			return DivideRoundUp(x,y)*y;
		}

		public static void AlignPosition(Stream s , int n)
		{
			// When the aligned position lies past the end, the stream is lengthened first.
			// Position 13 with n=8 grows the stream to length 16 and seeks there.
			int l = (int) RoundUpToMultiple(s.Position , n);
			if (s.Length < l)
				s.SetLength(l);
			s.Position = l;
		}

		public static bool FilesEqual(string file1 , string file2)
		{
			// A missing first file throws, while a missing second file just returns false.
			if (!File.Exists(file1))
				throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, "file not found..." + file1);
			if (!File.Exists(file2))
			{
				return false;
			}
			FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
			try
			{
				FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);
				try
				{
					return StreamsEqual(fs1, fs2);
				}
				finally
				{
					fs2.Dispose();
				}
			}
			finally
			{
				fs1.Dispose();
			}
		}

		public static bool StreamsEqual(Stream s1, Stream s2)
		{
			// Compares byte by byte from each stream's current position until s1 reaches its end.
			if(s1.Length != s2.Length)
				return false;
			while (s1.Position<s1.Length)
			{
				if (s1.ReadByte() != s2.ReadByte())
					return false;
			}
			return true;
		}

		public static void CopyStream(Stream source , Stream dest)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (dest == null)
			{
				throw new ArgumentNullException("dest");
			}
			// Reads from the source's current position in 4096-byte chunks until Read returns 0.
			byte[] buffer = new byte[4096];
			while(true)
			{
				int cnt = source.Read(buffer, 0, buffer.Length);
				if(cnt == 0)
					break;
				dest.Write(buffer,0,cnt);
			}
		}
   
        public static void CopyFileTo(string file , Stream dest)
        {
            using (Stream ss = File.OpenRead(file))
            {
                CopyStream(ss, dest);
            }
        }


		public static bool HasText(string v)
		{
			return (v!=null && v.Length > 0);
		}

		/// <summary>
		/// Raises an exception if the value is null.
		/// </summary>
		/// <param name="param">parameter value</param>
		/// <param name="argument">parameter name</param>
		public static void ThrowIfNull(string param, string argument)
		{
			if (param == null )
			{
				throw new ArgumentNullException(argument);
			}
		}

		/// <summary>
		/// raise exception if the string is not valid.
		/// </summary>
		/// <param name="argument">parameter value</param>
		/// <param name="param">parameter name</param>
		public static void ThrowIfEmpty(string argument, string param)
		{
			// Null and empty strings both raise ArgumentException.
			if (! HasText(argument))
			{
				throw new ArgumentException("Must be blank", param);
			}
		}

		public static double ClampValue(double value, double min, double max, bool throwOnError)
		{
			// NaN passes through unchanged, since both comparisons are false for it.
			if (value < min)
			{
				if (throwOnError)
				{
					throw new ArgumentOutOfRangeException(StringTable.Get(-301250131));
				}
				return min;
			}
			if (value > max)
			{
				if (throwOnError)
				{
					throw new ArgumentOutOfRangeException(StringTable.Get(-301250150));
				}
				return max;
			}
			return value;
		}

		public static string FormatDouble(double value)
		{
			return NumberFormatter.FormatDefault(value);
		}

		public static string FormatInvariant(double value)
		{
			// FormatSingle uses the same format and invariant culture, after widening the float to
			// double.
			return NumberFormatter.Format(value, StringTable.Get(-301236375), CultureInfo.InvariantCulture);
		}

		public static string FormatSingle(float value)
		{
			return NumberFormatter.Format((double)value, StringTable.Get(-301236375), CultureInfo.InvariantCulture);
		}

		public static int RoundToInt(double value)
		{
			// Math.Round defaults to rounding halves to even, so 2.5 gives 2.
			return (int)Math.Round(value);
		}

		public static int ToFixedPoint(double value)
		{
			// Scales to 16.16 fixed point, so 1.5 becomes 98304.
			return RoundToInt(value * 65536d);
		}

		public static bool IsExtendedAscii(char ch)
		{
			return ch > 127 && ch < 256;
		}

		public static int HexDigitValue(char ch)
		{
			// Expects a character that already passed IsHexDigit. Letters up to 'F' take the
			// uppercase offset, so 'b' gives 11.
			if (ch > '9')
			{
				return (ch <= 'F' ? ch - 'A' : ch - 'a') + 10;
			}
			return ch - '0';
		}

		public static bool IsHexDigit(char ch)
		{
			if (ch < '0' || ch > '9')
			{
				if (ch < 'A' || ch > 'F')
				{
					return ch >= 'a' && ch <= 'f';
				}
			}
			return true;
		}

		public static bool EqualsIgnoreCase(string s1, string s2)
		{
			// Ignores case using the current culture.
			return string.Compare(s1, s2, true) == 0;
		}

        /// <summary>
        /// Checks whether two sizes are equal within the precision, also when one of them is turned by 90 degrees.
        /// </summary>
		public static bool SizesApproxEqual(SizeF size1 , SizeF size2 , double precision)
		{
			// The second test swaps width and height, so 10x20 matches 20x10.
			if (Math.Abs(size1.Width - size2.Width) <= precision &&
				Math.Abs(size1.Height - size2.Height) <= precision)
				return true;
			if (Math.Abs(size1.Width - size2.Height) <= precision &&
				Math.Abs(size1.Height - size2.Width) <= precision)
				return true;
			return false;
		}

		public static bool ContainsText(string s1, string s2 , bool ignoreCase)
		{
			if (ignoreCase)
			{
				// ToUpper applies the current culture's casing rules.
				s1 = s1.ToUpper();
				s2 = s2.ToUpper();
			}
			return s1.IndexOf(s2) >= 0;
		}

        /// <summary>
        /// Loads the file to the buffer.
        /// </summary>
        public static byte[] ReadAllBytes(string file)
        {
            using (Stream ss = File.OpenRead(file))
            {
                return ReadAllBytes(ss);
            }
        }

        /// <summary>
        /// Converts the stream to bytes.
        /// </summary>
        public static byte[] ReadAllBytes(Stream s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            // The MemoryStream wraps this array at a fixed size, so copying from position 0 fills
            // it directly. The source must support Length and seeking.
            byte[] buf = new byte[(int)s.Length];

            MemoryStream ms = new MemoryStream(buf);
            try
            {
                s.Position = 0;
                CopyStream(s,ms);
                return buf;
            }
            finally
            {
                ms.Dispose();
            }
        }
	}
