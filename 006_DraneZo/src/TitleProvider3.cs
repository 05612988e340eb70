/// <summary>
/// Supplies a fixed decoded string as the default name for auto-numbered names.
/// </summary>
internal sealed  class TitleProvider3: AutoNumberedName
{
  protected override string GetDefaultName()
  {
    return StringDecoder2.GetString(1580680740);
  }
}
