/*
 * Holds four double edges, left, top, right and bottom, each with its own getter and setter, on
 * top of a mutable node list.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAxisRange : IMutableNodeList, IStreamObject, IEnumerable<IStreamObject>, IEnumerable, DocumentContext
{
  double GetLeft();

  void SetLeft(double value);

  double GetTop();

  void SetTop(double value);

  double GetRight();

  void SetRight(double value);

  double GetBottom();

  void SetBottom(double value);
}
