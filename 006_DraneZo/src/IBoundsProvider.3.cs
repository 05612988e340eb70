/*
 * Optional bounds: HasBounds reports whether bounds exist, and GetBounds returns them as a
 * RectangleF.
 */
using System.Drawing;
internal interface IBoundsProvider {
  bool HasBounds();
  RectangleF GetBounds();
}
