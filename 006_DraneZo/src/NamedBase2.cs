/// <summary>
/// Named base that derives from spg; subclasses supply GetName.
/// </summary>
internal abstract class NamedBase2 : spg {
  internal abstract string GetName();
}
