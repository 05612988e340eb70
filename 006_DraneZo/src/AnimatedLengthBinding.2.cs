/// <summary>
/// Exposes an SvgLengthAnimated as two properties: a read-write base value and a read-only animated
/// value. Their names use the same string-table ids as FloatAnimatedBinding. Both getters turn an
/// ElementReference into a script value through ValueConverter with this binding's context.
/// </summary>
internal sealed class AnimatedLengthBinding : ElementBinding<SvgLengthAnimated> {
  public AnimatedLengthBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880876011);
  }
  protected override void RegisterMembers(AttributeRegistry<SvgLengthAnimated>.Builder builder) {
    builder.AddProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new System.Func<SvgLengthAnimated, ScriptValue2>(GetBaseVal), new System.Action<SvgLengthAnimated, ScriptValue2>(SetBaseVal));
    builder.AddProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new System.Func<SvgLengthAnimated, ScriptValue2>(GetAnimVal), (System.Action<SvgLengthAnimated, ScriptValue2>)null);
  }
  private ScriptValue2 GetBaseVal(SvgLengthAnimated length) {
    ElementReference reference = length.BaseVal;
    // A missing reference yields null instead of going through ValueConverter.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
  private void SetBaseVal(SvgLengthAnimated length, ScriptValue2 value) {
    // The cast throws InvalidCastException when the script value's object is not an
    // ItemCollection.
    length.BaseVal = (ItemCollection)value.ToObject();
  }
  private ScriptValue2 GetAnimVal(SvgLengthAnimated length) {
    ElementReference reference = length.AnimVal;
    // This is the same null check as GetBaseVal, applied to the animated value.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
}
