/// <summary>
/// Seven numbered font variants, Variant0 through Variant6; Variant0 is the default zero value.
/// </summary>
internal enum FontVariant
{
  Variant0,
  Variant1,
  Variant2,
  Variant3,
  Variant4,
  Variant5,
  Variant6,
}
