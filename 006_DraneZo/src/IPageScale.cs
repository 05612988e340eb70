/*
 * Disposable container layer with a scale that can be read and written and an origin held as a
 * pair of floats.
 */
using System;

interface IPageScale : IContainer , ILayer , IDisposable {
  float Scale();
  void Scale(float value);
  Tuple<float, float> Origin();
  void SetOrigin(Tuple<float, float> origin);
}
