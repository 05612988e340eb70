/*
 * Converts between an int mask and an array of SmallFlagBit values 0 to 9, flag n being bit 1 <<
 * n.
 */
using System.Collections.Generic;

internal sealed partial class RegisterMap
{
	internal sealed class SmallFlagTable
	{
		private static RegisterMap.SmallFlagBit[] flags = new[]{ (RegisterMap.SmallFlagBit)0, (RegisterMap.SmallFlagBit)1, (RegisterMap.SmallFlagBit)2, (RegisterMap.SmallFlagBit)3, (RegisterMap.SmallFlagBit)4, (RegisterMap.SmallFlagBit)5, (RegisterMap.SmallFlagBit)6, (RegisterMap.SmallFlagBit)7, (RegisterMap.SmallFlagBit)8, (RegisterMap.SmallFlagBit)9 };

		public static int ToBit(RegisterMap.SmallFlagBit a)
		{
			return 1 << (int)a;
		}

		/// <summary>
		/// Bits 10 and up are ignored: SelectFlags(515) gives flags 0, 1 and 9, and ToMask of those
		/// returns 515.
		/// </summary>
		public static RegisterMap.SmallFlagBit[] SelectFlags(int a)
		{
			List<RegisterMap.SmallFlagBit> vs = new List<RegisterMap.SmallFlagBit>();
			foreach (RegisterMap.SmallFlagBit ss in flags)
			{
				if ((a & ToBit(ss)) == ToBit(ss))
					vs.Add(ss);
			}

			return vs.ToArray();
		}

		public static int ToMask(RegisterMap.SmallFlagBit[] a)
		{
			int vs = 0;
			foreach (RegisterMap.SmallFlagBit ss in a)
			{
				vs |= ToBit(ss);
			}

			return vs;
		}
	}
}
