/*
 * Resolves a measurement to a CSS value by keyword lookup in a subclass registry when its Int16
 * code is 35. Otherwise it defers to the base reader.
 */
using System;
internal abstract class LookupResolverBase : FloatPairReader
{
  public abstract Registry2<CssValue3> GetRegistry();

  public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
  {
    if (measurement.GetInt16() != 35)
      return base.ComputeValue(measurement, engine);
    Registry2<CssValue3> registry = this.GetRegistry();
    // The label is lowercased invariantly, so the lookup ignores case.
    CssValue3 value = registry.Find(measurement.GetLabel().ToLowerInvariant());
    // An unknown keyword throws the exception built by CreateIdent from the original label.
    if (value == null)
      throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
    return value;
  }
}
