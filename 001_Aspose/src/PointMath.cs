/*
 * Static helpers for point arithmetic over Curve and IPoint. They cover curve-kind checks on a
 * field, single and multi-scalar products, and an in-place batch pass over field elements.
 * SumOfMultiplies and TwinMultiply are the entry points. Both import every point onto one curve,
 * then pick a method: the split-scalar path when the curve parameters implement IValueSplitter, a
 * fixed comb when precomputed tables allow, or per-scalar digit arrays from
 * BigIntegerUtil.ToWnafSigns. Those digit arrays are consumed from the top position down by
 * CombineWnaf or CombineMultiWnaf. TwinMultiply, TwinMultiplyChecked and the three-or-more branch
 * of SumOfMultiplies pass their result through RequireNormalized.
 */
using System;

internal sealed class PointMath
{
	public static bool IsKoblitzCurve(Curve curve)
	{
		return IsKoblitzCurve(curve.GetCurve());
	}

	/// <summary>
	/// True only when Bits() is above 1, Value() equals BigInteger.cjkd and the field is an
	/// ElementBase. IsOrdinaryCurve needs Bits() of exactly 1, so the two checks never both hold
	/// for one field.
	/// </summary>
	public static bool IsKoblitzCurve(IFieldElement field)
	{
		if (field.Bits() <= 1)
		{
			return false;
		}
		if (!field.Value().Equals(Org.BouncyCastle.Math.BigInteger.cjkd))
		{
			return false;
		}
		if ((object)field is ElementBase)
		{
			return true;
		}
		return false;
	}

	public static bool IsOrdinaryCurve(Curve curve)
	{
		return IsOrdinaryCurve(curve.GetCurve());
	}

	public static bool IsOrdinaryCurve(IFieldElement field)
	{
		return field.Bits() == 1;
	}

	/// <summary>
	/// Rejects null arrays, unequal lengths and empty input before any work. One point goes
	/// straight to accu and two go to TwinMultiply. Three or more are imported onto the first
	/// point's curve, so every table is built on one curve.
	/// </summary>
	public static IPoint SumOfMultiplies(IPoint[] points, Org.BouncyCastle.Math.BigInteger[] scalars)
	{
		if (points == null || scalars == null || points.Length != scalars.Length || points.Length < 1)
		{
			throw new ArgumentException(StringTable.xjd(-301853661));
		}
		int count = points.Length;
		switch (count)
		{
		case 1:
			return points[0].accu(scalars[0]);
		case 2:
			return TwinMultiply(points[0], scalars[0], points[1], scalars[1]);
		default:
		{
			IPoint first = points[0];
			Curve curve = first.accw();
			IPoint[] imported = new IPoint[count];
			imported[0] = first;
			for (int i = 1; i < count; i++)
			{
				imported[i] = RequireSameCurve(curve, points[i]);
			}
			IValueSplitter splitter = curve.GetParameters() as IValueSplitter;
			if (splitter != null)
			{
				return RequireNormalized(SumOfMultipliesEndo(imported, scalars, splitter));
			}
			return RequireNormalized(SumOfMultipliesWnaf(imported, scalars));
		}
		}
	}

	/// <summary>
	/// q is imported onto p's curve first. A BinaryCurveBase with valid parameters multiplies each
	/// point by accu and joins the two with ldw. Otherwise curve parameters that implement
	/// IValueSplitter take the split path, and the rest go through MultiplyWnafSigned.
	/// </summary>
	public static IPoint TwinMultiply(IPoint p, Org.BouncyCastle.Math.BigInteger a, IPoint q, Org.BouncyCastle.Math.BigInteger b)
	{
		Curve curve = p.accw();
		q = RequireSameCurve(curve, q);
		BinaryCurveBase binaryCurve;
		if ((binaryCurve = curve as BinaryCurveBase) != null && binaryCurve.HasValidParameters())
		{
			return RequireNormalized(p.accu(a).ldw(q.accu(b)));
		}
		IValueSplitter splitter = curve.GetParameters() as IValueSplitter;
		if (splitter != null)
		{
			return RequireNormalized(SumOfMultipliesEndo(new IPoint[2] { p, q }, new Org.BouncyCastle.Math.BigInteger[2] { a, b }, splitter));
		}
		return RequireNormalized(MultiplyWnafSigned(p, a, q, b));
	}

