/*
 * Tagged register and unregister calls, each taking a scheme string and a URL string.
 */
#nullable disable
[lda]
[ptc]
internal interface IProtocolRegistry
{
  [odl("registerProtocolHandler")]
  void RegisterProtocolHandler(string scheme, string url);

  [odl("unregisterProtocolHandler")]
  void UnregisterProtocolHandler(string scheme, string url);
}
