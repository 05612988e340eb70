/// <summary>
/// Converts between highlighting modes and their decoded string names. ModeToName and ParseMode
/// share the same five string keys, so each named mode round-trips through its name.
/// </summary>
internal sealed class HighlightingModes
{
  public static string ModeToName(DraneZo.Annotations.HighlightingMode mode)
  {
    switch (mode)
    {
      case DraneZo.Annotations.HighlightingMode.None:
        return StringDecoder2.GetString(1580565994);
      case DraneZo.Annotations.HighlightingMode.Invert:
        return StringDecoder2.GetString(1580727643);
      case DraneZo.Annotations.HighlightingMode.Outline:
        return StringDecoder2.GetString(1580565986);
      case DraneZo.Annotations.HighlightingMode.Push:
        return StringDecoder2.GetString(1580727666);
      case DraneZo.Annotations.HighlightingMode.Toggle:
        return StringDecoder2.GetString(1580565898);
      default:
        // Any value outside the five listed modes, such as an integer cast to the enum, throws
        // instead of producing a name.
        throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
    }
  }

  public static DraneZo.Annotations.HighlightingMode ParseMode(string name)
  {
    if (name == StringDecoder2.GetString(1580565994))
      return DraneZo.Annotations.HighlightingMode.None;
    if (name == StringDecoder2.GetString(1580727643))
      return DraneZo.Annotations.HighlightingMode.Invert;
    if (name == StringDecoder2.GetString(1580565986))
      return DraneZo.Annotations.HighlightingMode.Outline;
    if (name == StringDecoder2.GetString(1580727666))
      return DraneZo.Annotations.HighlightingMode.Push;
    // An unrecognised name, including null, falls back to Invert instead of throwing. Parsing is
    // lenient while ModeToName is strict.
    return !(name == StringDecoder2.GetString(1580565898)) ? DraneZo.Annotations.HighlightingMode.Invert : DraneZo.Annotations.HighlightingMode.Toggle;
  }
}
