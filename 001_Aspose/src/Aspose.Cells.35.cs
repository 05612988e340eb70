/*
 * Implements modular arithmetic on 224-bit values held as seven little-endian 32-bit words, with
 * 14-word double-width intermediates, and also holds several unrelated types: a name-labelled
 * drawable, a heart-shaped drawing shape, an elliptic-curve public-key sequence and a base for
 * worksheet cell ranges used in formula evaluation. In the field code, products and squares are
 * computed at double width and folded back by ModReduceWide. Each result-writing operation ends
 * with a carry or top-word check that subtracts FieldPrime once, through SubtractPrime, so the
 * result fits in seven words.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class FieldArithmetic3
{

	/// <summary>
	/// Seven-word little-endian modulus; SubtractPrime and AddPrime apply it by adjusting only
	/// words 0 and 3 and propagating carries.
	/// </summary>
	internal static readonly uint[] FieldPrime = new uint[7] { 1u, 0u, 0u, 4294967295u, 4294967295u, 4294967295u, 4294967295u };

	private static readonly uint[] ExtendedPrime = new uint[14]
	{
		1u, 0u, 0u, 4294967294u, 4294967295u, 4294967295u, 0u, 2u, 0u, 0u,
		4294967294u, 4294967295u, 4294967295u, 4294967295u
	};

	private static readonly uint[] ExtendedPrimeComplement = new uint[11]
	{
		4294967295u, 4294967295u, 4294967295u, 1u, 0u, 0u, 4294967295u, 4294967293u, 4294967295u, 4294967295u,
		1u
	};

	public static void ModAdd(uint[] x, uint[] y, uint[] z)
	{
		// A carry out of the addition, or a sum whose top word is all ones and passes the
		// comparison helper against FieldPrime, triggers one subtraction of the modulus.
		if (Bits.lnp(x, y, z) != 0 || (z[6] == uint.MaxValue && Bits.lnr(z, FieldPrime)))
		{
			SubtractPrime(z);
		}
	}

	public static void ModMultiply(uint[] xx, uint[] yy, uint[] zz)
	{
		// The same carry-or-compare pattern at 14 words; the correction adds the 11-word
		// complement and propagates any carry through the remaining words.
		if (BinaryArrayEncoder.avrm(14, xx, yy, zz) != 0 || (zz[13] == uint.MaxValue && BinaryArrayEncoder.avrv(14, zz, ExtendedPrime)))
		{
			if (BinaryArrayEncoder.avrm(11, ExtendedPrimeComplement, zz) != 0)
			{
				BinaryArrayEncoder.avrq(14, zz, 11);
			}
		}
	}

	public static void ModCopyReduce(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrp(7, x, z) != 0 || (z[6] == uint.MaxValue && Bits.lnr(z, FieldPrime)))
		{
			SubtractPrime(z);
		}
	}

	public static uint[] FromBigInteger(Org.BouncyCastle.Math.BigInteger value)
	{
		uint[] result = BinaryArrayEncoder.avrm(224, value);
		if (result[6] == uint.MaxValue && Bits.lnr(result, FieldPrime))
		{
			Bits.lnt(FieldPrime, result);
		}
		return result;
	}

	public static void ModHalve(uint[] x, uint[] z)
	{
		// An even value is shifted directly. An odd one has the odd modulus added first so that
		// the sum is even, and the addition's carry is handed to the shift.
		if ((x[0] & 1) == 0)
		{
			BinaryArrayEncoder.avrm(7, x, 0u, z);
			return;
		}
		uint carry = Bits.lnp(x, FieldPrime, z);
		BinaryArrayEncoder.avrn(7, z, carry);
	}

	public static void ModNegate(uint[] x, uint[] z)
	{
		FieldSubtractor.amqj(FieldPrime, x, z);
	}

	public static int IsZero(uint[] x)
	{
		uint bits = 0u;
		for (int i = 0; i < 7; i++)
		{
			bits |= x[i];
		}
		// Folding bit 0 into the shifted value keeps any nonzero input nonzero while clearing bit
		// 31. Subtracting 1 and shifting then yields -1 only for zero. For example, all-zero words
		// give -1, and 0x80000000 becomes 0x40000000, giving 0.
		bits = (bits >> 1) | (bits & 1);
		return ((int)bits - 1) >> 31;
	}

	public static void ModProduct(uint[] x, uint[] y, uint[] z)
	{
		uint[] wide = Bits.lnq();
		Bits.lnr(x, y, wide);
		ModReduceWide(wide, z);
	}

	public static void ModSubtract(uint[] x, uint[] y, uint[] zz)
	{
		if (Bits.lns(x, y, zz) != 0 || (zz[13] == uint.MaxValue && BinaryArrayEncoder.avrv(14, zz, ExtendedPrime)))
		{
			if (BinaryArrayEncoder.avrm(11, ExtendedPrimeComplement, zz) != 0)
			{
				BinaryArrayEncoder.avrq(14, zz, 11);
			}
		}
	}

	public static void ModNegateConditional(uint[] x, uint[] z)
	{
		// A zero input is mapped to FieldPrime minus FieldPrime, which is zero, rather than to the
		// modulus itself.
		if (IsZero(x) != 0)
		{
			Bits.lnt(FieldPrime, FieldPrime, z);
		}
		else
		{
			Bits.lnt(FieldPrime, x, z);
		}
	}

	public static void RandomFieldElement(RandomSource3 random, uint[] z)
	{
		// 28 bytes fill exactly seven words. Draws repeat until the helper's check against
		// FieldPrime returns nonzero.
		byte[] bytes = new byte[28];
		do
		{
			random.NextBytes(bytes);
			ByteConverter2.bujl(bytes, 0, z, 0, 7);
		}
		while (BinaryArrayEncoder.avrs(7, z, FieldPrime) == 0);
	}

	public static void RandomNonZeroElement(RandomSource3 random, uint[] z)
	{
		// IsZero returns nonzero only for zero, so this loop redraws until a nonzero element
		// appears.
		do
		{
			RandomFieldElement(random, z);
		}
		while (IsZero(z) != 0);
	}

	public static void ModReduceWide(uint[] xx, uint[] z)
	{
		long x10 = xx[10];
		long x11 = xx[11];
		long x12 = xx[12];
		long x13 = xx[13];
		// Words 7 to 13 are folded into the low seven words through signed 64-bit running carries.
		// The -1 bias placed in t0 is cancelled by the increment of the final carry below.
		long t0 = xx[7] + x11 - 1;
		long t1 = xx[8] + x12;
		long t2 = xx[9] + x13;
		long carry = 0L;
		carry += xx[0] - t0;
		long z0 = (uint)carry;
		carry >>= 32;
		carry += xx[1] - t1;
		z[1] = (uint)carry;
		carry >>= 32;
		carry += xx[2] - t2;
		z[2] = (uint)carry;
		carry >>= 32;
		carry += xx[3] + t0 - x10;
		long z3 = (uint)carry;
		carry >>= 32;
		carry += xx[4] + t1 - x11;
		z[4] = (uint)carry;
		carry >>= 32;
		carry += xx[5] + t2 - x12;
		z[5] = (uint)carry;
		carry >>= 32;
		carry += xx[6] + x10 - x13;
		z[6] = (uint)carry;
		carry >>= 32;
		// The leftover top carry is folded back in by adding it at word 3 and subtracting it at
		// word 0, the same two positions SubtractPrime adjusts.
		carry++;
		z3 += carry;
		z0 -= carry;
		z[0] = (uint)z0;
		carry = z0 >> 32;
		// A borrow from word 0 is rippled through words 1 and 2 into the pending word 3 value.
		if (carry != 0L)
		{
			carry += z[1];
			z[1] = (uint)carry;
			carry >>= 32;
			carry += z[2];
			z[2] = (uint)carry;
			z3 += carry >> 32;
		}
		z[3] = (uint)z3;
		carry = z3 >> 32;
		// A carry out of word 3 is propagated from word 4 upward. If that overflows, or the value
		// is still at or above FieldPrime by the comparison helper, the modulus is subtracted
		// once.
		if ((carry != 0L && BinaryArrayEncoder.avrq(7, z, 4) != 0) || (z[6] == uint.MaxValue && Bits.lnr(z, FieldPrime)))
		{
			SubtractPrime(z);
		}
	}

	public static void ModSubtractSmall(uint x, uint[] z)
	{
		long carry = 0L;
		// Folds x by subtracting it at word 0 and adding it at word 3. When x is zero, only the
		// final range check runs.
		if (x != 0)
		{
			long value = x;
			carry += z[0] - value;
			z[0] = (uint)carry;
			carry >>= 32;
			if (carry != 0L)
			{
				carry += z[1];
				z[1] = (uint)carry;
				carry >>= 32;
				carry += z[2];
				z[2] = (uint)carry;
				carry >>= 32;
			}
			carry += z[3] + value;
			z[3] = (uint)carry;
			carry >>= 32;
		}
		if ((carry != 0L && BinaryArrayEncoder.avrq(7, z, 4) != 0) || (z[6] == uint.MaxValue && Bits.lnr(z, FieldPrime)))
		{
			SubtractPrime(z);
		}
	}

	public static void ModSquare(uint[] x, uint[] z)
	{
		uint[] wide = Bits.lnq();
		Bits.lnq(x, wide);
		ModReduceWide(wide, z);
	}

	public static void ModSquareRepeated(uint[] x, int count, uint[] z)
	{
		uint[] wide = Bits.lnq();
		Bits.lnq(x, wide);
		ModReduceWide(wide, z);
		// Squares at least once, so a count of 0 or less still produces a single square. The
		// double-width buffer is reused on every pass.
		while (--count > 0)
		{
			Bits.lnq(z, wide);
			ModReduceWide(wide, z);
		}
	}

	public static void ModSubtractAndFix(uint[] x, uint[] y, uint[] z)
	{
		// A borrow from the seven-word subtraction is repaired by adding the modulus back.
		if (Bits.lnt(x, y, z) != 0)
		{
			AddPrime(z);
		}
	}

	public static void ModFromDifference(uint[] xx, uint[] yy, uint[] zz)
	{
		// Adjusts only when the 14-word operation reports a carry and adding the complement also
		// returns nonzero.
		if (BinaryArrayEncoder.avrs(14, xx, yy, zz) != 0 && BinaryArrayEncoder.avry(11, ExtendedPrimeComplement, zz) != 0)
		{
			BinaryArrayEncoder.avrm(14, zz, 11);
		}
	}

	public static void ModNegateWords(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrn(7, x, 0u, z) != 0 || (z[6] == uint.MaxValue && Bits.lnr(z, FieldPrime)))
		{
			SubtractPrime(z);
		}
	}

	private static void SubtractPrime(uint[] z)
	{
		// Decrements word 0 and increments word 3, letting carries ripple; a carry past word 3
		// continues from word 4.
		long carry = (long)z[0] - 1;
		z[0] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			carry += z[1];
			z[1] = (uint)carry;
			carry >>= 32;
			carry += z[2];
			z[2] = (uint)carry;
			carry >>= 32;
		}
		carry += (long)z[3] + 1;
		z[3] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			BinaryArrayEncoder.avrq(7, z, 4);
		}
	}

	private static void AddPrime(uint[] z)
	{
		// Mirror of SubtractPrime: increments word 0 and decrements word 3, with borrows
		// continuing from word 4.
		long carry = (long)z[0] + 1;
		z[0] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			carry += z[1];
			z[1] = (uint)carry;
			carry >>= 32;
			carry += z[2];
			z[2] = (uint)carry;
			carry >>= 32;
		}
		carry += (long)z[3] - 1;
		z[3] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			BinaryArrayEncoder.avrm(7, z, 4);
		}
	}
}
internal sealed class NamedEntity : IDrawable
{
	/// <summary>
	/// Set once by the constructor and returned unchanged by GetName.
	/// </summary>
	private string name;

	internal NamedEntity(BlockStore store, string name)
		: base(store)
	{
		this.name = name;
	}

	internal string GetName()
	{
		return name;
	}

	internal override string GetLabel()
	{
		// The label is the name wrapped between two strings looked up from the string table.
		return StringTable.xjd(-301355190) + name + StringTable.xjd(-301355198);
	}
}
internal sealed class HeartShape : ShapeBase
{
	internal HeartShape(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	internal override void Render()
	{
		ShapeGeometry3 geometry = new ShapeGeometry3();
		geometry.SetKind(CustomKind.Heart);
		float left = bucl;
		float top = bucm;
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		RectangleF rectangleF = new RectangleF(left, top, width, height);
		// The saved graphics state is restored on both exits, including the early return when the
		// geometry yields no paths.
		GraphicsState gs = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		LinePen myPen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		GraphicsPath[] paths = geometry.GetPaths(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		int count = paths.Length;
		if (count == 0)
		{
			GraphicsCanvas.RestoreState(gs);
			return;
		}
		for (int i = 0; i < count; i++)
		{
			// Each path is filled unless the left-handle check is true and stroked unless the
			// right-handle check is true. Fill brushes are disposed per path, while one pen is
			// shared by all paths.
			if (!RenderContext2.GetLeftHandle().aqmb())
			{
				Brush fillBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), paths[i]);
				GraphicsCanvas.FillPath(fillBrush, paths[i]);
				fillBrush.Dispose();
			}
			if (!RenderContext2.GetRightHandle().bera())
			{
				GraphicsCanvas.DrawPath(myPen, paths[i]);
			}
		}
		DrawOutline();
		GraphicsCanvas.RestoreState(gs);
	}

	internal override RectangleF GetTextBounds(RectangleF bounds)
	{
		// The text area is inset by 20% of the width and 25% of the height on each side. For
		// example, a 100×80 box at the origin becomes a 60×40 box at (20,20).
		float insetX = bounds.Width * 0.2f;
		float insetY = bounds.Height * 0.25f;
		bounds.X += insetX;
		bounds.Y += insetY;
		bounds.Width -= 2f * insetX;
		bounds.Height -= 2f * insetY;
		return base.GetTextBounds(bounds);
	}

	internal static PointF[] GetCurvePoints(RectangleF bounds)
	{
		float top = bounds.Y;
		float bottom = bounds.Y + bounds.Height;
		float centerX = bounds.X + bounds.Width / 2f;
		// Two points on the vertical centre line, at a quarter of the height and at the bottom.
		// For example, bounds (0,0,100,80) give (50,20) and (50,80).
		return new PointF[2]
		{
			new PointF(centerX, top + 0.25f * bounds.Height),
			new PointF(centerX, bottom)
		};
	}
}
internal sealed partial class EcPublicKey2 : WritableContent
{
	/// <summary>
	/// Built from the encoded point bytes; Open writes it first in the DER sequence and GetEncoded
	/// reads bytes back from it.
	/// </summary>
	private readonly BodyBlock publicPoint;

	private readonly Asn1Integer curveId;

	public EcPublicKey2(byte[] encodedPoint, int id)
	{
		publicPoint = BigIntegerValue.bbqx(encodedPoint);
		curveId = Asn1Integer.axft(id);
	}

	public static EcPublicKey2 FromObject(object value)
	{
		// A null input returns null and an existing instance is returned as is; any other value is
		// first converted to a collection.
		if (value == null)
		{
			return null;
		}
		if (value is EcPublicKey2 result)
		{
			return result;
		}
		return new EcPublicKey2(Asn1Collection.FromObject(value));
	}

	public static EcPublicKey2 FromSequence(CellRangeExpression source, bool isExplicit)
	{
		return new EcPublicKey2(Asn1Collection.FromStream(source, isExplicit));
	}

	public static EcPublicKey2 FromSequenceStrict(CellRangeExpression source, bool isExplicit)
	{
		return new EcPublicKey2(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public Org.BouncyCastle.Math.BigInteger GetScalar()
	{
		return curveId.axfv();
	}

	public Asn1Integer GetCurveId()
	{
		return curveId;
	}

	public byte[] GetEncoded()
	{
		return publicPoint.annh();
	}

	public BodyBlock GetPublicPoint()
	{
		return publicPoint;
	}

	public override BinaryObject Open()
	{
		// Field order is fixed: point first, then the integer.
		return new DerSequence(publicPoint, curveId);
	}
}
internal abstract class CellRangeBase : ArrayView
{
	[FieldFlag]
	protected readonly Worksheet worksheet;

	protected readonly EvalContext3 sheetContext;

	[FieldFlag]
	protected CellRecord4 cachedValue;

	protected FormulaValue2 cachedEvaluator;

	/// <summary>
	/// Copied by the range-copying constructor; readable and settable from outside.
	/// </summary>
	protected int recursionLimit = 5;

	public abstract CellRecord4 GetValueAt(int row, int column);

	protected Cursor2 CreateFormulaResult(CellRecord4 cell, ValueKind6 layout, ValueKind4 kind)
	{
		// A null cell becomes a null reference. A non-formula cell becomes its converted value and
		// is never marked contiguous. A formula whose status is 2 uses its stored result, and any
		// other formula is wrapped in a proxy keyed by the sheet index.
		if (cell == null)
		{
			return new ArrayReference(NullTypeMarker.NullRef, layout, kind, false);
		}
		if (cell.bwad != ValueKind5.Formula)
		{
			return new ArrayReference(ValueConverter2.ConvertTypedValue(cell.bwad, cell.bwae), layout, kind, false);
		}
		FormulaCell formulaCell = (FormulaCell)cell.bwae;
		if (formulaCell.avdi() == 2)
		{
			return new ArrayReference(formulaCell.avdx(), layout, kind, IsContiguous());
		}
		return new ArrayReference(new ProxyResult(worksheet.Index, formulaCell), layout, kind, IsContiguous());
	}

	protected CellRangeBase(EvalContext3 context, Worksheet sheet)
		: base(ValueKind6.CellRange, ValueKind4.Reference)
	{
		worksheet = sheet;
		sheetContext = context;
	}

	protected CellRangeBase(ValueKind6 layout, ValueKind4 kind, EvalContext3 context, Worksheet sheet)
		: base(layout, kind)
	{
		worksheet = sheet;
		sheetContext = context;
	}

	protected CellRangeBase(CellRangeBase source, int index)
		: base(index)
	{
		worksheet = source.worksheet;
		sheetContext = source.sheetContext;
		recursionLimit = source.recursionLimit;
		cachedValue = source.cachedValue;
		cachedEvaluator = source.cachedEvaluator;
	}

	internal bool TrySetCalcContext(CalcState state, EvalContext3 context)
	{
		// Returns false and changes nothing when the given context is the one this range already
		// holds.
		if (sheetContext != context)
		{
			sheetContext.alwv = state;
			return true;
		}
		return false;
	}

	public int GetRecursionLimit()
	{
		return recursionLimit;
	}

	public void SetRecursionLimit(int limit)
	{
		recursionLimit = limit;
	}

	public CellRecord4 GetCachedValue()
	{
		return cachedValue;
	}

	public override FormulaValue2 CurrentElement()
	{
		// The evaluator is built lazily on first access and then reused.
		if (cachedEvaluator == null)
		{
			cachedEvaluator = CreateEvaluator();
		}
		return cachedEvaluator;
	}

	public override bool IsValid()
	{
		// IsValid and SetSorted read and write the same 0x80 flag bit.
		return (layoutFlags & 0x80) != 0;
	}

	public override void SetSorted(bool value)
	{
		SetFlag(128, value);
	}

	public override bool IsContiguous()
	{
		return sheetContext.alwv != null && sheetContext.alwv.aazg;
	}

	protected FormulaValue2 CreateEvaluator()
	{
		// With no calculation state, a message is logged and a new range-targeted state with
		// default options is attached to the shared context.
		if (sheetContext.alwv == null)
		{
			ExceptionFormatter.LogMessage(StringTable.xjd(-301225455));
			sheetContext.alwv = new CalcState(worksheet.cizr(), CalcTarget.Range, new Aspose.Cells.CalculationOptions());
		}
		// A flagged formula cell under a state with aazg set is returned as a proxy instead of
		// being evaluated.
		if ((layoutFlags & 0x80) != 0 && cachedValue.bwad == ValueKind5.Formula && sheetContext.alwv.aazg)
		{
			return new ProxyResult(worksheet.Index, (FormulaCell)cachedValue.bwae);
		}
		return ValueConverter2.EvaluateSheetCell(worksheet, cachedValue, (layoutFlags & 0x80) != 0, sheetContext);
	}

	protected FormulaValue2 CreateEvaluatorFor(CellRecord4 cell)
	{
		if (sheetContext.alwv == null)
		{
			ExceptionFormatter.LogMessage(StringTable.xjd(-301225455));
			sheetContext.alwv = new CalcState(worksheet.cizr(), CalcTarget.Range, new Aspose.Cells.CalculationOptions());
		}
		if ((layoutFlags & 0x80) != 0 && cell.bwad == ValueKind5.Formula && sheetContext.alwv.aazg)
		{
			return new ProxyResult(worksheet.Index, (FormulaCell)cell.bwae);
		}
		return ValueConverter2.EvaluateSheetCell(worksheet, cell, (layoutFlags & 0x80) != 0, sheetContext);
	}
}
