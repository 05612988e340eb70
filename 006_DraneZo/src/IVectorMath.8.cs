/// <summary>
/// Combine returns a Value built from two inputs; Apply takes two inputs and a result Value.
/// </summary>
internal interface IVectorMath {
  Value Combine(Value left, Value right);
  void Apply(Value first, Value second, Value result);
}
