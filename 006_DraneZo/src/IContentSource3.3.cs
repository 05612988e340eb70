/// <summary>
/// Gives access to a ytl source, with HasSource reporting whether one is present.
/// </summary>
internal interface IContentSource3
{
  ytl GetSource();
  bool HasSource();
}
