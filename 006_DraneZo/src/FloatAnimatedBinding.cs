/// <summary>
/// Exposes a FloatAnimated as a read-write base value and a read-only animated value. It uses the
/// same property-name ids as AnimatedLengthBinding, but wraps plain floats instead of converting
/// references.
/// </summary>
internal sealed class FloatAnimatedBinding : ElementBinding<FloatAnimated> {
  public FloatAnimatedBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880876126);
  }
  protected override void RegisterMembers(AttributeRegistry<FloatAnimated>.Builder builder) {
    builder.AddProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new System.Func<FloatAnimated, ScriptValue2>(GetBaseVal), new System.Action<FloatAnimated, ScriptValue2>(SetBaseVal));
    builder.AddProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new System.Func<FloatAnimated, ScriptValue2>(GetAnimVal), (System.Action<FloatAnimated, ScriptValue2>)null);
  }
  private ScriptValue2 GetBaseVal(FloatAnimated animated) {
    // The float is boxed so that WrapValue receives its object form.
    return WrapValue((object)animated.BaseVal);
  }
  private void SetBaseVal(FloatAnimated animated, ScriptValue2 value) {
    // ChangeType parses numeric strings and narrows doubles to float, so 2.5 stays 2.5. A null
    // value throws InvalidCastException, and unparsable text throws FormatException.
    animated.BaseVal = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
  }
  private ScriptValue2 GetAnimVal(FloatAnimated animated) {
    return WrapValue((object)animated.AnimVal);
  }
}
