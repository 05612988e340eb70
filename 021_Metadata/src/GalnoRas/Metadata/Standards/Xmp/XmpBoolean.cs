/*
 * Wraps a boolean XMP value and renders it with the invariant culture, so the output doesn't
 * depend on the current locale.
 */
namespace GalnoRas.Metadata.Standards.Xmp;

using System;
using System.Globalization;

public sealed class XmpBoolean : XmpValueBase
{
  public bool Value
  {
    get
    {
      return this.ToStruct<bool>(false);
    }
  }

  /// <summary>
  /// Rejects null or empty text. Otherwise it uses bool.TryParse, which accepts true or false in
  /// any letter case, and any other text throws the exception built by CreateException.
  /// </summary>
  private static bool ParseValue(string text)
  {
    ArgumentGuard.ThrowIfNullOrEmpty(text, StringTable.GetTagName(-510266934));
    bool value;
    if (bool.TryParse(text, out value))
      return value;
    throw XmpValueBase.CreateException();
  }

  public override string GetXmpRepresentation()
  {
    return this.Value.ToString((IFormatProvider) CultureInfo.InvariantCulture);
  }
}