	/// <summary>
	/// No method is chosen here: after q is imported, the MontgomeryLadder table walk is always
	/// used.
	/// </summary>
	public static IPoint TwinMultiplyChecked(IPoint p, Org.BouncyCastle.Math.BigInteger a, IPoint q, Org.BouncyCastle.Math.BigInteger b)
	{
		q = RequireSameCurve(p.accw(), q);
		return RequireNormalized(MontgomeryLadder(p, a, q, b));
	}

	/// <summary>
	/// Throws ArgumentException when IsEqualTo rejects the point's curve. Otherwise it returns
	/// curve.ImportPoint, so callers must use the returned point rather than the argument.
	/// </summary>
	public static IPoint RequireSameCurve(Curve curve, IPoint point)
	{
		Curve pointCurve = point.accw();
		if (!curve.IsEqualTo(pointCurve))
		{
			throw new ArgumentException(StringTable.xjd(-301853614));
		}
		return curve.ImportPoint(point);
	}

	public static void InvertBatch(FieldElement2[] elements, int offset, int length)
	{
		InvertBatchWith(elements, offset, length, null);
	}

	/// <summary>
	/// Works in place. It builds prefix products, multiplies the last one by factor when given, and
	/// applies Sqrt to that last product as the running value. It then walks back, setting each
	/// element to the previous prefix times the running value and multiplying the running value by
	/// that element's old value. For length 3 the prefixes are e0, e0e1 and e0e1e2; e2 becomes
	/// p1·r, then e1 becomes p0·r, and the final r goes to e0. A length of 0 throws at products[0].
	/// </summary>
	public static void InvertBatchWith(FieldElement2[] elements, int offset, int length, FieldElement2 factor)
	{
		FieldElement2[] products = new FieldElement2[length];
		products[0] = elements[offset];
		int index = 0;
		while (++index < length)
		{
			products[index] = products[index - 1].Multiply(elements[offset + index]);
		}
		index--;
		if (factor != null)
		{
			products[index] = products[index].Multiply(factor);
		}
		FieldElement2 inverse = products[index].Sqrt();
		while (index > 0)
		{
			int position = offset + index--;
			FieldElement2 current = elements[position];
			elements[position] = products[index].Multiply(inverse);
			inverse = inverse.Multiply(current);
		}
		elements[offset] = inverse;
	}

	/// <summary>
	/// Walks the bits of scalar.cjky() upward. Bit 0 sets result to the point. For each later bit,
	/// point becomes point.ldx() and is added with ldw when cjlh reports that bit set. For example,
	/// bits 101 give the point plus the point after two ldx steps. A bit length of 0 leaves
	/// infinity, and a negative scalar (cjlm below 0) applies ldz at the end.
	/// </summary>
	public static IPoint MultiplyByScalar(IPoint point, Org.BouncyCastle.Math.BigInteger scalar)
	{
		Org.BouncyCastle.Math.BigInteger magnitude = scalar.cjky();
		IPoint result = point.accw().GetInfinity();
		int bitCount = magnitude.cjlc();
		if (bitCount > 0)
		{
			if (magnitude.cjlh(0))
			{
				result = point;
			}
			for (int i = 1; i < bitCount; i++)
			{
				point = point.ldx();
				if (magnitude.cjlh(i))
				{
					result = result.ldw(point);
				}
			}
		}
		if (scalar.cjlm() >= 0)
		{
			return result;
		}
		return result.ldz();
	}

	/// <summary>
	/// Throws InvalidOperationException when acdj() is false. Otherwise it returns the same point.
	/// </summary>
	public static IPoint RequireValid(IPoint point)
	{
		if (!point.acdj())
		{
			throw new InvalidOperationException(StringTable.xjd(-301853260));
		}
		return point;
	}

	/// <summary>
	/// Same curve check as RequireSameCurve, but it names the parameter in the exception and
	/// imports point.accu(false) instead of the point itself.
	/// </summary>
	public static IPoint NormalizeOnCurve(Curve curve, IPoint point)
	{
		Curve pointCurve = point.accw();
		if (!curve.IsEqualTo(pointCurve))
		{
			throw new ArgumentException(StringTable.xjd(-301853614), StringTable.xjd(-301853288));
		}
		return curve.ImportPoint(point.accu(false));
	}

	internal static IPoint RequireNormalized(IPoint point)
	{
		if (!point.acdk())
		{
			throw new InvalidOperationException(StringTable.xjd(-301853291));
		}
		return point;
	}

