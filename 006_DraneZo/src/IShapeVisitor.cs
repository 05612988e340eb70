/// <summary>
/// Visitor with nine Visit overloads, one for each shape type from TextStyle2 to AnchoredTextRun,
/// chosen by overload resolution on the argument type.
/// </summary>
internal interface IShapeVisitor {
void Visit(TextStyle2 p0);
void Visit(SectionBlock p0);
void Visit(SortableElement p0);
void Visit(PageBox p0);
void Visit(ItemList6 p0);
void Visit(PathShape2 p0);
void Visit(FrameBlock p0);
void Visit(LinkRun p0);
void Visit(AnchoredTextRun p0);
}
