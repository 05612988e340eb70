/// <summary>
/// Abstract unit converter: subclasses report whether a ResolutionUnit applies and compute a double
/// from source to target unit.
/// </summary>
internal abstract class EasingBase
{
    public abstract bool CanApply(ResolutionUnit unit);
    public abstract double Compute(double value, ResolutionUnit from, ResolutionUnit to);
}
