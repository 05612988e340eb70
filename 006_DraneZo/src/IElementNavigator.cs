/// <summary>
/// Script-visible navigation over an element's siblings and element children, with each member
/// bound to its DOM-style script name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
interface IElementNavigator {
  /// <summary>
  /// The 2 suffix keeps these names apart from the unbound FirstElementChild, LastElementChild and
  /// ChildElementCount in IElementContainer. Scripts still see firstElementChild, lastElementChild
  /// and childElementCount.
  /// </summary>
  [BindingName("firstElementChild")] [ExecutionHint] DomElement FirstElementChild2 { get; }
  [BindingName("lastElementChild")] [ExecutionHint] DomElement LastElementChild2 { get; }
  [BindingName("previousElementSibling")] DomElement PreviousElementSibling { get; }
  [BindingName("nextElementSibling")] DomElement NextElementSibling { get; }
  [BindingName("childElementCount")] int ChildElementCount2 { get; }
}