	/// <summary>
	/// Builds a nine-entry table centred on infinity at index 4. Entries 5 to 8 are q, the acdg
	/// difference, p and the ldw sum, after one joint Normalize call. Entry 4-k is entry 4+k passed
	/// through ldz. In each byte from ToJsf, the high nibble steps by 3 toward p and the low nibble
	/// steps by 1 toward q.
	/// </summary>
	internal static IPoint MontgomeryLadder(IPoint p, Org.BouncyCastle.Math.BigInteger a, IPoint q, Org.BouncyCastle.Math.BigInteger b)
	{
		Curve curve = p.accw();
		IPoint infinity = curve.GetInfinity();
		IPoint sum = p.ldw(q);
		IPoint difference = p.acdg(q);
		IPoint[] points = new IPoint[4] { q, difference, p, sum };
		curve.Normalize(points);
		IPoint[] table = new IPoint[9]
		{
			points[3].ldz(),
			points[2].ldz(),
			points[1].ldz(),
			points[0].ldz(),
			infinity,
			points[0],
			points[1],
			points[2],
			points[3]
		};
		byte[] jsf = BigIntegerUtil.ToJsf(a, b);
		IPoint result = infinity;
		int position = jsf.Length;
		while (--position >= 0)
		{
			byte digit = jsf[position];
			// Shifting the byte to the top of an int and arithmetic-shifting it back sign-extends
			// each nibble. Byte 0xF1 gives high -1 and low 1, so the index is 4 - 3 + 1 = 2, the
			// ldz of the difference. Bytes are read from the last slot down and folded into result
			// with ldy.
			int high = (digit << 24) >> 28;
			int low = (digit << 28) >> 28;
			int index = 4 + high * 3 + low;
			result = result.ldy(table[index]);
		}
		return result;
	}

	/// <summary>
	/// Records each scalar's sign and works on the magnitudes, with window widths taken from bit
	/// length and capped at 8. The fixed comb is used instead when both scalars are nonnegative,
	/// neither is longer than the curve's bit length from ResultCache, and both precomputations
	/// report IsExhausted.
	/// </summary>
	internal static IPoint MultiplyWnafSigned(IPoint p, Org.BouncyCastle.Math.BigInteger a, IPoint q, Org.BouncyCastle.Math.BigInteger b)
	{
		bool negativeA = a.cjlm() < 0;
		bool negativeB = b.cjlm() < 0;
		Org.BouncyCastle.Math.BigInteger absA = a.cjky();
		Org.BouncyCastle.Math.BigInteger absB = b.cjky();
		int widthA = BigIntegerUtil.GetWindowWidthFor(absA.cjlc(), 8);
		int widthB = BigIntegerUtil.GetWindowWidthFor(absB.cjlc(), 8);
		StateBase2 infoA = BigIntegerUtil.PrecomputeWnaf(p, widthA, true);
		StateBase2 infoB = BigIntegerUtil.PrecomputeWnaf(q, widthB, true);
		int bitLength = ResultCache.GetBitLength(p.accw());
		if (!negativeA && !negativeB && a.cjlc() <= bitLength && b.cjlc() <= bitLength && infoA.IsExhausted() && infoB.IsExhausted())
		{
			return MultiplyFixedComb(p, a, q, b);
		}
		int windowA = Math.Min(8, infoA.GetEndIndex());
		int windowB = Math.Min(8, infoB.GetEndIndex());
		// A negative scalar is handled by swapping its two precomputed tables, so the digit
		// encoding only ever sees the magnitude.
		IPoint[] pointsA = (negativeA ? infoA.GetSecondItems() : infoA.GetFirstItems());
		IPoint[] pointsB = (negativeB ? infoB.GetSecondItems() : infoB.GetFirstItems());
		IPoint[] negatedA = (negativeA ? infoA.GetFirstItems() : infoA.GetSecondItems());
		IPoint[] negatedB = (negativeB ? infoB.GetFirstItems() : infoB.GetSecondItems());
		byte[] wnafA = BigIntegerUtil.ToWnafSigns(windowA, absA);
		byte[] wnafB = BigIntegerUtil.ToWnafSigns(windowB, absB);
		return CombineWnaf(pointsA, negatedA, wnafA, pointsB, negatedB, wnafB);
	}

