/// <summary>
/// Render item that combines the output device, operator and graphic-group contracts and adds
/// access to an XImage.
/// </summary>
internal interface IRenderItem : IOutputDevice, IOperatorItem, IPageElements, pok, IGraphicGroup
{
    DraneZo.XImage GetImage();
}
