/*
 * ISampleReader whose weighted sum ignores its inputs and returns a new random number in [0, 1).
 * Only index 0 counts as a sample.
 */
using Aspose.Diagram;

using System;

internal sealed class RandomHelper : ISampleReader {

    public RandomHelper() {
    }

    public double ComputeWeightedSum(double[] samples, int count) {
        return new Random().NextDouble();
    }

    public bool HasSample(int index) {
        return 0.Equals(index);
    }

    public string GetLabel() {
        return StringTable.GetString2(-231397485);
    }
}
