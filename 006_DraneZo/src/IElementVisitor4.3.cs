/// <summary>
/// Visitor with one object-returning Visit overload for each of the thirteen types ElementNode1
/// through ElementNode13. The compile-time type of the node argument selects which overload runs.
/// </summary>
internal interface IElementVisitor4 {
    object Visit(ElementNode1 node);
    object Visit(ElementNode2 node);
    object Visit(ElementNode3 node);
    object Visit(ElementNode4 node);
    object Visit(ElementNode5 node);
    object Visit(ElementNode6 node);
    object Visit(ElementNode7 node);
    object Visit(ElementNode8 node);
    object Visit(ElementNode9 node);
    object Visit(ElementNode10 node);
    object Visit(ElementNode11 node);
    object Visit(ElementNode12 node);
    object Visit(ElementNode13 node);
}
