/*
 * Array object that wraps one arbitrary value, returns it as its wrapped value and string form,
 * and routes key lookups either to the base array or by name. ToString needs a non-null value.
 */
#nullable disable

internal sealed class PropertyNode : ArrayObject
{
  private readonly object value;

  public PropertyNode(Context6 context, object value)
    : base(context)
  {
    this.value = value;
  }

  public override object GetWrappedValue() => this.value;

  public override string ToString() => this.value.ToString();

  public override ValueDescriptor ResolveValue(ScriptValue2 key)
  {
    // When exan accepts the result of gaps for the key, the base array lookup is used. Otherwise
    // the key's string form goes to the string overload.
    return BigNumberHelper.exan(Checks.gaps(key)) ? base.ResolveValue(key) : this.ResolveValue(key.ToString());
  }
}
