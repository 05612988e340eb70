/*
 * Disposable rendering context with integer width and height, float x and y scales, paint and
 * palette, a color setter, area copy and fill, operation application and brush creation.
 */
using System;
using System.Drawing;
internal interface IRenderContext2 : IDisposable  {
  int GetWidth () ; 
  int GetHeight () ; 
  float GetScaleX () ; 
  float GetScaleY () ; 
  IBrushSource GetPaint () ; 
  Color[] GetPalette () ; 
  FontMeasurement GetState () ; 
  void SetColor ( Color color ) ; 
  /// <summary>
  /// CopyArea takes source and target rectangles plus another context as its third argument.
  /// </summary>
  void CopyArea ( Rectangle source, Rectangle target, IRenderContext2 context ) ; 
  void FillArea ( Rectangle area, ITypedResource resource ) ; 
  void Apply ( IRenderOperation operation            ) ; 
  /// <summary>
  /// Brush creation takes two unnamed boolean choices.
  /// </summary>
  IBrush CreateBrush ( bool first, bool second       ) ; 
}
