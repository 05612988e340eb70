/// <summary>
/// Visitor over layout content with one Visit overload per node type, nine in all.
/// </summary>
internal interface IVisitor7
{
void Visit(FormattedTextRun run);
void Visit(Paragraph paragraph);
void Visit(CanvasItem item);
void Visit(PageLinks links);
void Visit(LayoutState3 state);
void Visit(EmptyParagraph paragraph);
void Visit(FloatingShape shape);
void Visit(Hyperlink3 link);
void Visit(StyledRun run);
}
