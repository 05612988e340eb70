/*
 * Text layout that appends strings or ints, inserts text at an index with an optional point, sets
 * bounds per index and returns a map from int keys to rectangle lists.
 */
using System.Collections.Generic;

using System.Drawing;

internal interface ITextLayout2 {
  void Append ( string text                       ) ; 
  void Append ( int value                        ) ; 
  void Insert ( int index, string text           ) ; 
  /// <summary>
  /// This overload adds a PointF position ahead of the index and text.
  /// </summary>
  void Insert ( PointF position, int index, string text) ; 
  void SetBounds ( int index, RectangleF bounds                  ) ; 
  IDictionary<int, List< RectangleF>> GetLineMap            (                            ) ; 
}