	/// <summary>
	/// Multiplies one point by a, and the point mapped by ScalarSplitter.Materialize by b. Both
	/// share one width taken from the larger bit length, and the mapped table is built from infoA
	/// through PrecomputeWithCallback with the codec's Scope().
	/// </summary>
	internal static IPoint MultiplyWnafEndo(IPointCodec codec, IPoint point, Org.BouncyCastle.Math.BigInteger a, Org.BouncyCastle.Math.BigInteger b)
	{
		bool negativeA = a.cjlm() < 0;
		bool negativeB = b.cjlm() < 0;
		a = a.cjky();
		b = b.cjky();
		int width = BigIntegerUtil.GetWindowWidthFor(Math.Max(a.cjlc(), b.cjlc()), 8);
		StateBase2 infoA = BigIntegerUtil.PrecomputeWnaf(point, width, true);
		StateBase2 infoB = BigIntegerUtil.PrecomputeWithCallback(ScalarSplitter.Materialize(codec, point), codec.Scope(), infoA, true);
		int windowA = Math.Min(8, infoA.GetEndIndex());
		int windowB = Math.Min(8, infoB.GetEndIndex());
		IPoint[] pointsA = (negativeA ? infoA.GetSecondItems() : infoA.GetFirstItems());
		IPoint[] pointsB = (negativeB ? infoB.GetSecondItems() : infoB.GetFirstItems());
		IPoint[] negatedA = (negativeA ? infoA.GetFirstItems() : infoA.GetSecondItems());
		IPoint[] negatedB = (negativeB ? infoB.GetFirstItems() : infoB.GetSecondItems());
		byte[] wnafA = BigIntegerUtil.ToWnafSigns(windowA, a);
		byte[] wnafB = BigIntegerUtil.ToWnafSigns(windowB, b);
		return CombineWnaf(pointsA, negatedA, wnafA, pointsB, negatedB, wnafB);
	}

	/// <summary>
	/// Reads both digit arrays from the top position down, and positions past an array's end count
	/// as 0. Each digit is read as an sbyte and its table slot is |digit| &gt;&gt; 1, so digits 1,
	/// 3 and 5 map to slots 0, 1 and 2. A negative digit reads the negated table: -5 picks
	/// negatedA[2].
	/// </summary>
	private static IPoint CombineWnaf(IPoint[] pointsA, IPoint[] negatedA, byte[] wnafA, IPoint[] pointsB, IPoint[] negatedB, byte[] wnafB)
	{
		int length = Math.Max(wnafA.Length, wnafB.Length);
		int zeroes = 0;
		IPoint infinity = pointsA[0].accw().GetInfinity();
		IPoint result = infinity;
		for (int position = length - 1; position >= 0; position--)
		{
			int digitA = ((position >= wnafA.Length) ? 0 : ((sbyte)wnafA[position]));
			int digitB = ((position >= wnafB.Length) ? 0 : ((sbyte)wnafB[position]));
			if ((digitA | digitB) == 0)
			{
				zeroes++;
				continue;
			}
			IPoint sum = infinity;
			if (digitA != 0)
			{
				int magnitudeA = Math.Abs(digitA);
				IPoint[] tableA = ((digitA < 0) ? negatedA : pointsA);
				sum = sum.ldw(tableA[magnitudeA >> 1]);
			}
			if (digitB != 0)
			{
				int magnitudeB = Math.Abs(digitB);
				IPoint[] tableB = ((digitB < 0) ? negatedB : pointsB);
				sum = sum.ldw(tableB[magnitudeB >> 1]);
			}
			// Runs of all-zero positions are only counted. The count goes once to
			// result.ldw(zeroes) before the next nonzero sum is folded in with ldy, and once more
			// after the loop for trailing zeros.
			if (zeroes > 0)
			{
				result = result.ldw(zeroes);
				zeroes = 0;
			}
			result = result.ldy(sum);
		}
		if (zeroes > 0)
		{
			result = result.ldw(zeroes);
		}
		return result;
	}

	/// <summary>
	/// Each scalar is encoded separately: its sign goes into negatives, and its magnitude sets the
	/// window width, capped at 8. Its table and digit array are kept at the point's index so
	/// CombineMultiWnaf can pair them.
	/// </summary>
	internal static IPoint SumOfMultipliesWnaf(IPoint[] points, Org.BouncyCastle.Math.BigInteger[] scalars)
	{
		int count = points.Length;
		bool[] negatives = new bool[count];
		StateBase2[] infos = new StateBase2[count];
		byte[][] wnafs = new byte[count][];
		for (int i = 0; i < count; i++)
		{
			Org.BouncyCastle.Math.BigInteger scalar = scalars[i];
			negatives[i] = scalar.cjlm() < 0;
			scalar = scalar.cjky();
			int width = BigIntegerUtil.GetWindowWidthFor(scalar.cjlc(), 8);
			StateBase2 info = BigIntegerUtil.PrecomputeWnaf(points[i], width, true);
			int window = Math.Min(8, info.GetEndIndex());
			infos[i] = info;
			wnafs[i] = BigIntegerUtil.ToWnafSigns(window, scalar);
		}
		return CombineMultiWnaf(negatives, infos, wnafs);
	}

