internal sealed class BinaryLogRule : ISampleReader {
	public BinaryLogRule() {
	}
	public double ComputeWeightedSum(double[] values, int count) {
		// Change of base gives log base 2 of values[0] only, so 8 yields 3.
		return System.Math.Log(values[0]) / System.Math.Log(2d);
	}
	public bool HasSample(int argumentCount) {
		// Only a single argument matches, the one value read above.
		return argumentCount == 1;
	}
	public string GetDisplayText() {
		return StringTable.GetString2(-231374531);
	}
}
