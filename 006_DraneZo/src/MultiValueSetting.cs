/*
 * Resolve starts from the key and applies its checks in order, so a later match overrides an
 * earlier one: a raw value found in knownValues is kept, and one special value is replaced by a
 * property text.
 */
using System.Collections;


internal sealed class MultiValueSetting : ModelBase
{
  private string knownValues = StringDecoder2.GetString(1580680643);
  public ArrayList splitValues = new ArrayList();

  public MultiValueSetting(string value, ReportElement element)
  {
    rawValue = value;
    target = element;
    isActive = true;
    key = StringDecoder2.GetString(1580680687);
  }

  public override void Resolve()
  {
    resolvedValue = key;
    if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + rawValue + StringDecoder2.GetString(1580709144), true))
      resolvedValue = rawValue;
    if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
      resolvedValue = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580680673));
    // Only raw values that contain a decoded marker are split on '%'. Trimmed, non-empty pieces
    // that ParseIntegerRounded accepts are added, and splitValues is never cleared, so repeated
    // calls append again.
    if (!UtilityHelpers.Contains(rawValue, StringDecoder2.GetString(1580711229), true))
      return;
    foreach (string str in UtilityHelpers.SplitWithDelimiters(rawValue, new char[1]{ '%' }))
    {
      if (str.Trim().Length > 0 && ValueConverter5.ParseIntegerRounded(str.Trim()) != int.MinValue)
        splitValues.Add((object) str.Trim());
    }
  }

  public override void __nf63639a1497252807e5ada94(ReportElement element)
  {
  }
}
