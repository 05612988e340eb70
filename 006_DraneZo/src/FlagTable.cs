/*
 * Converts between a 16-bit flag mask and an array of FlagBit values, flag n standing for bit 1 <<
 * n; SelectFlags and ToMask undo each other for masks that use only bits 0 to 15.
 */
using System.Collections.Generic;

internal sealed partial class RegisterMap
{
	internal sealed class FlagTable
	{
		private static RegisterMap.FlagBit[] flags = new[]{ (RegisterMap.FlagBit)0, (RegisterMap.FlagBit)1, (RegisterMap.FlagBit)2, (RegisterMap.FlagBit)3, (RegisterMap.FlagBit)4, (RegisterMap.FlagBit)5, (RegisterMap.FlagBit)6, (RegisterMap.FlagBit)7, (RegisterMap.FlagBit)8, (RegisterMap.FlagBit)9, (RegisterMap.FlagBit)10, (RegisterMap.FlagBit)11, (RegisterMap.FlagBit)12, (RegisterMap.FlagBit)13, (RegisterMap.FlagBit)14, (RegisterMap.FlagBit)15 };

		public static int ToBit(RegisterMap.FlagBit a)
		{
			return 1 << (int)a;
		}

		/// <summary>
		/// Bits above 15 are dropped and results come in ascending order: SelectFlags(5) gives
		/// flags 0 and 2, and ToMask of those gives 5 again.
		/// </summary>
		public static RegisterMap.FlagBit[] SelectFlags(int a)
		{
			List<RegisterMap.FlagBit> vs = new List<RegisterMap.FlagBit>();
			foreach (RegisterMap.FlagBit ss in flags)
			{
				if ((a & ToBit(ss)) == ToBit(ss))
					vs.Add(ss);
			}

			return vs.ToArray();
		}

		public static int ToMask(RegisterMap.FlagBit[] a)
		{
			int vs = 0;
			foreach (RegisterMap.FlagBit ss in a)
			{
				vs |= ToBit(ss);
			}

			return vs;
		}

		public static bool IsEmpty(RegisterMap.FlagBit[] a)
		{
			return a.Length == 0;
		}

		public static bool IsZero(int a)
		{
			return a == 0;
		}
	}
}
