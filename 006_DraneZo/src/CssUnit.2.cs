/// <summary>
/// Units a CSS value can carry, numbered 0 to 23 by declaration order; None is 0, so
/// default(CssUnit) means no unit.
/// </summary>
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
