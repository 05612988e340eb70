/*
 * Maps a set of value codes 0 to 63 to two long bit words and back, code c sitting in word c / 32
 * at bit c % 32. SelectWideValues decodes in ascending order and ToWideBitmasks encodes; both
 * depend on wideValues running consecutively from 0.
 */
using System.Collections.Generic;

internal sealed partial class RegisterMap
{
	internal sealed class WideValueTable
	{
		private static RegisterMap.WideValueCode[] wideValues = new[]{ (RegisterMap.WideValueCode)0, (RegisterMap.WideValueCode)1, (RegisterMap.WideValueCode)2, (RegisterMap.WideValueCode)3, (RegisterMap.WideValueCode)4, (RegisterMap.WideValueCode)5, (RegisterMap.WideValueCode)6, (RegisterMap.WideValueCode)7, (RegisterMap.WideValueCode)8, (RegisterMap.WideValueCode)9, (RegisterMap.WideValueCode)10, (RegisterMap.WideValueCode)11, (RegisterMap.WideValueCode)12, (RegisterMap.WideValueCode)13, (RegisterMap.WideValueCode)14, (RegisterMap.WideValueCode)15, (RegisterMap.WideValueCode)16, (RegisterMap.WideValueCode)17, (RegisterMap.WideValueCode)18, (RegisterMap.WideValueCode)19, (RegisterMap.WideValueCode)20, (RegisterMap.WideValueCode)21, (RegisterMap.WideValueCode)22, (RegisterMap.WideValueCode)23, (RegisterMap.WideValueCode)24, (RegisterMap.WideValueCode)25, (RegisterMap.WideValueCode)26, (RegisterMap.WideValueCode)27, (RegisterMap.WideValueCode)28, (RegisterMap.WideValueCode)29, (RegisterMap.WideValueCode)30, (RegisterMap.WideValueCode)31, (RegisterMap.WideValueCode)32, (RegisterMap.WideValueCode)33, (RegisterMap.WideValueCode)34, (RegisterMap.WideValueCode)35, (RegisterMap.WideValueCode)36, (RegisterMap.WideValueCode)37, (RegisterMap.WideValueCode)38, (RegisterMap.WideValueCode)39, (RegisterMap.WideValueCode)40, (RegisterMap.WideValueCode)41, (RegisterMap.WideValueCode)42, (RegisterMap.WideValueCode)43, (RegisterMap.WideValueCode)44, (RegisterMap.WideValueCode)45, (RegisterMap.WideValueCode)46, (RegisterMap.WideValueCode)47, (RegisterMap.WideValueCode)48, (RegisterMap.WideValueCode)49, (RegisterMap.WideValueCode)50, (RegisterMap.WideValueCode)51, (RegisterMap.WideValueCode)52, (RegisterMap.WideValueCode)53, (RegisterMap.WideValueCode)54, (RegisterMap.WideValueCode)55, (RegisterMap.WideValueCode)56, (RegisterMap.WideValueCode)57, (RegisterMap.WideValueCode)58, (RegisterMap.WideValueCode)59, (RegisterMap.WideValueCode)60, (RegisterMap.WideValueCode)61, (RegisterMap.WideValueCode)62, (RegisterMap.WideValueCode)63 };

		/// <summary>
		/// Returns the shared static array, not a copy.
		/// </summary>
		public static RegisterMap.WideValueCode[] GetWideValues()
		{
			return wideValues;
		}

		public static RegisterMap.WideValueCode GetWideValue(int a)
		{
			// An index of 64 or more yields code 63; a negative one throws
			// IndexOutOfRangeException.
			return a < wideValues.Length ? wideValues[a] : (RegisterMap.WideValueCode)63;
		}

		public static RegisterMap.WideValueCode[] SelectWideValues(long a, long b)
		{
			var vs = new List<RegisterMap.WideValueCode>();
			var ws = new long[]{ a, b };
			var ys = 0;
			var zs = -1;
			foreach (var ar in wideValues)
			{
				// Code 0 moves zs from -1 to word 0 and code 32 moves it to word 1, each
				// restarting ys at 0; so code 40 is tested as bit 8 of b.
				if ((int)ar % 32 == 0)
				{
					ys = 0;
					zs++;
				}
				else
				{
					ys++;
				}

				// Only the low 32 bits of a and b are ever tested.
				if ((ws[zs] & (1L << ys)) == (1L << ys))
				{
					vs.Add(ar);
				}
			}

			return vs.ToArray();
		}

		public static long[] ToWideBitmasks(RegisterMap.WideValueCode[] a)
		{
			// Four words are allocated, though codes 0 to 63 fill only indices 0 and 1; code 40
			// sets ks[1] |= 256, and a code of 128 or more throws.
			var ks = new long[4];
			foreach (var ar in a)
			{
				var cs = (int)ar / 32;
				var ds = (1L << ((int)ar % 32));
				ks[cs] |= ds;
			}

			return ks;
		}
	}
}
