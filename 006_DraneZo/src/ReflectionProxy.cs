/// <summary>
/// Exposes one dynamic member, identified by index 589990625, on top of DynamicMemberBase. GetFlags
/// returns a TargetMethodBinding for that index, and Invoke answers it with the text built by
/// ComposeText. Every other index goes to the base class. ComposeText folds sixteen decoded strings
/// together, left to right, through fifteen nested StringOps.ahhf calls.
/// </summary>
internal sealed  class ReflectionProxy: DynamicMemberBase
{
  
  public ReflectionProxy()
  {
    ReflectionProxy.InitializeInternal(this);
  }

  
  /// <summary>
  /// Empty hook that the constructor calls on the new instance.
  /// </summary>
  protected static void InitializeInternal(ReflectionProxy _dynProxy)
  {
  }

  
  public string ComposeText()
  {
    return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579398407), StringDecoder2.GetString(1579386518)), StringDecoder2.GetString(1579386371)), StringDecoder2.GetString(1579400237)), StringDecoder2.GetString(1579385024)), StringDecoder2.GetString(1579400417)), StringDecoder2.GetString(1579400438)), StringDecoder2.GetString(1579385059)), StringDecoder2.GetString(1579400337)), StringDecoder2.GetString(1579398494)), StringDecoder2.GetString(1579386371)), StringDecoder2.GetString(1579400237)), StringDecoder2.GetString(1579385024)), StringDecoder2.GetString(1579400417)), StringDecoder2.GetString(1579398494)), StringDecoder2.GetString(1579384991));
  }

  
  public override object GetFlags(string methodName, int idx, bool generateParamNames, bool includePropNames, bool includePropTypes)
  {
    if (idx == 589990625)
      return (object) new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
    return base.GetFlags(methodName, idx, generateParamNames, includePropNames, includePropTypes);
  }

  
  public override object Invoke(string name, int idx, object[] values)
  {
    if (idx == 589990625)
      return (object) this.ComposeText();
    return base.Invoke(name, idx, values);
  }
}
