/*
 * Keyed source that also exposes a pen and an IDoubleValue brush.
 */
#nullable disable
internal interface IGraphicsState3 : IKeyedSource
{
  dxs GetPen();

  IDoubleValue GetBrush();
}
