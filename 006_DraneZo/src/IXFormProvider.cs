/// <summary>
/// Shares its five base interfaces with IXImageProvider and adds a GetXForm declared new.
/// </summary>
interface IXFormProvider : ndc, cxd, axw, ann, cby
{
    
    new DraneZo.XForm GetXForm();
}
