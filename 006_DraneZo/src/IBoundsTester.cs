/*
 * Tries to get bounds, and may update the passed location and size by reference.
 */
using System.Drawing;

internal interface IBoundsTester
{
  bool TryGetBounds(ref PointF location, ref SizeF size);
}
