/*
 * Fluent builder: every add, remove and clear call returns an ICssRuleBuilder, so calls on class
 * names and on selector rules with property maps can be chained.
 */
using System.Collections.Generic;

internal interface ICssRuleBuilder : IObjectFactory2
{
	ICssRuleBuilder AddClass(string className);

	ICssRuleBuilder AddRule(string selector, Dictionary<string, RuleValue> properties);

	ICssRuleBuilder Clear();

	ICssRuleBuilder RemoveClass(string className);

	ICssRuleBuilder RemoveRule(string selector, Dictionary<string, RuleValue> properties);
}
