/// <summary>
/// Abstract rule that tests whether it matches a document host and, when applied to one, yields an
/// lhh result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal abstract class StyleRule {
  public abstract bool Matches(IDocumentHost host);
  public abstract lhh Apply(IDocumentHost host);
}
