/// <summary>
/// Wraps a single double, passing fixed codes 5 and 15 to its base.
/// </summary>
internal sealed class DoubleValueNode:NameBase3{private double value;public DoubleValueNode(double value):base(5,15){this.value=value;}public double GetValue(){return value;}}
