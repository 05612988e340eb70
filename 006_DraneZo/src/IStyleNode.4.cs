/// <summary>
/// Gets and sets a style declaration and gives the element that owns it.
/// </summary>
internal interface IStyleNode : IStyleOwner
{
    StyleDeclaration GetStyle();
    void SetStyle(StyleDeclaration style);
    ElementNode GetOwner();
}
