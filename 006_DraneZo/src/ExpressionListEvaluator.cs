/*
 * Resolves a list-valued property. The token is split into its items, and the base resolver runs
 * on each item in order, with the results collected into one ValueList.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class ExpressionListEvaluator : FunctionCallResolver
{
  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844955451);

  [SpecialName]
  public override ValueKind3 ValueKind() => (ValueKind3) 139;

  public override CssValue GetDefaultValue() => Registry6.Defaults.SharedValue;

  [SpecialName]
  public override bool IsOptional() => false;

  public override CssValue Resolve(
    Token4 child,
    ParseContext context)
  {
    Token4 childToReplace = (Token4) null;
    ValueList valueList = new ValueList();
    foreach (Token4 item in ExpressionParser3.SplitList(child))
    {
      childToReplace = item;
      CssValue resolved = base.Resolve(childToReplace, context);
      // Items that resolve to null are dropped. Three items with one unresolvable give a list of
      // two, and no resolvable items give an empty list, not null.
      if (resolved != (CssValue) null)
        valueList.Add(resolved);
    }
    return (CssValue) valueList;
  }
}
