/*
 * Returns b percent of the root mean square of two values from a.ajyz(): b=50 with 3 and 4 gives
 * 0.5·3.54≈1.77.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed class MagnitudeScaler : qtw {
  protected override dmr ComputeScale(baj a, double b)
  {
    double num = b / 100.0;
    double num4 = Math.Pow(a.ajyz().dmlv().bciq(ut.abzt), 2.0);
    double num6 = Math.Pow(a.ajyz().dmlx().bciq(ut.abzt), 2.0);
    return che.asxr(num * (Math.Sqrt(num4 + num6) / Math.Sqrt(2.0)));
  }
}
