/// <summary>
/// Resolves a token whose Int16 value is 35 by looking up its label in the subclass's registry, and
/// throws an exception from CreateIdent when the label is absent; every other token goes to the
/// base parser.
/// </summary>
internal abstract class LookupResolverBase2 : SymbolTokenParser
{
  public abstract Registry2<CssValue3> GetRegistry();
  public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
  {
    if (token.GetInt16() == 35)
    {
      Registry2<CssValue3> registry = this.GetRegistry();
      CssValue3 value = registry.Lookup(token.GetLabel());
      if (value == null)
      {
        throw PropertyHandlerBase.CreateIdent(token.GetLabel());
      }

      return value;
    }

    return base.ComputeValue(token, engine);
  }
}