	/// <summary>
	/// Each scalar is reduced with cjlc(order), using the first point's curve order, then split
	/// into two parts stored side by side: scalar i fills parts[2i] and parts[2i+1]. Three points
	/// give six parts.
	/// </summary>
	internal static IPoint SumOfMultipliesEndo(IPoint[] points, Org.BouncyCastle.Math.BigInteger[] scalars, IValueSplitter splitter)
	{
		int count = points.Length;
		Org.BouncyCastle.Math.BigInteger[] parts = new Org.BouncyCastle.Math.BigInteger[count << 1];
		Org.BouncyCastle.Math.BigInteger order = points[0].accw().GetOrder();
		int i = 0;
		int partIndex = 0;
		for (; i < count; i++)
		{
			Org.BouncyCastle.Math.BigInteger[] split = splitter.SplitValue(scalars[i].cjlc(order));
			parts[partIndex++] = split[0];
			parts[partIndex++] = split[1];
		}
		if (splitter.IsScoped())
		{
			return MultiplyMultiEndo(splitter, points, parts);
		}
		// A non-scoped splitter expands each point into itself and its Materialize image, in the
		// same pairwise order as the parts, and sends them to the plain multi-point path.
		IPoint[] expanded = new IPoint[count << 1];
		int j = 0;
		int pointIndex = 0;
		for (; j < count; j++)
		{
			IPoint point = points[j];
			IPoint mapped = ScalarSplitter.Materialize(splitter, point);
			expanded[pointIndex++] = point;
			expanded[pointIndex++] = mapped;
		}
		return SumOfMultipliesWnaf(expanded, parts);
	}

	/// <summary>
	/// Expects two scalars per point, in the layout SumOfMultipliesEndo builds. For point i, entry
	/// 2i uses the point's own table and entry 2i+1 uses the mapped point's table, which is built
	/// from the first through the shared Scope(). Both use one width taken from the larger
	/// magnitude.
	/// </summary>
	internal static IPoint MultiplyMultiEndo(IPointCodec codec, IPoint[] points, Org.BouncyCastle.Math.BigInteger[] scalars)
	{
		int count = points.Length;
		int total = count << 1;
		bool[] negatives = new bool[total];
		StateBase2[] infos = new StateBase2[total];
		byte[][] wnafs = new byte[total][];
		BaseVisitor scope = codec.Scope();
		for (int i = 0; i < count; i++)
		{
			int first = i << 1;
			int second = first + 1;
			Org.BouncyCastle.Math.BigInteger a = scalars[first];
			negatives[first] = a.cjlm() < 0;
			a = a.cjky();
			Org.BouncyCastle.Math.BigInteger b = scalars[second];
			negatives[second] = b.cjlm() < 0;
			b = b.cjky();
			int width = BigIntegerUtil.GetWindowWidthFor(Math.Max(a.cjlc(), b.cjlc()), 8);
			IPoint point = points[i];
			StateBase2 infoA = BigIntegerUtil.PrecomputeWnaf(point, width, true);
			StateBase2 infoB = BigIntegerUtil.PrecomputeWithCallback(ScalarSplitter.Materialize(codec, point), scope, infoA, true);
			int windowA = Math.Min(8, infoA.GetEndIndex());
			int windowB = Math.Min(8, infoB.GetEndIndex());
			infos[first] = infoA;
			infos[second] = infoB;
			wnafs[first] = BigIntegerUtil.ToWnafSigns(windowA, a);
			wnafs[second] = BigIntegerUtil.ToWnafSigns(windowB, b);
		}
		return CombineMultiWnaf(negatives, infos, wnafs);
	}

