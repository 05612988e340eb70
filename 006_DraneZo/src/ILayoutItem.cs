/*
 * Mutable layout entry with integer position, grid column and row, an ITextStyle2 border, a float
 * offset and scale, and nested child items of the same interface. Each of these is a getter and
 * setter pair, so callers can change any of them in place.
 */
using System.Collections.Generic;

internal interface ILayoutItem
{
  int GetX();

  void SetX(int x);

  int GetY();

  void SetY(int y);

  List<ILayoutItem> GetItems();

  void SetItems(List<ILayoutItem> items);

  int GetColumn();

  void SetColumn(int column);

  int GetRow();

  void SetRow(int row);

  ITextStyle2 GetBorder();

  void SetBorder(ITextStyle2 border);

  float GetOffset();

  void SetOffset(float offset);

  float GetScale();

  void SetScale(float scale);
}
