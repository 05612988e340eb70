/// <summary>
/// Sets a property on a page element from a uint or a CharCode code, each optionally with an affine
/// transform; the form that takes a jk value also has a separate default variant.
/// </summary>
internal interface IPropertySetter {
    void SetProperty(IPageElement2 element, uint code);
    void SetProperty(IPageElement2 element, uint code, AffineTransform transform);
    void SetProperty(IPageElement2 element, CharCode code);
    void SetProperty(IPageElement2 element, CharCode code, AffineTransform transform);
    void SetProperty(IPageElement2 element, CharCode code, jk value, AffineTransform transform);
    void SetPropertyDefault(IPageElement2 element, CharCode code, jk value, AffineTransform transform);
}
