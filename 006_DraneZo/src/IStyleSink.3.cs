/*
 * Page layout that receives a style sheet and rule events: add, insert, remove, begin and end for
 * rules, and begin and end for at-rule groups.
 */
#pragma warning disable 1591

internal interface IStyleSink : IPageLayout2
{
    void SetStyleSheet(StyleSheetNode styleSheet);

    void AddRule(RuleNode rule);

    void InsertRule(RuleNode rule);

    void RemoveRule(RuleNode rule);

    void BeginRule(RuleNode rule);

    void EndRule(RuleNode rule);

    void BeginGroup(AtRuleNode rule);

    void EndGroup(AtRuleNode rule);
}
