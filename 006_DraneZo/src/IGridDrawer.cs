/*
 * Adds integer rectangle drawing and per-cell value drawing to ApplyContext.
 */
using DraneZo;
internal interface IGridDrawer : ApplyContext
{
void DrawRect(int x, int y, int width, int height);
void DrawCell(int row, int column, int value);
}
