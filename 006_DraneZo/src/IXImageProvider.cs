/// <summary>
/// Shares its five base interfaces with IXFormProvider and adds a GetXImage declared new.
/// </summary>
interface IXImageProvider : ndc, cxd, axw, ann, cby
{
    new DraneZo.XImage GetXImage();
}
