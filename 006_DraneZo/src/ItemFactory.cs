/// <summary>
/// Parses text into an IPathBuilder4 through the inherited Resolve.
/// </summary>
internal sealed class ItemFactory : ParserBase2<IPathBuilder4>
{
  protected override IPathBuilder4 ParseValue(Canvas canvas, string text) => this.Resolve(canvas, text);
}
