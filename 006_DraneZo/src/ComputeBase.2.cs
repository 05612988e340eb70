/// <summary>
/// Abstract base that pairs a two-argument double calculation with an Apply step taking a target,
/// an index and a value.
/// </summary>
internal abstract class ComputeBase {
  public abstract double Compute(double x, double y);
  public abstract void Apply(blc target, int index, double value);
}
