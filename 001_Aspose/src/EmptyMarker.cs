/// <summary>
/// A sealed class with no fields or members beyond its public parameterless constructor.
/// </summary>
internal sealed class EmptyMarker
{
  public EmptyMarker()
  {
  }
}
