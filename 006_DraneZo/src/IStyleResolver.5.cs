/*
 * Resolves style sources into document nodes and builds and applies styles, rules and media;
 * ApplyRule is overloaded on its rule type, npr or ttg.
 */
using System.Collections.Generic;

internal interface IStyleResolver
{
	/// <summary>
	/// ResolveAll takes the node list as a parameter and returns nothing.
	/// </summary>
	void ResolveAll(lan source, List<IDocumentNode> nodes);

	IDocumentNode Resolve(lan source);

	wzy CreateStyle(ipv context, hzb declaration);

	qsu CreateRule(ipv context, ctl declaration);

	hpv ApplyStyle(wzy style, cis target);

	aaxb ApplyMedia(wzy style, mjb media);

	lbp ApplyRule(wzy style, vxv selector, npr rule);

	lbp ApplyRule(wzy style, vxv selector, ttg rule);
}
