/*
 * Converts a BigInteger scalar into signed-digit forms and works out window widths for curve
 * points. The forms are NAF and width-w NAF, either packed as ints or stored as one byte per
 * position, plus a joint form for two scalars in one byte array. Window widths come from a bit
 * count. ApplyWnafExtension, PrecomputeWnaf and PrecomputeWithCallback store a callback on the
 * point's curve through SetNamedEntry under ExtensionKey. GetPrecomputation reads that same entry
 * back, so all of them share one slot per point. Digit arrays are first sized for the worst case
 * and then cut down to the used length by the private Trim overloads.
 */
using System;
using System.Web;

#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal abstract class BigIntegerUtil
{
	protected BigIntegerUtil()
	{
	}

	/// <summary>
	/// Key for the single per-point entry on the curve; GetPrecomputation only finds what one of
	/// the three storing methods put there.
	/// </summary>
	public static readonly string ExtensionKey = StringTable.xjd(-301830652);

	/// <summary>
	/// Breakpoints for GetWindowWidth: each threshold a bit count reaches adds one to the base
	/// width of 2, so the table must stay ascending.
	/// </summary>
	private static readonly int[] WindowThresholds = new int[6] { 13, 41, 121, 337, 897, 2305 };

	/// <summary>
	/// ToWnaf rejects widths above this same 16.
	/// </summary>
	private static readonly int MaxWindowWidth = 16;

	private static readonly IPoint[] EmptyPoints = new IPoint[0];

	public static void ApplyWnafExtension(IPoint point)
	{
		Curve curve = point.accw();
		if (curve == null)
		{
			return;
		}
		Org.BouncyCastle.Math.BigInteger order = curve.GetOrder();
		// With no order, the field size plus one is used as the bit count.
		int bits = ((order != null) ? order.cjlc() : (curve.GetFieldSize() + 1));
		// Example: a 256-bit order reaches 13, 41 and 121 but not 337, so GetWindowWidth gives 5
		// and width = min(16, 5 + 3) = 8.
		int width = Math.Min(BigIntegerUtil.MaxWindowWidth, BigIntegerUtil.GetWindowWidth(bits) + 3);
		curve.SetNamedEntry(point, BigIntegerUtil.ExtensionKey, new BigIntegerUtil.SizedCallback(curve, width));
	}

	/// <summary>
	/// Each result int packs a digit of +1 or -1 in the upper 16 bits and, in the lower 16, the
	/// number of zero positions since the previous digit. Throws when k.cjlc() is 65536 or more,
	/// and returns the shared empty array when k.cjlm() is 0.
	/// </summary>
	public static int[] ToNaf(Org.BouncyCastle.Math.BigInteger k)
	{
		if (k.cjlc() >> 16 != 0)
		{
			throw new ArgumentException(StringTable.xjd(-301830538), StringTable.xjd(-301830571));
		}
		if (k.cjlm() == 0)
		{
			return ArrayCopier.acrn;
		}
		Org.BouncyCastle.Math.BigInteger tripled = k.cjli(1).cjky(k);
		int bits = tripled.cjlc();
		int[] naf = new int[bits >> 1];
		Org.BouncyCastle.Math.BigInteger diff = tripled.cjlk(k);
		int last = bits - 1;
		int length = 0;
		int zeroes = 0;
		// Wherever diff has bit i set, a digit is emitted with its sign taken from bit i of k. The
		// extra i++ skips the position after it, which in NAF is always zero, and zeroes restarts
		// at 1 to count that skipped position.
		for (int i = 1; i < last; i++)
		{
			if (!diff.cjlh(i))
			{
				zeroes++;
				continue;
			}
			int digit = (k.cjlh(i) ? (-1) : 1);
			naf[length++] = digit << 16 | zeroes;
			zeroes = 1;
			i++;
		}
		// The top digit is always +1 and closes the encoding.
		naf[length++] = 65536 | zeroes;
		if (naf.Length > length)
		{
			naf = BigIntegerUtil.Trim(naf, length);
		}
		return naf;
	}

	/// <summary>
	/// Width 2 delegates to ToNaf; other widths must be 3 to 16. Digits use the same digit &lt;&lt;
	/// 16 | zeroes packing as ToNaf.
	/// </summary>
	public static int[] ToWnaf(int width, Org.BouncyCastle.Math.BigInteger k)
	{
		if (width == 2)
		{
			return BigIntegerUtil.ToNaf(k);
		}
		if (width < 2 || width > 16)
		{
			throw new ArgumentException(StringTable.xjd(-301830590), StringTable.xjd(-301830233));
		}
		if (k.cjlc() >> 16 != 0)
		{
			throw new ArgumentException(StringTable.xjd(-301830538), StringTable.xjd(-301830244));
		}
		if (k.cjlm() == 0)
		{
			return ArrayCopier.acrn;
		}
		int[] wnaf = new int[k.cjlc() / width + 1];
		bool carry = false;
		int pow2 = 1 << width;
		int mask = pow2 - 1;
		// Example for width 4: pow2 16, mask 15, sign 8; a raw digit of 11 has the sign bit set,
		// so it becomes 11 - 16 = -5 and carry is set for the next digit.
		int sign = pow2 >> 1;
		int length = 0;
		int pos = 0;
		while (pos <= k.cjlc())
		{
			// Positions whose bit equals the pending carry produce no digit and are only counted.
			if (k.cjlh(pos) == carry)
			{
				pos++;
				continue;
			}
			k = k.cjlj(pos);
			int digit = k.cjli() & mask;
			if (carry)
			{
				digit++;
			}
			carry = (digit & sign) != 0;
			if (carry)
			{
				digit -= pow2;
			}
			// The first digit records pos itself; after a digit, pos restarts at width on the
			// shifted k, and later digits record pos - 1.
			int zeroes = ((length > 0) ? (pos - 1) : pos);
			wnaf[length++] = digit << 16 | zeroes;
			pos = width;
		}
		if (wnaf.Length > length)
		{
			wnaf = BigIntegerUtil.Trim(wnaf, length);
		}
		return wnaf;
	}

	/// <summary>
	/// Gives one byte per position for the pair g, h: the high nibble holds g's digit u0 and the
	/// low nibble h's digit u1, each -1, 0 or 1. u1 is masked to 4 bits so a -1 does not spill into
	/// u0's nibble.
	/// </summary>
	public static byte[] ToJsf(Org.BouncyCastle.Math.BigInteger g, Org.BouncyCastle.Math.BigInteger h)
	{
		byte[] jsf = new byte[Math.Max(g.cjlc(), h.cjlc()) + 1];
		Org.BouncyCastle.Math.BigInteger k0 = g;
		Org.BouncyCastle.Math.BigInteger k1 = h;
		int length = 0;
		int d0 = 0;
		int d1 = 0;
		int offset = 0;
		// Continues while a carry d0 or d1 is pending or either value still has bits beyond
		// offset.
		while ((d0 | d1) != 0 || k0.cjlc() > offset || k1.cjlc() > offset)
		{
			// n0 is three bits of k0 read from offset, plus the pending carry d0.
			int n0 = (int)((uint)k0.cjli() >> offset) + d0 & 7;
			int n1 = (int)((uint)k1.cjli() >> offset) + d1 & 7;
			int u0 = n0 & 1;
			if (u0 != 0)
			{
				u0 -= n0 & 2;
				if (n0 + u0 == 4 && (n1 & 3) == 2)
				{
					u0 = -u0;
				}
			}
			int u1 = n1 & 1;
			if (u1 != 0)
			{
				u1 -= n1 & 2;
				if (n1 + u1 == 4 && (n0 & 3) == 2)
				{
					u1 = -u1;
				}
			}
			// The carry toggles when 2·d equals 1 + u, that is d 0 with u -1, or d 1 with u 1.
			if ((d0 << 1) == 1 + u0)
			{
				d0 ^= 1;
			}
			if ((d1 << 1) == 1 + u1)
			{
				d1 ^= 1;
			}
			// Every 30 steps both values are shifted along by 30 and offset restarts at 0, so the
			// shift applied to cjli() stays below 30.
			if (++offset == 30)
			{
				offset = 0;
				k0 = k0.cjlj(30);
				k1 = k1.cjlj(30);
			}
			jsf[length++] = (byte)(u0 << 4 | u1 & 15);
		}
		if (jsf.Length > length)
		{
			jsf = BigIntegerUtil.Trim(jsf, length);
		}
		return jsf;
	}

	/// <summary>
	/// Same digits as ToNaf, but stored one signed byte per position, so -1 is 255 and positions
	/// without a digit stay 0. The length is tripled's cjlc() minus one, and the last entry is
	/// always 1.
	/// </summary>
	public static byte[] ToNafSigns(Org.BouncyCastle.Math.BigInteger k)
	{
		if (k.cjlm() == 0)
		{
			return ArrayCopier.acrm;
		}
		Org.BouncyCastle.Math.BigInteger tripled = k.cjli(1).cjky(k);
		int digits = tripled.cjlc() - 1;
		byte[] naf = new byte[digits];
		Org.BouncyCastle.Math.BigInteger diff = tripled.cjlk(k);
		for (int i = 1; i < digits; i++)
		{
			if (diff.cjlh(i))
			{
				naf[i - 1] = (byte)(k.cjlh(i) ? (-1) : 1);
				i++;
			}
		}
		naf[digits - 1] = 1;
		return naf;
	}

	/// <summary>
	/// Widths 3 to 8 keep every digit within one signed byte. Unlike ToWnaf, zero runs are skipped
	/// over in the array and left as 0 bytes instead of being counted beside the digit.
	/// </summary>
	public static byte[] ToWnafSigns(int width, Org.BouncyCastle.Math.BigInteger k)
	{
		if (width == 2)
		{
			return BigIntegerUtil.ToNafSigns(k);
		}
		if (width < 2 || width > 8)
		{
			throw new ArgumentException(StringTable.xjd(-301830263), StringTable.xjd(-301830161));
		}
		if (k.cjlm() == 0)
		{
			return ArrayCopier.acrm;
		}
		byte[] wnaf = new byte[k.cjlc() + 1];
		bool carry = false;
		int pow2 = 1 << width;
		int mask = pow2 - 1;
		int sign = pow2 >> 1;
		int length = 0;
		int pos = 0;
		while (pos <= k.cjlc())
		{
			if (k.cjlh(pos) == carry)
			{
				pos++;
				continue;
			}
			k = k.cjlj(pos);
			int digit = k.cjli() & mask;
			if (carry)
			{
				digit++;
			}
			carry = (digit & sign) != 0;
			if (carry)
			{
				digit -= pow2;
			}
			length += ((length > 0) ? (pos - 1) : pos);
			wnaf[length++] = (byte)digit;
			pos = width;
		}
		if (wnaf.Length > length)
		{
			wnaf = BigIntegerUtil.Trim(wnaf, length);
		}
		return wnaf;
	}

	/// <summary>
	/// Returns cjlb() of the same value that ToNaf calls diff, whose set bits are where ToNaf emits
	/// digits; returns 0 when k.cjlm() is 0.
	/// </summary>
	public static int NafWeight(Org.BouncyCastle.Math.BigInteger k)
	{
		if (k.cjlm() == 0)
		{
			return 0;
		}
		return k.cjli(1).cjky(k).cjlk(k)
			.cjlb();
	}

	public static StateBase2 GetPrecomputation(IPoint point)
	{
		// Returns null when the stored entry is not a StateBase2, including when it is null.
		return BigIntegerUtil.AsPrecomputation(point.accw().GetNamedEntry(point, BigIntegerUtil.ExtensionKey));
	}

	public static StateBase2 AsPrecomputation(StateBase state)
	{
		if (state is StateBase2 result)
		{
			return result;
		}
		return null;
	}

	public static int GetWindowWidth(int bits)
	{
		return BigIntegerUtil.GetWindowWidthWith(bits, BigIntegerUtil.WindowThresholds, BigIntegerUtil.MaxWindowWidth);
	}

	public static int GetWindowWidthFor(int bits, int maxWidth)
	{
		return BigIntegerUtil.GetWindowWidthWith(bits, BigIntegerUtil.WindowThresholds, maxWidth);
	}

	public static int GetWindowWidthFrom(int bits, int[] thresholds)
	{
		return BigIntegerUtil.GetWindowWidthWith(bits, thresholds, BigIntegerUtil.MaxWindowWidth);
	}

	/// <summary>
	/// Counts the leading thresholds that bits reaches, adds 2 and clamps the result to [2,
	/// maxWidth]. Example: 100 bits against the default table reaches 13 and 41, giving 4. The scan
	/// stops at the first threshold not reached.
	/// </summary>
	public static int GetWindowWidthWith(int bits, int[] thresholds, int maxWidth)
	{
		int i;
		for (i = 0; i < thresholds.Length && bits >= thresholds[i]; i++)
		{
		}
		return Math.Max(2, Math.Min(maxWidth, i + 2));
	}

	public static StateBase2 PrecomputeWnaf(IPoint point, int width, bool includeNegated)
	{
		// The result of SetNamedEntry is cast to StateBase2, so an entry of any other type throws.
		return (StateBase2)point.accw().SetNamedEntry(point, BigIntegerUtil.ExtensionKey, new BigIntegerUtil.ConditionalCallback(point, width, includeNegated));
	}

	public static StateBase2 PrecomputeWithCallback(IPoint point, BaseVisitor visitor, StateBase2 existing, bool flag)
	{
		return (StateBase2)point.accw().SetNamedEntry(point, BigIntegerUtil.ExtensionKey, new BigIntegerUtil.ReplacementCallback(point, visitor, existing, flag));
	}

	/// <summary>
	/// Copies the first length elements into a new array.
	/// </summary>
	private static byte[] Trim(byte[] source, int length)
	{
		byte[] array = new byte[length];
		Array.Copy(source, 0, array, 0, array.Length);
		return array;
	}

	private static int[] Trim(int[] source, int length)
	{
		int[] array = new int[length];
		Array.Copy(source, 0, array, 0, array.Length);
		return array;
	}

	private static IPoint[] Trim(IPoint[] source, int length)
	{
		IPoint[] array = new IPoint[length];
		Array.Copy(source, 0, array, 0, source.Length);
		return array;
	}

	/// <summary>
	/// Only holds the curve and width given by ApplyWnafExtension.
	/// </summary>
	private sealed class SizedCallback : IMapper
	{
		private readonly Curve curve;

		private readonly int width;

		internal SizedCallback(Curve curve, int width)
		{
			this.curve = curve;
			this.width = width;
		}
	}

	private sealed class ConditionalCallback : IMapper
	{
		private readonly IPoint point;

		private readonly int width;

		private readonly bool includeNegated;

		internal ConditionalCallback(IPoint point, int width, bool includeNegated)
		{
			this.point = point;
			this.width = width;
			this.includeNegated = includeNegated;
		}
	}

	private sealed class ReplacementCallback : IMapper
	{
		private readonly IPoint point;

		private readonly BaseVisitor visitor;

		private readonly StateBase2 existing;

		private readonly bool flag;

		internal ReplacementCallback(IPoint point, BaseVisitor visitor, StateBase2 existing, bool flag)
		{
			this.point = point;
			this.visitor = visitor;
			this.existing = existing;
			this.flag = flag;
		}
	}

	private sealed class StateCallback : IMapper
	{
		private readonly StateBase2 existing;

		private readonly bool flag;

		private readonly BaseVisitor visitor;

		internal StateCallback(StateBase2 existing, bool flag, BaseVisitor visitor)
		{
			this.existing = existing;
			this.flag = flag;
			this.visitor = visitor;
		}
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
