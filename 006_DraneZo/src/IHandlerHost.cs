/*
 * Holds a settable aaq handler and exposes an lnm value.
 */
#nullable disable
internal interface IHandlerHost
{
  void SetHandler(aaq p0);

  aaq GetHandler();

  lnm GetTracker();
}
