/*
 * Splits a shorthand's tokens into six lists, one for each longhand it depends on. It fetches the
 * keyword registries of six properties from the engine, then sorts each token by its type code
 * into one list or into all of them. The keys of the dictionary it returns match
 * GetDependencyKeys, in the same order.
 */
using System.Collections.Generic;

internal sealed class SelectorGroupRule : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580726185);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.xkeb;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afnj;
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine element, IMeasurement attributes)
	{
		// Each property fetched here must be a NamedValueParser, or the cast throws
		// InvalidCastException.
		Registry2<CssValue3> primaryMappings = ((NamedValueParser)element.GetProperty(ValueKind2.xkej)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> mappings = ((NamedValueParser)element.GetProperty(ValueKind2.xkes)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> mappings2 = ((NamedValueParser)element.GetProperty(ValueKind2.xket)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> mappings3 = ((NamedValueParser)element.GetProperty(ValueKind2.xkf)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> mappings4 = ((NamedValueParser)element.GetProperty(ValueKind2.xkem)).__nfadff5bf2873f82e5cdd3424();
		Registry2<CssValue3> mappings5 = ((NamedValueParser)element.GetProperty(ValueKind2.xkfn)).__nfadff5bf2873f82e5cdd3424();
		List<IMeasurement> list = new List<IMeasurement>();
		List<IMeasurement> list2 = new List<IMeasurement>();
		List<IMeasurement> list3 = new List<IMeasurement>();
		List<IMeasurement> list4 = new List<IMeasurement>();
		List<IMeasurement> list5 = new List<IMeasurement>();
		List<IMeasurement> list6 = new List<IMeasurement>();
		foreach (IMeasurement item in TokenSplitter.dlsn(attributes))
		{
			switch (item.GetInt16())
			{
			case 35:
			{
				// The label is lowercased with invariant culture, so matching against the
				// registries ignores case.
				string text = item.GetLabel().ToLowerInvariant();
				if (text == StringDecoder2.GetString(1580671978))
				{
					// A fresh token replaces the original, and that one instance is shared by all
					// six lists.
					IMeasurement item2 = TokenSplitter.dlsa(null, StringDecoder2.GetString(1580671978));
					list.Add(item2);
					list2.Add(item2);
					list3.Add(item2);
					list4.Add(item2);
					list5.Add(item2);
					list6.Add(item2);
				}
				else if (primaryMappings.fauk(text) != null)
				{
					list.Add(item);
				}
				else if (mappings.fauk(text) != null)
				{
					list2.Add(item);
				}
				else if (mappings2.fauk(text) != null)
				{
					list3.Add(item);
				}
				else if (mappings3.fauk(text) != null)
				{
					list4.Add(item);
				}
				else if (mappings4.fauk(text) != null)
				{
					list5.Add(item);
				}
				else
				{
					if (mappings5.fauk(text) == null)
					{
						// A label that no registry knows makes the whole parse fail.
						throw PropertyHandlerBase.CreateFromToken(text);
					}
					list6.Add(item);
				}
				break;
			}
			// Tokens of these two type codes are copied into every list.
			case 12:
			case 51:
				list.Add(item);
				list2.Add(item);
				list3.Add(item);
				list4.Add(item);
				list5.Add(item);
				list6.Add(item);
				break;
			default:
				// Any other type code is rejected.
				throw PropertyHandlerBase.CreateShort(item.GetInt16());
			}
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580379614),
				list
			},
			{
				StringDecoder2.GetString(1580379644),
				list2
			},
			{
				StringDecoder2.GetString(1580379524),
				list3
			},
			{
				StringDecoder2.GetString(1580379562),
				list4
			},
			{
				StringDecoder2.GetString(1580379209),
				list5
			},
			{
				StringDecoder2.GetString(1580379218),
				list6
			}
		};
	}

	/// <summary>
	/// A new list is built on each call, so callers may change it without side effects.
	/// </summary>
	public override List<string> GetDependencyKeys()
	{
		return new List<string> { StringDecoder2.GetString(1580379614), StringDecoder2.GetString(1580379644), StringDecoder2.GetString(1580379524), StringDecoder2.GetString(1580379562), StringDecoder2.GetString(1580379209), StringDecoder2.GetString(1580379218) };
	}
}
