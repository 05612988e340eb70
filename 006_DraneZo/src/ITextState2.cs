/*
 * Deep-copyable, cloneable, disposable text state with getter and setter pairs for font size,
 * character and word spacing, horizontal scale, font, rendering mode, leading, rise and an object
 * tag, plus foreground and background matrices and a Blend that takes and returns a matrix.
 */
using System;


using DraneZo.Text;

internal interface ITextState2 : IDeepCopyable, IStreamHandler, ICloneable, IDisposable {
  double GetFontSize   ( ) ; 
  void SetFontSize   ( double size ) ; 
  double GetCharSpacing   ( ) ; 
  void SetCharSpacing  ( double spacing ) ; 
  double GetHorizontalScale ( ) ; 
  void SetHorizontalScale ( double scale ) ; 
  IDocumentAccessor GetFont ( ) ; 
  void SetFont ( IDocumentAccessor font ) ; 
  double GetWordSpacing ( ) ; 
  void SetWordSpacing ( double spacing ) ; 
  TextRenderingMode GetRenderingMode ( ) ; 
  void SetRenderingMode ( TextRenderingMode mode ) ; 
  double GetLeading ( ) ; 
  void SetLeading ( double leading ) ; 
  double GetRise ( ) ; 
  void SetRise  ( double rise) ; 
  IAffineMatrix GetForeground ( ) ; 
  IAffineMatrix GetBackground ( ) ; 
  /// <summary>
  /// The tag is typed as object, so readers cast it to use it.
  /// </summary>
  object GetTag (                          ) ; 
  void SetTag                    ( object tag                  ) ; 
  IAffineMatrix Blend        ( IAffineMatrix matrix) ; 
}
