/*
 * Contract that stores rule bindings and selector snapshots as lists that can be replaced.
 */
using System.Collections.Generic;

internal interface IStyleRuleStore
{
	List<Binding> GetRules();

	void SetRules(List<Binding> rules);

	List<Snapshot> GetSelectors();

	void SetSelectors(List<Snapshot> selectors);
}
