/// <summary>
/// Dashed render option with a fixed title and the Dashed image kind.
/// </summary>
internal sealed class VersionOption : DashedRenderBase
{
  internal override string Title() => StringDecoder2.GetString(1580697593);

  internal override ImageKind2 CreateRenderer() => ImageKind2.Dashed;
}
