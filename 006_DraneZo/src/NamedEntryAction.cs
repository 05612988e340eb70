/*
 * A named element that stores the entry name given at construction and writes it as a single
 * attribute. Its other override returns a fixed string.
 */
using System.Runtime.CompilerServices;

internal sealed class NamedEntryAction : NamedElement2
{
	private readonly string entryName;

	internal NamedEntryAction(DocumentContext5 context, string entryName)
		: base(context)
	{
		this.entryName = entryName;
	}

	internal override void __nd8dcb6e2fef8d83e92e32add(AttributeWriter writer)
	{
		writer.fjjo(StringTable5.Lookup(-845088995), this.entryName);
	}

	[SpecialName]
	internal override string __n6af469e4acdab905917ba93d()
	{
		return StringTable5.Lookup(-845090440);
	}
}
