/// <summary>
/// Supplies a fixed decoded string as this ColorSpecifier's color prefix.
/// </summary>
internal sealed class DisplayNameSource : ColorSpecifier
{
  protected override string GetColorPrefix() => StringDecoder2.GetString(1580692327);
}
