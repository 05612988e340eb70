/*
 * Read-write integer counter contract with a double minimum, an integer maximum, a step and an
 * active flag.
 */
#nullable disable
internal interface ICounterRange
{
  double GetMinimum();

  double GetMinimum(MetricKey p0);

  int GetMaximum();

  bool IsActive();

  int GetValue();

  int GetValue(MetricKey p0);

  void SetValue(int p0);

  int GetStep();
}
