/// <summary>
/// A config node whose clone is a fresh instance and whose family name comes from one fixed
/// string-table entry.
/// </summary>
sealed class NamedFontFamily : ConfigNode2
{
  internal override ConfigNode2 CloneTyped() => (ConfigNode2) new NamedFontFamily();

  internal static string GetBaseFamilyName()
  {
    return StringTable5.Lookup(-844423551);
  }

  internal override string __n16eab3381e3b27ffdec9deab() => NamedFontFamily.GetBaseFamilyName();
}
