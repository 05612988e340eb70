/*
 * Axis contract: minimum and step can be read and set, while maximum, unit, scale and format are
 * only read.
 */
#nullable disable
internal interface ICoordinateAxis
{
  fve GetUnit();

  double GetMinimum();

  void SetMinimum(double p0);

  double GetMaximum();

  yo GetScale();

  IMetricsProvider GetFormat();

  double GetStep();

  void SetStep(double p0);

  string ToString();
}
