/// <summary>
/// Property value with type code 21 holding a reflected method, exposed both typed and as object
/// through GetValue5 and SetValue3.
/// </summary>
internal sealed class MethodReferenceValue : PropertyValue
{
  private System.Reflection.MethodBase method;

  public MethodReferenceValue()
    : base(21)
  {
  }

  public System.Reflection.MethodBase Method() => this.method;

  public void SetMethod(System.Reflection.MethodBase value) => this.method = value;

  /// <summary>
  /// Throws NullReferenceException when no method is set.
  /// </summary>
  public System.IntPtr FunctionPointer() => this.Method().MethodHandle.GetFunctionPointer();

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetValue5() => (object) this.Method();

  [System.Runtime.CompilerServices.SpecialName]
  public override void SetValue3(object value)
  {
    this.SetMethod((System.Reflection.MethodBase) value);
  }

  public override PropertyValue CopyFrom(PropertyValue source)
  {
    // jys is copied before the type check, so a source whose jyq() is not 21 has already changed
    // this value when ArgumentOutOfRangeException is thrown.
    this.jys(source.jyr());
    if (source.jyq() != (short) 21)
      throw new System.ArgumentOutOfRangeException();
    this.SetMethod(((MethodReferenceValue) source).Method());
    return (PropertyValue) this;
  }

  public override PropertyValue Clone()
  {
    // The copy shares the same MethodBase instance.
    MethodReferenceValue copy = new MethodReferenceValue();
    copy.SetMethod(this.method);
    copy.jys(this.jyr());
    return (PropertyValue) copy;
  }
}
