/// <summary>
/// Supplies a wlv host through its single GetHost method.
/// </summary>
internal interface IHostProvider
{
    wlv GetHost();
}
