/*
 * Contract for setting an arc's start angle, sweep angle and direction, then reading its rwy end
 * point.
 */
#nullable disable
internal interface IArcSegment
{
  void SetStartAngle(double p0);

  void SetSweepAngle(double p0);

  void SetClockwise(bool p0);

  rwy GetEndPoint();
}
