/// <summary>
/// A Pair6 fixed to codes 3 and 19 that also carries a double factor.
/// </summary>
internal sealed class ScaleFactor:Pair6 {
private readonly double factor;
public ScaleFactor(double value):base(3,19) {
factor=value;
}
public double GetFactor() {
return factor;
}
}
