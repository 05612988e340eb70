/*
 * Resolves a property whose value type is Border by splitting one value into three sublists, one
 * for each of its three dependency keys. The keyword registries are fetched from the engine's
 * BorderColor, BorderStyle and BorderWidth properties. Each token is sorted by its Int16 type
 * code, and a labelled token is sorted by which registries know its lowercased label. The
 * resulting map pairs the color tokens, style tokens and width tokens with the keys in the reverse
 * of the order that GetDependencyKeys lists them. Root keys are empty, and the property is not
 * inherited.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ChildGroupingProperty : DependencyResolver
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580726136);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Border;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580692217),
			StringDecoder2.GetString(1580692386),
			StringDecoder2.GetString(1580692327)
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override List<string> GetRootKeys()
	{
		return new List<string>();
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine a, IMeasurement b)
	{
		// The casts require that the engine registers these three kinds with these handler types;
		// otherwise an InvalidCastException is thrown.
		Registry2<CssValue3> registry = ((NamedValueParser)a.GetProperty(ValueKind2.BorderColor)).GetRegistry();
		Registry2<CssValue3> registry2 = ((NamedValueParser)a.GetProperty(ValueKind2.BorderStyle)).GetRegistry();
		Registry2<CssValue3> registry3 = ((ResolverBase4)a.GetProperty(ValueKind2.BorderWidth)).GetRegistry();
		List<IMeasurement> list = new List<IMeasurement>();
		List<IMeasurement> list2 = new List<IMeasurement>();
		List<IMeasurement> list3 = new List<IMeasurement>();
		foreach (IMeasurement item in TokenSplitter.Split(b))
		{
			// Codes 12 and 51 go to all three lists. Codes 27 and 50 go to the color list only,
			// and codes 13 to 23 and 66 go to the width list only. Any other code is dropped.
			switch (item.GetInt16())
			{
			case 12:
			case 51:
				list.Add(item);
				list2.Add(item);
				list3.Add(item);
				break;
			case 35:
			{
				// Labels are lowercased so that the registry lookups ignore case. A label known to
				// several registries is added to each matching list.
				string text = item.GetLabel().ToLowerInvariant();
				if (registry.Lookup(text) != (CssValue3)null)
				{
					list.Add(item);
				}
				if (registry2.Lookup(text) != (CssValue3)null)
				{
					list2.Add(item);
				}
				if (registry3.Lookup(text) != (CssValue3)null)
				{
					list3.Add(item);
				}
				break;
			}
			case 27:
			case 50:
				list.Add(item);
				break;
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
			case 66:
				list3.Add(item);
				break;
			}
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580692327),
				(IList<IMeasurement>)list
			},
			{
				StringDecoder2.GetString(1580692386),
				(IList<IMeasurement>)list2
			},
			{
				StringDecoder2.GetString(1580692217),
				(IList<IMeasurement>)list3
			}
		};
	}
}
