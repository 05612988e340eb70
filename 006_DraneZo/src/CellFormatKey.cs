/*
 * Bundles a cell's family list, five interned keys, a block value and timing values, read from a
 * parse context and used to resolve style properties. FromProperties reads eight numbered
 * properties, builds a key and returns whatever the static cache's Filter gives back for it, so a
 * caller may receive an earlier equal instance. Equals and ComputeHash cover the same eight
 * fields. BuildStyleProperties maps two of the keys' ids to a weight and a style string before
 * asking a font registry to resolve them.
 */
using System.Collections.Generic;
using System.Reflection;
internal sealed class CellFormatKey
{
	private CompositeFilter families;

	private InternedKey width;

	private InternedKey height;

	private InternedKey spanKind;

	private InternedKey spanCount;

	private InternedKey paddingSide;

	public BlockValue format;

	public ITimingValues layout;

	/// <summary>
	/// -1 marks the hash as not yet computed; a hash that really comes out as -1 is recomputed on
	/// every call.
	/// </summary>
	private int hash = -1;

	/// <summary>
	/// Static, so it is shared by every FromProperties call.
	/// </summary>
	private static PermissionGate cache = new PermissionGate();

	private CellFormatKey(CompositeFilter families, InternedKey width, InternedKey height, InternedKey spanKind, InternedKey spanCount, InternedKey paddingSide, BlockValue format, ITimingValues layout)
	{
		this.families = families;
		this.width = width;
		this.height = height;
		this.spanKind = spanKind;
		this.spanCount = spanCount;
		this.paddingSide = paddingSide;
		this.format = format;
		this.layout = layout;
	}

	public static CellFormatKey FromProperties(ParseContext context)
	{
		InternedKey widthKey = default(InternedKey);
		InternedKey heightKey = default(InternedKey);
		InternedKey spanKindKey = default(InternedKey);
		CompositeFilter familyList = (CompositeFilter) context.GetProperty(101);
		widthKey = (InternedKey) context.GetProperty(102);
		heightKey = (InternedKey) context.GetProperty(105);
		spanKindKey = (InternedKey) context.GetProperty(106);
		InternedKey spanCountKey = (InternedKey) context.GetProperty(107);
		InternedKey paddingSideKey = (InternedKey) context.GetProperty(108);
		ITimingValues layoutValues = context.GetProperty(104).GetTimingValues();
		BlockValue formatValue = context.GetProperty(103).GetBlockValue();
		CellFormatKey key = new CellFormatKey(familyList, widthKey, heightKey, spanKindKey, spanCountKey, paddingSideKey, formatValue, layoutValues);
		CellFormatKey result = (CellFormatKey) cache.Filter(key);
		return result;
	}

	/// <summary>
	/// Returns the text of each family value, kept in list order.
	/// </summary>
	private string[] GetFamilyNames()
	{
		IList<Value2> values = families.GetValueList();
		string[] names = new string[values.Count];
		for (int index = 0, count = values.Count; index < count; index++)
		{
			names[index] = values[index].GetText();
		}
		return names;
	}

	/// <summary>
	/// Throws if the family list is empty, since it reads element 0.
	/// </summary>
	public string GetFirstName()
	{
		return this.families.Values[0].GetText();
	}

	public int GetWidthValue()
	{
		return this.width.GetId();
	}

	public int GetHeightValue()
	{
		return this.height.GetId();
	}

	public int GetSpanKind()
	{
		return this.spanKind.GetId();
	}

	public int GetSpanCount()
	{
		return this.spanCount.GetId();
	}

	public int GetPaddingSide()
	{
		return this.paddingSide.GetId();
	}

	public BlockValue GetFormat()
	{
		return this.format;
	}

	public ITimingValues GetLayout()
	{
		return this.layout;
	}

	/// <summary>
	/// The id of paddingSide picks the weight in steps of 100, e.g. PR_PADDING_BOTTOM gives 500,
	/// and any unlisted id gives the same 400 as PR_PADDING_BEFORE. The id of spanKind picks one of
	/// four style strings, and the id of spanCount is passed on as the count.
	/// </summary>
	public SymbolInfo[] BuildStyleProperties(FontRegistry3 registry)
	{
		PropertyId property = (PropertyId) paddingSide.GetId();
		int weight;
		switch(property)
		{
			case PropertyId.PR_OVERFLOW:
			{
				weight = 100;
				break;
			}

			case PropertyId.PR_PADDING:
			{
				weight = 200;
				break;
			}

			case PropertyId.PR_PADDING_AFTER:
			{
				weight = 300;
				break;
			}

			case PropertyId.PR_PADDING_BEFORE:
			{
				weight = 400;
				break;
			}

			case PropertyId.PR_PADDING_BOTTOM:
			{
				weight = 500;
				break;
			}

			case PropertyId.PR_PADDING_END:
			{
				weight = 600;
				break;
			}

			case PropertyId.PR_PADDING_LEFT:
			{
				weight = 700;
				break;
			}

			case PropertyId.PR_PADDING_RIGHT:
			{
				weight = 800;
				break;
			}

			case PropertyId.PR_PADDING_START:
			{
				weight = 900;
				break;
			}

			default:
			{
				weight = 400;
				break;
			}
		}
		property = (PropertyId) spanKind.GetId();
		string style;
		switch(property)
		{
			case PropertyId.PR_NUMBER_COLUMNS_REPEATED:
			{
				style = StringDecoder2.GetString(1580697696);
				break;
			}

			case PropertyId.PR_NUMBER_COLUMNS_SPANNED:
			{
				style = StringDecoder2.GetString(1580669411);
				break;
			}

			case PropertyId.PR_NUMBER_ROWS_SPANNED:
			{
				style = StringDecoder2.GetString(1580659994);
				break;
			}

			default:
			{
				style = StringDecoder2.GetString(1580671978);
				break;
			}
		}
		int count = spanCount.GetId();
		return registry.Resolve(GetFamilyNames(), style, weight, count);
	}

	/// <summary>
	/// Reference-equal objects match at once; otherwise all eight fields must match through
	/// EqualityHelper.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		CellFormatKey other = obj as CellFormatKey;
		if (other == null)
		{
			return false;
		}
		return EqualityHelper.ObjectsEqual(families, other.families) && EqualityHelper.ObjectsEqual(width, other.width) && EqualityHelper.ObjectsEqual(format, other.format) && EqualityHelper.ObjectsEqual(layout, other.layout) && EqualityHelper.ObjectsEqual(height, other.height) && EqualityHelper.ObjectsEqual(spanKind, other.spanKind) && EqualityHelper.ObjectsEqual(spanCount, other.spanCount) && EqualityHelper.ObjectsEqual(paddingSide, other.paddingSide);
	}

	public int ComputeHash()
	{
		// Folds each field into 17 by multiplying by 37 and adding that field's hash, e.g. if
		// format hashes to 5, the first step gives 37*17+5=634; in an unchecked context any
		// overflow wraps around.
		if (hash == -1)
		{
			int result = 17;
			result = 37 * result + EqualityHelper.HashOf(format);
			result = 37 * result + EqualityHelper.HashOf(layout);
			result = 37 * result + EqualityHelper.HashOf(families);
			result = 37 * result + EqualityHelper.HashOf(width);
			result = 37 * result + EqualityHelper.HashOf(height);
			result = 37 * result + EqualityHelper.HashOf(spanKind);
			result = 37 * result + EqualityHelper.HashOf(spanCount);
			result = 37 * result + EqualityHelper.HashOf(paddingSide);
			hash = result;
		}
		return hash;
	}
}
