/// <summary>
/// Compute ignores left and returns right; the other override adds amount into source's indexed
/// total and flags that index.
/// </summary>
internal sealed class ArithmeticOperation : MathOperation
{
		public override double Compute(double left, double right)
		{
			double result = right;
			return result;
		}

		public override void __ndbde4f62aadf69d7542208ca(ItemSource source, int index, double amount)
		{
			ref double total = ref source.czbh[index];
			total += amount;
			source.czbi[index] = true;
		}
}
