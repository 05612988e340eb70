/*
 * Mutable marker record that pairs a PointF location with a caption.
 */
using System.Drawing;

sealed class MarkerInfo {
  public PointF Location;
  public string Caption;
}
