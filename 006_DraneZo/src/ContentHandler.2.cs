/*
 * RuleBase subtype that keeps IndexOf and SetContent abstract, so each concrete subclass must
 * supply both.
 */
#nullable disable
internal abstract class ContentHandler : RuleBase
{
  public abstract override int IndexOf(string name);

  public abstract override void SetContent(IGraphicsContext2 context);
}
