/// <summary>
/// bfb extension with a gettable and settable cqv fill style and an associated ElementNode.
/// </summary>
internal interface IFillable : bfb
{
    cqv GetFillStyle();
    void SetFillStyle(cqv style);
    ElementNode GetElement();
}
