/// <summary>
/// Binds an HttpSession to an IBrowserWindow, on top of the members inherited from odq.
/// </summary>
internal interface IBinder : odq
{
    IBrowserWindow Bind(HttpSession session);
}
