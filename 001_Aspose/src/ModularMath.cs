/// <summary>
/// Multiplies or squares 12-word operands into a 24-word result. Each operand is split into 6-word
/// halves, and the low and high half products are placed at offsets 0 and 12. A cross term built
/// from the differences of the halves is then added or subtracted.
/// </summary>
internal static class ModularMath
{
	public static void Multiply(uint[] x, uint[] y, uint[] product)
	{
		kbc.bwuf(x, y, product);
		kbc.bwud(x, 6, y, 6, product, 12);
		uint carry = kbc.bwuc(product, 6, product, 12);
		uint middle = carry + kbc.bwuc(product, 0, product, 6, 0U);
		carry += kbc.bwuc(product, 18, product, 12, middle);
		uint[] diffX = kbc.bwuc();
		uint[] diffY = kbc.bwuc();
		// The two difference calls return differing values exactly when the cross product has to
		// be subtracted rather than added.
		bool negative = kbc.bwuc(x, 6, x, 0, diffX, 0) != kbc.bwuc(y, 6, y, 0, diffY, 0);
		uint[] cross = kbc.bwud();
		kbc.bwuf(diffX, diffY, cross);
		carry += (uint)(negative ? (int)BinaryArrayEncoder.avrm(12, cross, 0, product, 6) : BinaryArrayEncoder.avrt(12, cross, 0, product, 6));
		BinaryArrayEncoder.avro(24, carry, product, 18);
	}

	public static void Square(uint[] x, uint[] result)
	{
		kbc.bwue(x, result);
		kbc.bwue(x, 6, result, 12);
		uint carry = kbc.bwuc(result, 6, result, 12);
		uint middle = carry + kbc.bwuc(result, 0, result, 6, 0U);
		carry += kbc.bwuc(result, 18, result, 12, middle);
		uint[] diff = kbc.bwuc();
		kbc.bwuc(x, 6, x, 0, diff, 0);
		uint[] cross = kbc.bwud();
		kbc.bwue(diff, cross);
		carry += (uint)BinaryArrayEncoder.avrt(12, cross, 0, result, 6);
		BinaryArrayEncoder.avro(24, carry, result, 18);
	}
}
