/*
 * Generic predicate that tests whether a value matches, where T must implement IQualifiedName2.
 */
using System.Runtime.ExceptionServices;

internal interface IMatcher<T> where T : IQualifiedName2
{
	bool IsMatch(T value);
}
