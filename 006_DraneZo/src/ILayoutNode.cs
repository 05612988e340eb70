/*
 * Layout tree node: int offset and length, a child list of the same interface, level and order, a
 * text style, and float width and height, each with a getter and setter.
 */
using System.Collections.Generic;

internal interface ILayoutNode
{
  int GetOffset();

  void SetOffset(int offset);

  int GetLength();

  void SetLength(int length);

  List<ILayoutNode> GetChildren();

  void SetChildren(List<ILayoutNode> children);

  int GetLevel();

  void SetLevel(int level);

  int GetOrder();

  void SetOrder(int order);

  ITextMetrics GetStyle();

  void SetStyle(ITextMetrics style);

  float GetWidth();

  void SetWidth(float width);

  float GetHeight();

  void SetHeight(float height);
}
