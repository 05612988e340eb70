/// <summary>
/// Supplies a fixed decoded string as the default name to AutoNumberedName.
/// </summary>
internal sealed class PrefixedNameProvider : AutoNumberedName
{
  protected override string GetDefaultName() => StringDecoder2.GetString(1580680948);
}
