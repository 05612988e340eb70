using System;

#nullable disable
internal static class KindConverter7
{
  /// <summary>
  /// All maps to null, and any value outside the four listed kinds throws ArgumentException.
  /// </summary>
  public static string ToText(ConfigItem2.ItemKind kind)
  {
    switch (kind)
    {
      case ConfigItem2.ItemKind.Property:
        return StringDecoder2.GetString(1580272207);
      case ConfigItem2.ItemKind.Event:
        return StringDecoder2.GetString(1580272217);
      case ConfigItem2.ItemKind.Method:
        return StringDecoder2.GetString(1580272232);
      case ConfigItem2.ItemKind.All:
        return (string) null;
      default:
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }
  }

  /// <summary>
  /// The comparison is exact and case-sensitive. On failure, kind is set to Property, so callers
  /// must check the return value.
  /// </summary>
  public static bool TryParse(string value, out ConfigItem2.ItemKind kind)
  {
    if (value == StringDecoder2.GetString(1580272207))
    {
      kind = ConfigItem2.ItemKind.Property;
      return true;
    }
    if (value == StringDecoder2.GetString(1580272217))
    {
      kind = ConfigItem2.ItemKind.Event;
      return true;
    }
    if (value == StringDecoder2.GetString(1580272232))
    {
      kind = ConfigItem2.ItemKind.Method;
      return true;
    }
    if (value == StringDecoder2.GetString(1580666726))
    {
      kind = ConfigItem2.ItemKind.All;
      return true;
    }
    kind = ConfigItem2.ItemKind.Property;
    return false;
  }

  /// <summary>
  /// Lowering uses the current culture, and a null value throws.
  /// </summary>
  public static bool TryParseIgnoreCase(string value, out ConfigItem2.ItemKind kind)
  {
    string lowered = value.ToLower();
    // The Property and Method keys here differ from the ones TryParse uses, while Event and All
    // use the same keys.
    if (lowered == StringDecoder2.GetString(1580272241))
    {
      kind = ConfigItem2.ItemKind.Property;
      return true;
    }
    if (lowered == StringDecoder2.GetString(1580272217))
    {
      kind = ConfigItem2.ItemKind.Event;
      return true;
    }
    if (lowered == StringDecoder2.GetString(1580272131))
    {
      kind = ConfigItem2.ItemKind.Method;
      return true;
    }
    if (lowered == StringDecoder2.GetString(1580666726))
    {
      kind = ConfigItem2.ItemKind.All;
      return true;
    }
    kind = ConfigItem2.ItemKind.Property;
    return false;
  }
}
