/*
 * Extends the configurator with binding an indexed source under a rule, cloning, and reading or
 * replacing its rule list.
 */
using System.Collections.Generic;

internal interface IDocumentBuilder3 : IConfigurator
{
	xbh Bind(IIndexedSource originalSheet, pev importRule);

	IDocumentBuilder3 Clone();

	System.Collections.Generic.List<pev> GetItems();

	void SetItems(System.Collections.Generic.List<pev> rules);
}
