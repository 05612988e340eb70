/// <summary>
/// Script-visible element container that extends IElementNavigator with a children collection, the
/// first and last element child, a child count, and selector queries bound to querySelector and
/// querySelectorAll.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
interface IElementContainer : IElementNavigator {
  [BindingName("children")] ChildCollection Children { get; }
  /// <summary>
  /// These three members carry no binding name here. IElementNavigator binds its own
  /// FirstElementChild2, LastElementChild2 and ChildElementCount2 to the script names.
  /// </summary>
  DomElement FirstElementChild { get; }
  DomElement LastElementChild { get; }
  int ChildElementCount { get; }
  [BindingName("querySelector")] [ExecutionHint] DomElement QuerySelector(string selectors);
  [BindingName("querySelectorAll")] ElementList QuerySelectorAll(string selectors);
}
