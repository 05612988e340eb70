/// <summary>
/// Anything that can be attached to a DraneZo.Page.
/// </summary>
internal interface IPageAttachable
{
    void AttachPage(DraneZo.Page p0);
}
