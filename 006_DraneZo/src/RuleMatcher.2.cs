/// <summary>
/// Abstract base whose subclasses decide whether a rule matches a RuleContext.
/// </summary>
internal abstract class RuleMatcher
    {
        public abstract bool Matches(RuleContext context);
    }
