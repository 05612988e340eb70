/*
 * Typed read access to the entries of a keyed dictionary node. Each accessor checks for its key,
 * then converts the child with GetSm, GetSdl, GetYuv or GetFwk, or returns it raw, and yields null
 * when the key is absent. Four accessors build a function object through
 * PdfObjectFactory.CreateFunction from the child's GetWav state and keep it in a field. Two of
 * those four return the raw child instead when it has no such state. The constructor seeds one
 * name entry, and Reset normalizes two numeric entries and rewrites two name entries in place.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class RecordCache : DictionaryNode, IPropertyBag, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	/// <summary>
	/// These fields cache function objects built on the first successful lookup, and nothing shown
	/// clears them. Once one is set, later changes to its dictionary entry are not seen by its
	/// getter.
	/// </summary>
	private IDoubleSeries primaryFilter;

	private IDoubleSeries namedValue;

	private IDoubleSeries secondaryFilter;

	private IDoubleSeries secondaryValue;

	public RecordCache(DocumentContext context)
		: base(context)
	{
		// Every new instance starts with this name entry already present under its key.
		SetChild(StringDecoder2.DecodeString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.DecodeString(1580250524)));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetPrimaryNumber()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159314)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159314)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetSecondaryStyle()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159333)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159333)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetTertiaryStyle()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580519670)))
		{
			return GetChild(StringDecoder2.DecodeString(1580519670)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetInheritedStyle()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159356)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159356)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList GetPrimaryColor()
	{
		// The child is returned through GetSdl as a mutable list.
		if (ContainsKey(StringDecoder2.DecodeString(1580717241)))
		{
			return GetChild(StringDecoder2.DecodeString(1580717241)).GetSdl();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValue GetPrimaryDefinition()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159351)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159351)).GetYuv();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue GetPrimaryList()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581209813)))
		{
			return GetChild(StringDecoder2.DecodeString(1581209813)).GetFwk();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetActiveStyle()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581158990)))
		{
			return GetChild(StringDecoder2.DecodeString(1581158990)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList GetActiveColor()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580727635)))
		{
			return GetChild(StringDecoder2.DecodeString(1580727635)).GetSdl();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDoubleSeries GetPrimaryFilter()
	{
		// If the key is missing the field stays null, so the lookup is repeated on every call
		// until the entry appears. After creation, the cached function is returned without any
		// lookup.
		if (primaryFilter == null && ContainsKey(StringDecoder2.DecodeString(1581218762)))
		{
			IChannelState state = GetChild(StringDecoder2.DecodeString(1581218762)).GetWav();
			primaryFilter = PdfObjectFactory.CreateFunction(state);
		}
		return primaryFilter;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetNamedValue()
	{
		// Caches only when the child carries GetWav state. Otherwise the raw child is returned
		// without caching, so every call repeats the lookup and can return a different child after
		// the entry changes.
		if (namedValue == null && ContainsKey(StringDecoder2.DecodeString(1581158976)))
		{
			IStreamObject val = GetChild(StringDecoder2.DecodeString(1581158976));
			if (val.HasWav())
			{
				IChannelState state = val.GetWav();
				namedValue = PdfObjectFactory.CreateFunction(state);
			}
			else
			{
				return val;
			}
		}
		return namedValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDoubleSeries GetSecondaryFilter()
	{
		if (secondaryFilter == null && ContainsKey(StringDecoder2.DecodeString(1581159002)))
		{
			// Assumes the child has GetWav state, unlike GetSecondaryValue, which checks HasWav
			// first.
			IChannelState state = GetChild(StringDecoder2.DecodeString(1581159002)).GetWav();
			secondaryFilter = PdfObjectFactory.CreateFunction(state);
		}
		return secondaryFilter;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetSecondaryValue()
	{
		// Behaves like GetNamedValue: a child with GetWav state becomes a cached function, and any
		// other child comes back uncached as the raw object.
		if (secondaryValue == null && ContainsKey(StringDecoder2.DecodeString(1581159020)))
		{
			IStreamObject val = GetChild(StringDecoder2.DecodeString(1581159020));
			if (val.HasWav())
			{
				IChannelState state = val.GetWav();
				secondaryValue = PdfObjectFactory.CreateFunction(state);
			}
			else
			{
				return val;
			}
		}
		return secondaryValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetTertiaryValue()
	{
		// Returns the child itself with no conversion. Callers must check its kind before using
		// it.
		if (ContainsKey(StringDecoder2.DecodeString(1580449318)))
		{
			return GetChild(StringDecoder2.DecodeString(1580449318));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetInheritedValue()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159009)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159009));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetQuaternaryValue()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159035)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159035));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetPrimaryBrush()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159026)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159026)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetSecondaryBrush()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581196890)))
		{
			return GetChild(StringDecoder2.DecodeString(1581196890)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue GetSecondaryList()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581197210)))
		{
			return GetChild(StringDecoder2.DecodeString(1581197210)).GetFwk();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetTertiaryNode()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580205985)))
		{
			return GetChild(StringDecoder2.DecodeString(1580205985));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject GetQuaternaryNode()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580228758)))
		{
			return GetChild(StringDecoder2.DecodeString(1580228758));
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetSecondaryNumber()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580205998)))
		{
			return GetChild(StringDecoder2.DecodeString(1580205998)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetTertiaryNumber()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580644808)))
		{
			return GetChild(StringDecoder2.DecodeString(1580644808)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue GetTertiaryList()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1580206008)))
		{
			return GetChild(StringDecoder2.DecodeString(1580206008)).GetFwk();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue GetSecondaryEvents()
	{
		if (ContainsKey(StringDecoder2.DecodeString(1581159538)))
		{
			return GetChild(StringDecoder2.DecodeString(1581159538)).GetFwk();
		}
		return null;
	}

	public void Reset()
	{
		// Each getter runs twice here, once for the null test and once for the call, so the key is
		// looked up twice.
		if (GetTertiaryNumber() != null)
		{
			// Sets precision to 1.0 only on entries that exist. A missing key is left absent
			// rather than created.
			GetTertiaryNumber().SetPrecision(1.0);
		}
		if (GetSecondaryNumber() != null)
		{
			GetSecondaryNumber().SetPrecision(1.0);
		}
		// The name is written only where this key already has an entry, so Reset never adds keys
		// that were absent.
		if (GetTertiaryNode() != null)
		{
			AddChild(StringDecoder2.DecodeString(1580205985), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.DecodeString(1580714667)));
		}
		if (GetQuaternaryNode() != null)
		{
			// Same guarded rewrite for a second key: its existing entry gets a new name object,
			// and an absent key stays absent.
			AddChild(StringDecoder2.DecodeString(1580228758), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.DecodeString(1580497591)));
		}
	}
}
