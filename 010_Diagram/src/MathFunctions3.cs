/*
 * A sample reader that returns the natural log of the first value, ignoring count, and accepts
 * only a count of exactly 1.
 */
using System;

internal sealed class MathFunctions3 : ISampleReader {

  public MathFunctions3() {
  }

  public double ComputeWeightedSum(double[] values, int count) {
    return Math.Log(values[0]);
  }

  public bool HasSample(int count) {
    return count == 1;
  }

  public string Label() {
    return StringTable.GetString2(-231361443);
  }
}
