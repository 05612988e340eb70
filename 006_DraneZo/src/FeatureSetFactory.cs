/*
 * Builds three fixed lists of components, each a new ItemCollection2 filled with fresh instances
 * in a set order. The methods are virtual, so a subclass can supply other lists. The default list
 * holds eleven entries, including two RepeatingAction instances, one built with false and one with
 * true, and two pairs of TargetFilterRule and FillRuleHandler.
 */
#nullable enable
internal class FeatureSetFactory
{
  public virtual ItemCollection2 CreateDefaultComponents()
  {
    return new ItemCollection2()
    {
      (NotifierBase) new DiqCheckRule(),
      (NotifierBase) new FieldResultUpdater(),
      (NotifierBase) new RepeatingAction(false),
      (NotifierBase) new TargetFilterRule(),
      (NotifierBase) new FillRuleHandler(),
      (NotifierBase) new HttpRequestHandler(),
      (NotifierBase) new RepeatingAction(true),
      (NotifierBase) new TargetFilterRule(),
      (NotifierBase) new FillRuleHandler(),
      (NotifierBase) new DocumentHandler(),
      (NotifierBase) new AsyncStepHandler()
    };
  }

  public virtual ItemCollection2 CreateAlternateComponents()
  {
    return new ItemCollection2()
    {
      (NotifierBase) new HiddenStateFilter(),
      (NotifierBase) new WrappingDecorator(),
      (NotifierBase) new ElementHandler2(),
      (NotifierBase) new DocumentResolver(),
      (NotifierBase) new FlushingVisitor(),
      (NotifierBase) new DocumentAction()
    };
  }

  /// <summary>
  /// Four entries, three of which also appear in the alternate list in the same relative order.
  /// </summary>
  public virtual ItemCollection2 CreateMinimalComponents()
  {
    return new ItemCollection2()
    {
      (NotifierBase) new HiddenStateFilter(),
      (NotifierBase) new ElementHandler2(),
      (NotifierBase) new DocumentResolver(),
      (NotifierBase) new yjf()
    };
  }
}
