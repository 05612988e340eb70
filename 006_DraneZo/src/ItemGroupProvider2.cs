/*
 * A composite style property that depends on three keys and splits its value among them.
 * BuildParameterMap takes the registries of the engine's three component parsers and tokenizes the
 * measurement. It sorts each token into one, two or all three lists and returns them under the
 * same three keys, in the same order, that GetDependencyKeys lists.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ItemGroupProvider2 : DependencyResolver
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580724676);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.CompositeProperty;
	}

	[SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override System.Collections.Generic.List<string> GetDependencyKeys()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(StringDecoder2.GetString(1580378825));
		list.Add(StringDecoder2.GetString(1580378861));
		list.Add(StringDecoder2.GetString(1580487587));
		return list;
	}

	[SpecialName]
	protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement measurement)
	{
		// The three registries are read before the token loop, so each engine component must be a
		// NamedValueParser or the cast throws.
		Registry2<CssValue3> firstRegistry = ((NamedValueParser)engine.GetProperty(ValueKind2.FirstComponent)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> secondRegistry = ((NamedValueParser)engine.GetProperty(ValueKind2.SecondComponent)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> thirdRegistry = ((NamedValueParser)engine.GetProperty(ValueKind2.ThirdComponent)).__nfadff5bf2873f82e5cdd3424();
		System.Collections.Generic.List<IMeasurement> list = new System.Collections.Generic.List<IMeasurement>();
		System.Collections.Generic.List<IMeasurement> list2 = new System.Collections.Generic.List<IMeasurement>();
		System.Collections.Generic.List<IMeasurement> list3 = new System.Collections.Generic.List<IMeasurement>();
		foreach (IMeasurement token in TokenSplitter.dlsn(measurement))
		{
			short kind = token.GetInt16();
			// Kinds 12 and 51 go to all three lists and kind 27 only to the first; any other kind
			// is dropped.
			switch (kind)
			{
			case 12:
			case 51:
				list.Add(token);
				list2.Add(token);
				list3.Add(token);
				break;
			case 35:
			{
				string text = token.GetLabel().ToLowerInvariant();
				// Labels are lowered, so matching ignores case. Registries are tried in order and
				// the first that knows the name wins; a name none of them knows throws.
				if (firstRegistry.fauk(text) != null)
				{
					list.Add(token);
				}
				else if (secondRegistry.fauk(text) != null)
				{
					list2.Add(token);
				}
				else
				{
					if (thirdRegistry.fauk(text) == null)
					{
						throw PropertyHandlerBase.CreateIdent(text);
					}
					list3.Add(token);
				}
				break;
			}
			case 27:
				list.Add(token);
				break;
			}
		}
		return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580378825),
				list
			},
			{
				StringDecoder2.GetString(1580378861),
				list2
			},
			{
				StringDecoder2.GetString(1580487587),
				list3
			}
		};
	}
}
