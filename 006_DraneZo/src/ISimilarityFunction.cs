/// <summary>
/// Measures two double values and returns a double result.
/// </summary>
internal interface ISimilarityFunction {
    double Measure(double first, double second);
}
