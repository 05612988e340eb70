/// <summary>
/// Exposes a JsValueKind2 kind and a ColorValue colour through two separate getters.
/// </summary>
internal interface IColorSource
{
    JsValueKind2 GetKind();
    ColorValue GetColor();
}
