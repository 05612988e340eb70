/*
 * Splits an ImageFrame's rectangle into an even grid and adds each cell as a GraphicsPath2 to the
 * state, row by row. Column count comes from GetRowCount and row count from GetSampleWidth. For
 * example, start (0,0), end (100,50), 4 and 2 give eight 25x25 cells, which take colors 0 through
 * 7 in order.
 */
using System.Drawing;

#nullable disable

internal sealed class GridCellLayout : GuardedOperation
{
  protected override void Execute()
  {
    ImageFrame frame = this.GetContext() as ImageFrame;
    float width = frame.GetEndPoint().X - frame.GetStartPoint().X;
    float y1 = frame.GetEndPoint().Y;
    float y2 = frame.GetStartPoint().Y;
    float cellWidth = width / (float) frame.GetRowCount();
    float cellHeight = (y1 - y2) / (float) frame.GetSampleWidth();
    int colorIndex = 0;
    for (int row = 0; row < frame.GetSampleWidth(); ++row)
    {
      for (int column = 0; column < frame.GetRowCount(); ++column)
      {
        float x = frame.GetStartPoint().X + (float) column * cellWidth;
        float y = frame.GetStartPoint().Y + (float) row * cellHeight;
        GraphicsPath2 cell = GraphicsPath2.FromRectangle(new RectangleF(x, y, cellWidth, cellHeight));
        // With indices present, a palette from the state is indexed through them. If that palette
        // is null, the cell gets no stroke paint and colorIndex does not advance.
        if (frame.GetIndices() != null)
        {
          if (this.GetState().bcri().gqyy() != null)
            cell.SetStrokePaint(new SolidFillBrush(this.GetState().bcri().gqyy()[frame.GetIndices()[colorIndex++]]));
        }
        else
          cell.SetStrokePaint(new SolidFillBrush(ColorValue9.FromDrawingColor(frame.GetPalette()[colorIndex++])));
        this.GetState().__n58e73a33f98dd035696287e7(cell);
      }
    }
  }
}
