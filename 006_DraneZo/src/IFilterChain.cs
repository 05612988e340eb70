/*
 * Reports size, entries and activity, and maps Value2 arrays under a ScopeContext to one Value2.
 */
using DraneZo.Operators;
using DraneZo;

internal interface IFilterChain
{
	int GetSize();
	IMeasurable2 GetEntries();
	Value2 Apply(Value2[] chapterLabels, ScopeContext caseSensitiveTitleSorting);
	bool IsActive();
}
