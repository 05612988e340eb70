/*
 * Disposable, cloneable page source with an enabled flag; WithPage returns a source for another
 * canvas.
 */
using System;


internal interface PageSource : IDisposable
{
  PageSource Clone();

  IGraphicsCanvas2 GetPage();

  Document3 GetResources();

  bool IsEnabled();

  void SetEnabled(bool p0);

  PageSource WithPage(IGraphicsCanvas2 p0);
}
