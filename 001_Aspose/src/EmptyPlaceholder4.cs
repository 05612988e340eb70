/// <summary>
/// Class with only a public parameterless constructor, and no state or behavior.
/// </summary>
internal sealed class EmptyPlaceholder4
{
  public EmptyPlaceholder4()
  {
  }
}
