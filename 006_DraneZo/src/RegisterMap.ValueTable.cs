/*
 * Maps a set of value codes 0 to 125 to four long bit words and back. Code c lives in word c / 32
 * at bit c % 32, so each word uses only its low 32 bits. SelectValues decodes words into codes in
 * ascending order and ToBitmasks encodes codes into words; the two must agree on this layout, and
 * SelectValues relies on the values array running consecutively from 0.
 */
using System.Collections.Generic;

internal sealed partial class RegisterMap
{
	internal sealed class ValueTable
	{
		private static RegisterMap.ValueCode[] values = new[]{ (RegisterMap.ValueCode)0, (RegisterMap.ValueCode)1, (RegisterMap.ValueCode)2, (RegisterMap.ValueCode)3, (RegisterMap.ValueCode)4, (RegisterMap.ValueCode)5, (RegisterMap.ValueCode)6, (RegisterMap.ValueCode)7, (RegisterMap.ValueCode)8, (RegisterMap.ValueCode)9, (RegisterMap.ValueCode)10, (RegisterMap.ValueCode)11, (RegisterMap.ValueCode)12, (RegisterMap.ValueCode)13, (RegisterMap.ValueCode)14, (RegisterMap.ValueCode)15, (RegisterMap.ValueCode)16, (RegisterMap.ValueCode)17, (RegisterMap.ValueCode)18, (RegisterMap.ValueCode)19, (RegisterMap.ValueCode)20, (RegisterMap.ValueCode)21, (RegisterMap.ValueCode)22, (RegisterMap.ValueCode)23, (RegisterMap.ValueCode)24, (RegisterMap.ValueCode)25, (RegisterMap.ValueCode)26, (RegisterMap.ValueCode)27, (RegisterMap.ValueCode)28, (RegisterMap.ValueCode)29, (RegisterMap.ValueCode)30, (RegisterMap.ValueCode)31, (RegisterMap.ValueCode)32, (RegisterMap.ValueCode)33, (RegisterMap.ValueCode)34, (RegisterMap.ValueCode)35, (RegisterMap.ValueCode)36, (RegisterMap.ValueCode)37, (RegisterMap.ValueCode)38, (RegisterMap.ValueCode)39, (RegisterMap.ValueCode)40, (RegisterMap.ValueCode)41, (RegisterMap.ValueCode)42, (RegisterMap.ValueCode)43, (RegisterMap.ValueCode)44, (RegisterMap.ValueCode)45, (RegisterMap.ValueCode)46, (RegisterMap.ValueCode)47, (RegisterMap.ValueCode)48, (RegisterMap.ValueCode)49, (RegisterMap.ValueCode)50, (RegisterMap.ValueCode)51, (RegisterMap.ValueCode)52, (RegisterMap.ValueCode)53, (RegisterMap.ValueCode)54, (RegisterMap.ValueCode)55, (RegisterMap.ValueCode)56, (RegisterMap.ValueCode)57, (RegisterMap.ValueCode)58, (RegisterMap.ValueCode)59, (RegisterMap.ValueCode)60, (RegisterMap.ValueCode)61, (RegisterMap.ValueCode)62, (RegisterMap.ValueCode)63, (RegisterMap.ValueCode)64, (RegisterMap.ValueCode)65, (RegisterMap.ValueCode)66, (RegisterMap.ValueCode)67, (RegisterMap.ValueCode)68, (RegisterMap.ValueCode)69, (RegisterMap.ValueCode)70, (RegisterMap.ValueCode)71, (RegisterMap.ValueCode)72, (RegisterMap.ValueCode)73, (RegisterMap.ValueCode)74, (RegisterMap.ValueCode)75, (RegisterMap.ValueCode)76, (RegisterMap.ValueCode)77, (RegisterMap.ValueCode)78, (RegisterMap.ValueCode)79, (RegisterMap.ValueCode)80, (RegisterMap.ValueCode)81, (RegisterMap.ValueCode)82, (RegisterMap.ValueCode)83, (RegisterMap.ValueCode)84, (RegisterMap.ValueCode)85, (RegisterMap.ValueCode)86, (RegisterMap.ValueCode)87, (RegisterMap.ValueCode)88, (RegisterMap.ValueCode)89, (RegisterMap.ValueCode)90, (RegisterMap.ValueCode)91, (RegisterMap.ValueCode)92, (RegisterMap.ValueCode)93, (RegisterMap.ValueCode)94, (RegisterMap.ValueCode)95, (RegisterMap.ValueCode)96, (RegisterMap.ValueCode)97, (RegisterMap.ValueCode)98, (RegisterMap.ValueCode)99, (RegisterMap.ValueCode)100, (RegisterMap.ValueCode)101, (RegisterMap.ValueCode)102, (RegisterMap.ValueCode)103, (RegisterMap.ValueCode)104, (RegisterMap.ValueCode)105, (RegisterMap.ValueCode)106, (RegisterMap.ValueCode)107, (RegisterMap.ValueCode)108, (RegisterMap.ValueCode)109, (RegisterMap.ValueCode)110, (RegisterMap.ValueCode)111, (RegisterMap.ValueCode)112, (RegisterMap.ValueCode)113, (RegisterMap.ValueCode)114, (RegisterMap.ValueCode)115, (RegisterMap.ValueCode)116, (RegisterMap.ValueCode)117, (RegisterMap.ValueCode)118, (RegisterMap.ValueCode)119, (RegisterMap.ValueCode)120, (RegisterMap.ValueCode)121, (RegisterMap.ValueCode)122, (RegisterMap.ValueCode)123, (RegisterMap.ValueCode)124, (RegisterMap.ValueCode)125 };

		/// <summary>
		/// Returns the shared static array itself, so a caller that changes an element changes what
		/// SelectValues walks.
		/// </summary>
		public static RegisterMap.ValueCode[] GetValues()
		{
			return values;
		}

		public static RegisterMap.ValueCode GetValue(int a)
		{
			// An index of 126 or more yields code 125; a negative index throws
			// IndexOutOfRangeException.
			return a < values.Length ? values[a] : (RegisterMap.ValueCode)125;
		}

		public static RegisterMap.ValueCode[] SelectValues(long a, long b, long c, long d)
		{
			var vs = new List<RegisterMap.ValueCode>();
			var ws = new long[]{ a, b, c, d };
			var ys = 0;
			var zs = -1;
			foreach (var ar in values)
			{
				// Each multiple of 32 starts the next word at bit 0, and zs starts at -1 so that
				// code 0 lands in word 0; every other code takes the next bit. Code 37, for
				// example, is reached with zs = 1 and ys = 5.
				if ((int)ar % 32 == 0)
				{
					ys = 0;
					zs++;
				}
				else
				{
					ys++;
				}

				// Only bit ys of the current word is tested, so bits 32 to 63 of every word, and
				// bits 30 and 31 of the fourth, are never reported.
				if ((ws[zs] & (1L << ys)) == (1L << ys))
				{
					vs.Add(ar);
				}
			}

			return vs.ToArray();
		}

		public static long[] ToBitmasks(RegisterMap.ValueCode[] a)
		{
			var ks = new long[4];
			foreach (var ar in a)
			{
				// Code 37 gives word 1 and bit 5, so ks[1] |= 32, and SelectValues(0, 32, 0, 0)
				// returns code 37 again. A code of 128 or more indexes past the four words and
				// throws.
				var cs = (int)ar / 32;
				var ds = (1L << ((int)ar % 32));
				ks[cs] |= ds;
			}

			return ks;
		}
	}
}