	/// <summary>
	/// Uses the longest digit array's length and the curve of the first table entry for the
	/// starting infinity. At each position it sums the chosen table entries of every term whose
	/// digit is nonzero.
	/// </summary>
	private static IPoint CombineMultiWnaf(bool[] negatives, StateBase2[] infos, byte[][] wnafs)
	{
		int length = 0;
		int count = wnafs.Length;
		for (int i = 0; i < count; i++)
		{
			length = Math.Max(length, wnafs[i].Length);
		}
		IPoint infinity = infos[0].GetFirstItems()[0].accw().GetInfinity();
		IPoint result = infinity;
		int zeroes = 0;
		for (int position = length - 1; position >= 0; position--)
		{
			IPoint sum = infinity;
			for (int j = 0; j < count; j++)
			{
				byte[] wnaf = wnafs[j];
				int digit = ((position >= wnaf.Length) ? 0 : ((sbyte)wnaf[position]));
				if (digit != 0)
				{
					int magnitude = Math.Abs(digit);
					StateBase2 info = infos[j];
					// The first table is chosen when the digit's sign matches the scalar's sign.
					// Digit 3 on a nonnegative scalar and digit -3 on a negative scalar both read
					// GetFirstItems()[1].
					IPoint[] table = ((digit < 0 == negatives[j]) ? info.GetFirstItems() : info.GetSecondItems());
					sum = sum.ldw(table[magnitude >> 1]);
				}
			}
			// When no term contributed, sum is still the infinity object, and the position joins
			// the zero run, which is handled as in CombineWnaf.
			if (sum == infinity)
			{
				zeroes++;
				continue;
			}
			if (zeroes > 0)
			{
				result = result.ldw(zeroes);
				zeroes = 0;
			}
			result = result.ldy(sum);
		}
		if (zeroes > 0)
		{
			result = result.ldw(zeroes);
		}
		return result;
	}

	/// <summary>
	/// Throws when either scalar is longer than the curve's bit length. When the two ResultCache
	/// states report different widths, each product is computed with SecureRandomSource.Multiply
	/// and the two are joined with ldw.
	/// </summary>
	private static IPoint MultiplyFixedComb(IPoint p, Org.BouncyCastle.Math.BigInteger a, IPoint q, Org.BouncyCastle.Math.BigInteger b)
	{
		Curve curve = p.accw();
		int bitLength = ResultCache.GetBitLength(curve);
		if (a.cjlc() > bitLength || b.cjlc() > bitLength)
		{
			throw new InvalidOperationException(StringTable.xjd(-301853192));
		}
		CellBindingState firstState = ResultCache.LoadResult(p);
		CellBindingState secondState = ResultCache.LoadResult(q);
		int width = firstState.GetIndex();
		int otherWidth = secondState.GetIndex();
		if (width != otherWidth)
		{
			SecureRandomSource multiplier = new SecureRandomSource();
			IPoint first = multiplier.Multiply(p, a);
			IPoint second = multiplier.Multiply(q, b);
			return first.ldw(second);
		}
		int combWidth = width;
		// teeth is the bit length divided by the width, rounded up, and fullBits pads to whole
		// groups. For example, 256 bits at width 5 give 52 teeth and 260 bits.
		int teeth = (bitLength + combWidth - 1) / combWidth;
		int fullBits = teeth * combWidth;
		uint[] firstBits = BinaryArrayEncoder.avrm(fullBits, a);
		uint[] secondBits = BinaryArrayEncoder.avrm(fullBits, b);
		IPoint result = curve.GetInfinity();
		ICurveMultiplier firstTable = firstState.GetFormat();
		ICurveMultiplier secondTable = secondState.GetFormat();
		for (int column = 1; column <= teeth; column++)
		{
			uint firstDigit = 0u;
			uint secondDigit = 0u;
			// Each column visits width bits spaced teeth apart, starting at fullBits - column.
			// With 260 bits and 52 teeth, column 1 reads bits 259, 207, 155, 103 and 51. bit >> 5
			// picks the 32-bit word that holds the bit.
			for (int bit = fullBits - column; bit >= 0; bit -= teeth)
			{
				uint firstWord = firstBits[bit >> 5] >> bit;
				firstDigit ^= firstWord >> 1;
				firstDigit <<= 1;
				firstDigit ^= firstWord;
				uint secondWord = secondBits[bit >> 5] >> bit;
				secondDigit ^= secondWord >> 1;
				secondDigit <<= 1;
				secondDigit ^= secondWord;
			}
			IPoint firstPoint = firstTable.Item((int)firstDigit);
			IPoint secondPoint = secondTable.Item((int)secondDigit);
			IPoint sum = firstPoint.ldw(secondPoint);
			result = result.ldy(sum);
		}
		// Both states' GetTransform values are added with ldw before returning.
		return result.ldw(firstState.GetTransform()).ldw(secondState.GetTransform());
	}
}
