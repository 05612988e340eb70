/*
 * Extends ApplyContext with calls that add sections, rows and cells, and one that closes a path.
 */
using DraneZo.Tagged;

internal interface IElementBuilder : ApplyContext
{
void AddSection(Point2D3 l);
void AddRow(Point2D2 l);
void AddCell(Transform2D c);
void ClosePath();
}
