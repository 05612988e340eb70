/// <summary>
/// A config element whose clone is a fresh instance and whose family name is one fixed string-table
/// entry. It reports twelve supported names: nine from the string table and three supplied by other
/// types. The array is rebuilt on each call.
/// </summary>
sealed class StandardFontFamily : BaseElement2
{
  internal override ConfigNode2 Clone() => (ConfigNode2) new StandardFontFamily();

  internal static string GetSansFamilyName() => StringTable5.Lookup(-844419223);

  internal override string __n16eab3381e3b27ffdec9deab() => StandardFontFamily.GetSansFamilyName();

  internal override string[] GetSupportedNames()
  {
    return new string[12]
    {
      StringTable5.Lookup(-845027075),
      StringTable5.Lookup(-844710302),
      StringTable5.Lookup(-845004152),
      StringTable5.Lookup(-845016507),
      StringTable5.Lookup(-844425042),
      StringTable5.Lookup(-844705360),
      EmbeddedImage.GetTypeName(),
      StringTable5.Lookup(-844912100),
      ProviderDescriptor.GetDisplayName(),
      ScriptSettings.GetDefaultName(),
      StringTable5.Lookup(-844711529),
      StringTable5.Lookup(-844942965)
    };
  }
}
