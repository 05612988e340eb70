/// <summary>
/// Cell record whose coordinates, row and column indexes and two orientation flags are fixed at
/// construction, plus one selection flag that can change later.
/// </summary>
internal sealed class GridCell
{
 private readonly int rowIndex;
 private readonly int colIndex;
 private readonly int startX;
 private readonly int startY;
 private readonly bool isHorizontal;
 private readonly bool isVertical;
 /// <summary>
 /// The only mutable field; false until SetIsSelected is called.
 /// </summary>
 private bool isSelected;
 
 /// <summary>
 /// Parameter order is x, y, then row, col, which differs from the field declaration order.
 /// </summary>
 internal GridCell( int x, int y,
  int row, int col, bool horizontal, bool vertical)
 {
  startX = x;
  startY = y;
  rowIndex = row;
  colIndex = col;
  isHorizontal = horizontal;
  isVertical = vertical;
 }
 public /* getter */ int GetStartX() 
 { 
  return startX;      
 }
 public /* getter */ int GetStartY() 
 { 
  return startY; 
 }
 public /* getter */ int GetRowIndex() 
 { 
  return rowIndex;      
 }
 public /* getter */ int GetColIndex() { return colIndex; }
 
 public /* getter */ bool GetIsHorizontal() { return isHorizontal; }
 public /* getter */ bool GetIsVertical() { return isVertical; }
 public /* getter */ bool GetIsSelected() { return isSelected; }
 public /* setter */ void SetIsSelected( bool value) { isSelected = value; } 
}
