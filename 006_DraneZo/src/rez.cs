/*
 * Parses a property of up to two keyword tokens, each computed by the base parser, and accepts a
 * pair only in one combination. The static registry and the initial value supply its defaults.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class
#nullable disable
DisplayRule : NamedValueParser
{
  /// <summary>
  /// Filled once in the static constructor with three Palette entries, shared by all instances and
  /// returned by the overridden registry accessor.
  /// </summary>
  private static readonly Registry2<CssValue3> defaults;

  static DisplayRule()
  {
    DisplayRule.defaults = new Registry2<CssValue3>();
    DisplayRule.defaults.fauj(StringDecoder2.GetString(1580689186), ValueCatalog.Palette.agbs);
    DisplayRule.defaults.fauj(StringDecoder2.GetString(1580671650), ValueCatalog.Palette.afzz);
    DisplayRule.defaults.fauj(StringDecoder2.GetString(1580410926), ValueCatalog.Palette.agqu);
  }

  public override string GetKeyName()
  {
    return (string) StringDecoder2.GetString(1580379292);
  }

  public override ValueKind2 GetValueType() => (ValueKind2) 136;

  public override CssValue3 GetInitialValue() => (CssValue3) ValueCatalog.Palette.agbs;

  public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() => DisplayRule.defaults;

  public override bool __n9d64a99af659c8417d6daca9() => false;

  public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
  {
    // More than two tokens are rejected before any of them is computed.
    IList<IMeasurement> items = TokenSplitter.dlsn(measurement);
    if (SequenceHelpers.Count<IMeasurement>(items) > 2)
      throw CharUtils.InvalidValue(measurement.GetInt16());
    CssValue3[] values = items.Select<IMeasurement, CssValue3>(item => base.ComputeValue(item, engine)).ToArray<CssValue3>();
    if (values.Length == 2)
    {
      // A pair is valid only if one value is agqu and the other is agbs or afzz; two agqu values
      // leave other null and fall through to the throw.
      if (values.Any<CssValue3>(v => v == (CssValue3) ValueCatalog.Palette.agqu))
      {
        CssValue3 other = values.FirstOrDefault<CssValue3>(v => v != (CssValue3) ValueCatalog.Palette.agqu);
        if (other != (CssValue3) null && (other == (CssValue3) ValueCatalog.Palette.agbs || other == (CssValue3) ValueCatalog.Palette.afzz))
          return (CssValue3) new CssValueList(values);
      }
      throw CharUtils.InvalidValue(measurement.GetInt16());
    }
    // A single token passes through without any keyword check.
    return (CssValue3) new CssValueList(values);
  }
}
