/// <summary>
/// Abstract SystemException whose derived types must expose an object value through GetValue.
/// </summary>
internal abstract class ProxyException : System.SystemException {
  public abstract object GetValue();
}
