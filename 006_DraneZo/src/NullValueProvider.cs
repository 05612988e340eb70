#nullable disable

/// <summary>
/// Dispatcher whose no-argument call always yields null.
/// </summary>
internal sealed class NullValueProvider : ArgumentDispatcher
{
  public static NullValueProvider Default;

  public override object CallNone() => (object) null;
}
