/*
 * Disposable zoom contract whose float scale and float-pair bounds can each be read and written.
 */
#nullable disable
using System;

namespace DraneZo;

internal interface IZoomable : dqz, zrs, IDisposable
{
  float GetScale();

  void SetScale(float arg0);

  Tuple<float, float> GetBounds();

  void SetBounds(Tuple<float, float> arg0);
}
