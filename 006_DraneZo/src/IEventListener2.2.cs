/// <summary>
/// Handler receiving an element reference together with a CSS style declaration.
/// </summary>
internal interface IEventListener2 {
    void Handle(ElementRef element, CssStyleDeclaration style);
}
