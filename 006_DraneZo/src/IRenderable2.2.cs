/*
 * Disposable, editable and styled element with visible and locked flags, each readable and
 * settable.
 */
using System;


using System.Drawing.Drawing2D;
using System.Drawing.Imaging;




internal interface IRenderable2 : IEditTarget, IRenderStyle, IDisposable {
  bool IsVisible () ; 
  void SetVisible2 ( bool visible ) ; 
  bool IsLocked  () ; 
  void SetLocked  ( bool locked ) ; 
}
