/*
 * Splits the items of a chained value into three lists by each item's kind code, then writes each
 * list as its own property. Items of kind 35 are routed by looking up their lowercased symbol in
 * three resolvers taken from the atom table, so one item can land in any combination of the lists.
 * Any list left empty gets a placeholder from CreateEmptyValue, so all three properties are always
 * written.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class GroupedWriter : ValueWriterBase
{
	[SpecialName]
	public override string GetLabel()
	{
		return StringTable.bjbg(391532919);
	}

	[SpecialName]
	public override ElementKind2 GetKind()
	{
		return (ElementKind2)48;
	}

	[SpecialName]
	public override bool IsRepeatable()
	{
		return false;
	}

	public override void WriteProperties(IAtomTable atoms, IEmitter emitter, IChainedValue value, bool flag)
	{
		// The resolvers come from atom table entries of kinds 60, 63 and 64. The first two entries
		// are cast to OptionsBase and the third to ValueLookup.
		OptionsBase options = (OptionsBase)atoms.cbyi((ElementKind2)60);
		IResolver<Element3> firstResolver = options.__nfdde95fca94b822faab62a08();
		options = (OptionsBase)atoms.cbyi((ElementKind2)63);
		IResolver<Element3> secondResolver = options.__nfdde95fca94b822faab62a08();
		IResolver<Element3> thirdResolver = ((ValueLookup)atoms.cbyi((ElementKind2)64)).__nfdde95fca94b822faab62a08();
		List<IChainedValue> firstValues = new List<IChainedValue>();
		List<IChainedValue> secondValues = new List<IChainedValue>();
		List<IChainedValue> thirdValues = new List<IChainedValue>();
		foreach (IChainedValue item in ElementUtil2.czkn(value))
		{
			switch (item.__n38fa17ae9d485dbca2b318ef())
			{
			// Kinds 12 and 51 go into all three lists. Kind 51 is also the code CreateEmptyValue
			// gives its placeholder.
			case 12:
			case 51:
				firstValues.Add(item);
				secondValues.Add(item);
				thirdValues.Add(item);
				break;
			// Kinds 13 through 23 go only into the third list.
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
				thirdValues.Add(item);
				break;
			// Kinds 27 and 50 go only into the first list. A kind with no case here is dropped.
			case 27:
			case 50:
				firstValues.Add(item);
				break;
			case 35:
			{
				// Lowercased with the invariant culture, so the lookup does not depend on the
				// current culture. An item that no resolver matches is dropped.
				string indexKey = item.GetSymbol().ToLowerInvariant();
				if (firstResolver.ahsh(indexKey) != null)
				{
					firstValues.Add(item);
				}
				if (secondResolver.ahsh(indexKey) != null)
				{
					secondValues.Add(item);
				}
				if (thirdResolver.ahsh(indexKey) != null)
				{
					thirdValues.Add(item);
				}
				break;
			}
			}
		}
		if (firstValues.Count == 0)
		{
			firstValues.Add(CreateEmptyValue());
		}
		if (secondValues.Count == 0)
		{
			secondValues.Add(CreateEmptyValue());
		}
		if (thirdValues.Count == 0)
		{
			thirdValues.Add(CreateEmptyValue());
		}
		// WriteProperty in the base class combines each list into one value before emitting it.
		WriteProperty(emitter, StringTable.bjbg(391566632), firstValues, flag);
		WriteProperty(emitter, StringTable.bjbg(391566829), secondValues, flag);
		WriteProperty(emitter, StringTable.bjbg(391566502), thirdValues, flag);
	}
}
