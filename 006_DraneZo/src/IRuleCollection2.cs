/*
 * Enumerable style sheet collection supporting add, remove and an emptiness check.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IRuleCollection2 : IStyleSheetCollection, IEnumerable<StyleSheet>, IEnumerable
{
	bool IsEmpty();
	void Add(StyleSheet styleSheet);
	void Remove(StyleSheet styleSheet);
}
