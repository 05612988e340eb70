/*
 * Ordered list of ContextHolder items with the stock Collection<T> behaviour.
 */
using System.Runtime.CompilerServices;

internal sealed class SectionCollection : System.Collections.ObjectModel.Collection<ContextHolder>
{
	public SectionCollection()
	{
	}
}
