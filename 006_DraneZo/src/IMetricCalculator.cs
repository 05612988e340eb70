#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
/// <summary>
/// Measures a ComponentHost3 as a double and maps one IPoint3Source to a normalized one.
/// </summary>
internal interface IMetricCalculator {
    double Measure(ComponentHost3 p0);
    IPoint3Source Normalize(IPoint3Source p0);
}
