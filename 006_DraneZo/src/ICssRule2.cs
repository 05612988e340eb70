/// <summary>
/// Script-visible CSS style rule that extends ICssRule with the rule's selector text and style
/// declaration, bound as selectorText and style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSStyleRule")]
[ElementType(ElementKind.Interface)]
interface ICssRule2 : ICssRule {
  [BindingName("selectorText")] string SelectorText { get; }
  [BindingName("style")] ICSSStyleDeclaration Style { get; }
}
