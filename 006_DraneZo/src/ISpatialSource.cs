/*
 * Disposable observable exposing its bounds and an array of double coordinates.
 */
using System;

#nullable disable
internal interface ISpatialSource : ObservableBase, IDisposable
{
  IImageSurface GetBounds();

  double[] GetCoordinates();
}
