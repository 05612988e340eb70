/*
 * Holds several independent helpers: a bounded cache that hands back one shared entry for equal
 * style inputs, a struct tracking color and outline state, a dictionary that remembers key
 * insertion order, static page tables with rotation lookups, two operations that push a fill owner
 * or a GDI+ dash style into the current state, a record filled from a parse context, and a node
 * filter that counts matches. The types share no state with one another. PaperSizeTable fills its
 * dictionaries once in its static constructor, and its ratio index is built the first time
 * FindPaperSizeByRatio runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Interns entries so that equal argument sets share one CacheEntry4, holding at most the capacity
/// of 500 handed to LruCache.
/// </summary>
internal static class SignatureCache
{
	private static readonly LruCache<CacheKey, CacheEntry4> cache = new LruCache<CacheKey, CacheEntry4>(500);

	/// <summary>
	/// A candidate entry is always built first, because the key is derived from the entry's fields
	/// rather than from the raw arguments. On a hit the candidate is dropped and the stored
	/// instance is returned. On a miss the candidate itself is stored and returned, so later equal
	/// calls get this same object.
	/// </summary>
	public static CacheEntry4 GetOrCreate(CssValueList values, CssValue3 first, CssValue3 second, CssValue3 third, int index, CssValueList extraValues, CssValue3 last)
	{
		CacheEntry4 entry = new CacheEntry4(values, first, second, third, index, extraValues, last);
		CacheKey key = new CacheKey(entry);
		if (cache.TryGet(key, out var cached))
		{
			return cached;
		}
		cache.Put(key, entry);
		return entry;
	}

	/// <summary>
	/// Equality covers only the eight fields copied from the entry, so two entries that differ in
	/// any other constructor input still collide on one key.
	/// </summary>
	private struct CacheKey : IEquatable<CacheKey>
	{
		private readonly CssValueList valueList;

		private readonly Binding binding;

		private readonly ColorValue2 color;

		private readonly FontWeight2 fontWeight;

		private readonly int size;

		private readonly bool firstFlag;

		private readonly bool secondFlag;

		private readonly Capitalization capitalization;

		public CacheKey(CacheEntry4 entry)
		{
			valueList = entry.ajne;
			binding = entry.ajnf;
			color = entry.ajng;
			fontWeight = entry.ajnh;
			size = entry.ajni;
			firstFlag = entry.ajnj;
			secondFlag = entry.ajnk;
			capitalization = entry.ajnl;
		}

		/// <summary>
		/// The cheap scalar fields are compared first, and valueList.Equals runs only when all of
		/// them match.
		/// </summary>
		public bool Equals(CacheKey other)
		{
			if (binding == other.binding && color == other.color && fontWeight == other.fontWeight && size == other.size && firstFlag == other.firstFlag && secondFlag == other.secondFlag && capitalization == other.capitalization)
			{
				return valueList.Equals(other.valueList);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is CacheKey))
			{
				return false;
			}
			return Equals((CacheKey)obj);
		}

		/// <summary>
		/// Mixes the fields with the multiply-by-397-then-xor pattern so that the field order
		/// affects the result. It must stay consistent with Equals, which compares the same eight
		/// fields.
		/// </summary>
		public override int GetHashCode()
		{
			return (((((((valueList.GetHashCode() * 397 ^ (int)binding) * 397 ^ (byte)color) * 397 ^ (int)fontWeight) * 397 ^ size) * 397 ^ firstFlag.GetHashCode()) * 397 ^ secondFlag.GetHashCode()) * 397) ^ (int)capitalization;
		}
	}
}
/// <summary>
/// Outline state for one node: the text color, an outline style, and a ColorRequest obtained
/// through the shared SingletonHolder3 instance.
/// </summary>
internal struct ColorState : IEquatable<ColorState>
{
	private CachedResult<ColorRequest> cachedRequest;

	private Color color;

	private ColorStyle style;

	/// <summary>
	/// When the outline style value equals the palette's afnf entry, the flag is set and
	/// Border2.None is used in place of a border converted from the declaration. The outline width
	/// is normalized before it is resolved against the options.
	/// </summary>
	public ColorState(NodeOptions options, ablu source, CssStyleDeclaration declaration)
	{
		color = ((CssPrimitiveValue)declaration.GetValueByKey(ValueKind2.Color)).GetRGBColorValue().egdz();
		bool flag = declaration.GetValueByKey(ValueKind2.OutlineStyle) == (CssValue3)ValueCatalog.Palette.afnf;
		style = new ColorStyle(flag, CssValue.Inherit, (!flag) ? NodeOptions.dyku(declaration.GetValueByKey(ValueKind2.OutlineStyle)) : Border2.None, ((CssPrimitiveValue)declaration.GetValueByKey(ValueKind2.OutlineColor)).GetRGBColorValue().egdz(), CssValue.Resolve(NodeOptions.NormalizeDisplayValue(declaration.GetValueByKey(ValueKind2.OutlineWidth)), options));
		cachedRequest = SingletonHolder3.GetInstance().Get(new ColorRequest(options, source, declaration));
	}

	internal ColorRequest GetValue()
	{
		return cachedRequest.apdl();
	}

	/// <summary>
	/// The shared instance is asked again only when the request differs, so setting an equal
	/// request keeps the existing cachedRequest.
	/// </summary>
	internal void SetValue(ColorRequest request)
	{
		if (!cachedRequest.apdl().Equals(request))
		{
			cachedRequest = SingletonHolder3.GetInstance().Get(request);
		}
	}

	internal Color GetColor()
	{
		return color;
	}

	internal void SetColor(Color value)
	{
		color = value;
	}

	internal ColorStyle GetStyle()
	{
		return style;
	}

	internal void SetStyle(ColorStyle value)
	{
		style = value;
	}

	public override int GetHashCode()
	{
		return (cachedRequest.GetHashCode() * 397 ^ color.GetHashCode()) * 397 ^ style.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!(obj is ColorState))
		{
			return false;
		}
		return Equals((ColorState)obj);
	}

	/// <summary>
	/// Color and style are compared before the cached request, which takes part in equality through
	/// its own Equals.
	/// </summary>
	public bool Equals(ColorState other)
	{
		if (color.Equals(other.color) && style.Equals(other.style))
		{
			return cachedRequest.Equals(other.cachedRequest);
		}
		return false;
	}
}
/// <summary>
/// A Dictionary that also records the order in which keys were first added, returned by GetKeys.
/// Order tracking depends on callers using these members: they hide the base members rather than
/// override them, so calls made through a Dictionary reference skip orderedKeys.
/// </summary>
internal sealed class OrderedDictionary<T0, T1> : Dictionary<T0, T1>
{
	private List<T0> orderedKeys = new List<T0>();

	public OrderedDictionary()
	{
	}

	public OrderedDictionary(int capacity)
		: base(capacity)
	{
	}

	public new T1 this[T0 key]
	{
		get
		{
			return base[key];
		}
		// A key is appended only when it is new, so overwriting an existing key keeps its original
		// position. For example, setting a, b, then a again leaves the order as a, b.
		set
		{
			if (!base.ContainsKey(key))
			{
				orderedKeys.Add(key);
			}
			base[key] = value;
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so later adds and removes show through it.
	/// </summary>
	public ICollection<T0> GetKeys()
	{
		return orderedKeys;
	}

	public new void Add(T0 key, T1 value)
	{
		this[key] = value;
	}

	public void Add(KeyValuePair<T0, T1> pair)
	{
		this[pair.Key] = pair.Value;
	}

	/// <summary>
	/// Both collections have to be cleared here, because the inherited Clear on its own would leave
	/// stale keys in orderedKeys.
	/// </summary>
	public void ClearAll()
	{
		orderedKeys.Clear();
		Clear();
	}

	/// <summary>
	/// The key is dropped from the order list only after the base removal succeeds, which keeps the
	/// two collections in step when a key is missing. The List.Remove call is a linear scan.
	/// </summary>
	public new bool Remove(T0 key)
	{
		if (!base.Remove(key))
		{
			return false;
		}
		orderedKeys.Remove(key);
		return true;
	}

	public bool Remove(KeyValuePair<T0, T1> pair)
	{
		return Remove(pair.Key);
	}
}
/// <summary>
/// Static page tables keyed by numeric id, with a portrait and a landscape variant of each entry,
/// plus a map from small codes to ChartGroup values.
/// </summary>
internal sealed class PaperSizeTable
{
	private static IDictionary<int, PageMargins> portraitSizes;

	private static IDictionary<int, PageMargins> landscapeSizes;

	private static IDictionary<int, ChartGroup> rotationCodes;

	private static SortedList<float, PageMargins> sizesByRatio;

	static PaperSizeTable()
	{
		portraitSizes = new Dictionary<int, PageMargins>();
		landscapeSizes = new Dictionary<int, PageMargins>();
		rotationCodes = new Dictionary<int, ChartGroup>();
		sizesByRatio = new SortedList<float, PageMargins>();
		// In each entry the third number equals the first minus twice the seventh. For example,
		// 2175 - 2*75 = 2025 here, and 3150 - 2*60 = 3030 in the matching landscape entry.
		PageMargins value = new PageMargins(1, StringDecoder2.GetString(1581190668), 2175, 3150, 2025, 3150, 75, 0, 50, 150, false);
		portraitSizes.Add(1, value);
		value = new PageMargins(2, StringDecoder2.GetString(1581190684), 2550, 3300, 2400, 3300, 75, 0, 50, 150, false);
		portraitSizes.Add(2, value);
		value = new PageMargins(3, StringDecoder2.GetString(1580234404), 2550, 4200, 2400, 4200, 75, 0, 50, 150, false);
		portraitSizes.Add(3, value);
		value = new PageMargins(6, StringDecoder2.GetString(1581190675), 3300, 5100, 3150, 5100, 75, 0, 50, 150, false);
		portraitSizes.Add(6, value);
		value = new PageMargins(11, StringDecoder2.GetString(1581190694), 2149, 3035, 1999, 3035, 75, 0, 50, 150, false);
		portraitSizes.Add(11, value);
		value = new PageMargins(26, StringDecoder2.GetString(1580205556), 2480, 3507, 2338, 3507, 71, 0, 50, 150, false);
		portraitSizes.Add(26, value);
		value = new PageMargins(27, StringDecoder2.GetString(1580234380), 3507, 4960, 3365, 4960, 71, 0, 50, 150, false);
		portraitSizes.Add(27, value);
		value = new PageMargins(80, StringDecoder2.GetString(1581190709), 1162, 2250, 1012, 2250, 75, 0, 50, 150, false);
		portraitSizes.Add(80, value);
		value = new PageMargins(81, StringDecoder2.GetString(1581190859), 1237, 2850, 1087, 2850, 75, 0, 50, 150, false);
		portraitSizes.Add(81, value);
		value = new PageMargins(90, StringDecoder2.GetString(1580442405), 1299, 2598, 1157, 2598, 71, 0, 50, 150, false);
		portraitSizes.Add(90, value);
		value = new PageMargins(91, StringDecoder2.GetString(1581190878), 1913, 2704, 1771, 2704, 71, 0, 50, 150, false);
		portraitSizes.Add(91, value);
		value = new PageMargins(100, StringDecoder2.GetString(1581190865), 2078, 2952, 1936, 2952, 71, 0, 50, 150, false);
		portraitSizes.Add(100, value);
		// Each landscape entry swaps the first two numbers of its portrait twin and uses a smaller
		// seventh value: 60 where the portrait has 75, and 59 where it has 71.
		value = new PageMargins(1, StringDecoder2.GetString(1581190668), 3150, 2175, 3030, 2175, 60, 0, 50, 150, true);
		landscapeSizes.Add(1, value);
		value = new PageMargins(2, StringDecoder2.GetString(1581190684), 3300, 2550, 3180, 2550, 60, 0, 50, 150, true);
		landscapeSizes.Add(2, value);
		value = new PageMargins(3, StringDecoder2.GetString(1580234404), 4200, 2550, 4080, 2550, 60, 0, 50, 150, true);
		landscapeSizes.Add(3, value);
		value = new PageMargins(6, StringDecoder2.GetString(1581190675), 5100, 3300, 4980, 3300, 60, 0, 50, 150, true);
		landscapeSizes.Add(6, value);
		value = new PageMargins(11, StringDecoder2.GetString(1581190694), 3035, 2149, 2915, 2149, 60, 0, 50, 150, true);
		landscapeSizes.Add(11, value);
		value = new PageMargins(26, StringDecoder2.GetString(1580205556), 3507, 2480, 3389, 2480, 59, 0, 50, 150, true);
		landscapeSizes.Add(26, value);
		value = new PageMargins(27, StringDecoder2.GetString(1580234380), 4960, 3507, 4842, 3507, 59, 0, 50, 150, true);
		landscapeSizes.Add(27, value);
		value = new PageMargins(80, StringDecoder2.GetString(1581190709), 2250, 1162, 2130, 1162, 60, 0, 50, 150, true);
		landscapeSizes.Add(80, value);
		value = new PageMargins(81, StringDecoder2.GetString(1581190859), 2850, 1237, 2730, 1237, 60, 0, 50, 150, true);
		landscapeSizes.Add(81, value);
		value = new PageMargins(90, StringDecoder2.GetString(1580442405), 2598, 1299, 2480, 1299, 59, 0, 50, 150, true);
		landscapeSizes.Add(90, value);
		value = new PageMargins(91, StringDecoder2.GetString(1581190878), 2704, 1913, 2586, 1913, 59, 0, 50, 150, true);
		landscapeSizes.Add(91, value);
		value = new PageMargins(100, StringDecoder2.GetString(1581190865), 2952, 2078, 2834, 2078, 59, 0, 50, 150, true);
		landscapeSizes.Add(100, value);
		rotationCodes.Add(0, ChartGroup.None);
		rotationCodes.Add(1, ChartGroup.First);
		rotationCodes.Add(2, ChartGroup.Eighth);
		rotationCodes.Add(3, ChartGroup.Seventh);
		rotationCodes.Add(4, ChartGroup.Sixth);
		rotationCodes.Add(5, ChartGroup.Fifth);
		rotationCodes.Add(6, ChartGroup.Second);
	}

	/// <summary>
	/// Throws KeyNotFoundException for any id missing from the chosen table.
	/// </summary>
	public static PageMargins GetPaperSize(int id, bool landscape)
	{
		if (landscape)
		{
			return landscapeSizes[id];
		}
		return portraitSizes[id];
	}

	/// <summary>
	/// Only a remainder of exactly 1 selects landscape. C# keeps the sign of the dividend, so -1 %
	/// 2 is -1 and a negative odd orientation falls through to portrait.
	/// </summary>
	public static PageMargins GetPaperSize(int id, int orientation)
	{
		if (orientation % 2 == 1)
		{
			return landscapeSizes[id];
		}
		return portraitSizes[id];
	}

	/// <summary>
	/// Codes above 19 give 4, codes 0 to 6 are mapped through the table, and codes 7 to 19 give -1.
	/// A negative code passes the Count check, and the dictionary lookup then throws
	/// KeyNotFoundException.
	/// </summary>
	public static int GetRotation(int code)
	{
		int result = -1;
		if (code > 19)
		{
			result = 4;
		}
		else if (code < rotationCodes.Count)
		{
			result = (int)rotationCodes[code];
		}
		return result;
	}

	/// <summary>
	/// Rotates by the angle in degrees about the origin. The returned Matrix is IDisposable and
	/// belongs to the caller.
	/// </summary>
	public static Matrix CreateRotationMatrix(int angle)
	{
		Matrix matrix = new Matrix();
		matrix.Rotate(angle, MatrixOrder.Append);
		return matrix;
	}

	/// <summary>
	/// Walks the ratios in ascending order and stops at the first one at least as large as
	/// width/height; when none is, the entry with the largest ratio is returned. For example, with
	/// keys 0.5, 0.7 and 1.4, an input of 0.6 picks 0.7 and an input of 2.0 picks 1.4. A zero
	/// height gives infinity or NaN, and both fall through to the largest ratio.
	/// </summary>
	public static PageMargins FindPaperSizeByRatio(int width, int height)
	{
		if (sizesByRatio.Count == 0)
		{
			BuildRatioIndex();
		}
		float num = (float)width / (float)height;
		float num2 = 0f;
		PageMargins result = null;
		IEnumerator<float> enumerator = sizesByRatio.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			num2 = enumerator.Current;
			result = sizesByRatio[num2];
			if (num <= num2)
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// SortedList.Add throws ArgumentException on a duplicate key, so the Left/Top quotients of all
	/// entries across both tables must be distinct.
	/// </summary>
	private static void BuildRatioIndex()
	{
		foreach (int key in portraitSizes.Keys)
		{
			PageMargins value = portraitSizes[key];
			float ratio = value.get_Left() / value.get_Top();
			sizesByRatio.Add(ratio, value);
		}
		foreach (int key in landscapeSizes.Keys)
		{
			PageMargins size = landscapeSizes[key];
			float ratio = size.get_Left() / size.get_Top();
			sizesByRatio.Add(ratio, size);
		}
	}
}
/// <summary>
/// Passes the owner of the NodeWrapper6 context to the state's gqzb method, using the type's
/// default value when the context is of another type.
/// </summary>
internal sealed class FillApplier : GuardedOperation
{
	protected override void Execute()
	{
		NodeWrapper6 wrapper;
		if (!(base.GetContext() is NodeWrapper6 context))
		{
			wrapper = default(NodeWrapper6);
		}
		else
		{
			wrapper = context;
		}
		base.GetState().bcri().gqzb(wrapper.GetOwner());
	}
}
internal sealed class RecordLayout
{
	public int recordType;

	public BlockValue titleField;

	public BlockValue valueField;

	public BlockValue extraField;

	public BlockValue noteField;

	/// <summary>
	/// Each field comes from an alau lookup on the context using its own numeric key. The record
	/// type is read through a different accessor than the four BlockValue fields.
	/// </summary>
	public RecordLayout(ParseContext context)
	{
		recordType = context.alau(203).__n89fb19598f301a1da5586b5c();
		titleField = context.alau(253).__na0ba9654c4432c8d4b8ad9cf();
		extraField = context.alau(57).__na0ba9654c4432c8d4b8ad9cf();
		noteField = context.alau(140).__na0ba9654c4432c8d4b8ad9cf();
		valueField = context.alau(211).__na0ba9654c4432c8d4b8ad9cf();
	}
}
/// <summary>
/// Lets through up to maxCount matching elements and rejects the rest. The counter is never reset,
/// so an instance serves a single pass.
/// </summary>
internal sealed class NodeFilter : ITimedValue, INodeFilter
{
	private readonly int maxCount;

	private int count;

	public NodeFilter(int maxCount)
	{
		this.maxCount = maxCount;
	}

	/// <summary>
	/// Only element nodes (NodeType 1) are checked. A match needs the MarkerKey3 component together
	/// with either exclusion test. With maxCount 2, successive matches return 1, 1, 2, 2, and
	/// non-matching nodes always return 1. With maxCount 0, every match returns 2.
	/// </summary>
	public short ResolveKind(Node4 node)
	{
		if (node.NodeType == 1)
		{
			Element6 element = (Element6)node;
			ComponentKey key = Accessors.GetContextValue(element);
			if (Config2.MarkerKeys.MarkerKey3.Equals(key.Component3) && (Config2.ActionKeys.IsExcludedB(element) || Config2.ActionKeys.IsExcludedC(element)))
			{
				if (count < maxCount)
				{
					count++;
					return 1;
				}
				return 2;
			}
		}
		return 1;
	}

	/// <summary>
	/// uint.MaxValue widens to the long value 4294967295.
	/// </summary>
	public long GetTimestamp()
	{
		return uint.MaxValue;
	}
}
/// <summary>
/// Turns the LineItem's DashKind into a GDI+ DashStyle and stores it on the state.
/// </summary>
internal sealed class DashStyleApplier : GuardedOperation
{
	protected override void Execute()
	{
		LineItem item;
		if (!(base.GetContext() is LineItem context))
		{
			item = default(LineItem);
		}
		else
		{
			item = context;
		}
		DashKind kind = item.gybj();
		DashStyle dashStyle;
		switch (kind)
		{
		case DashKind.Solid:
			dashStyle = DashStyle.Solid;
			break;
		case DashKind.Dash:
			dashStyle = DashStyle.Dash;
			break;
		case DashKind.Dot:
			dashStyle = DashStyle.Dot;
			break;
		case DashKind.DashDot:
			dashStyle = DashStyle.DashDot;
			break;
		case DashKind.DashDotDot:
			dashStyle = DashStyle.DashDotDot;
			break;
		// Negative kinds are cast straight through to DashStyle, while any other unlisted
		// non-negative kind becomes Solid.
		default:
			if ((int)item.gybj() < 0)
			{
				dashStyle = (DashStyle)item.gybj();
			}
			else
			{
				dashStyle = DashStyle.Solid;
			}
			break;
		}
		base.GetState().bcpb(dashStyle);
	}
}
