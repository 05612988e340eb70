/*
 * Unit tags from None through kHz, covering length, percentage, angle, time and frequency; None is
 * the zero default.
 */
#nullable disable
internal enum CssUnit
{
  None,
  Percent,
  EM,
  EX,
  PX,
  GD,
  REM,
  VW,
  VH,
  VM,
  CH,
  MM,
  CM,
  IN,
  PT,
  PC,
  DEG,
  GRAD,
  RAD,
  TURN,
  MS,
  S,
  Hz,
  kHz,
}
