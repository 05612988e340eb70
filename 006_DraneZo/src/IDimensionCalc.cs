/// <summary>
/// Measures a Dimension as a double and normalizes a point source.
/// </summary>
interface IDimensionCalc {
  double Measure(Dimension dimension);
  IPointSource Normalize(IPointSource point);
}
