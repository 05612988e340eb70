/*
 * These types cover several jobs: an abstract descriptor keyed by name and id that holds its owner
 * weakly and forwards index lookups to its source, a table that reads rows from a shared data map
 * inside the window set by its base fields, a view over a byte array, color steps for HSL, gray
 * and a timestamp-driven channel, and a builder that collects created nodes. Descriptors compare
 * and hash on name plus id. GetCommonRank needs every descriptor in an array to share one rank.
 */
using System;
using System.Collections.Generic;

abstract class Descriptor4
{
	private readonly string m_name;

	private readonly int m_id;

	private int m_rank;

	private int m_depth;

	private ParserBase m_source;

	/// <summary>
	/// A weak reference, so this descriptor does not keep its Registry alive; GetOwner returns null
	/// once the target is collected.
	/// </summary>
	private WeakReference m_owner;

	public abstract int GetWeight();

	public abstract int GetSize();

	public abstract string GetLabel();

	public abstract bool Matches(Descriptor4 other);

	public abstract bool IsEnabled();

	public abstract List<object> GetItems();

	/// <summary>
	/// The name must be non-null and non-empty and the source non-null, or an Exception is thrown;
	/// rank and depth are stored unchecked.
	/// </summary>
	protected Descriptor4(string name, int id, int rank, int depth, ParserBase source)
	{
		if (name == null || name.Length == 0)
			throw new Exception(StringDecoder2.GetString(1579525533));

		if (source == null)
			throw new Exception(StringDecoder2.GetString(1579525191));

		m_name = name;
		m_id = id;
		m_rank = rank;
		m_depth = depth;
		m_source = source;
	}

	public static int FlagOne = 1;

	public static int FlagTwo = 2;

	public static int FlagFour = 4;

	public static int FlagEight = 8;

	public static int FlagSixteen = 16;

	/// <summary>
	/// In hex these are 0xE00 and 0xFF00; ShareableFlag (0x10000) sits above HighMask, so
	/// GetCommonRank can OR it onto a rank without touching those bits.
	/// </summary>
	public static int OffsetMask = 3584;

	public static int HighMask = 65280;

	public static int ShareableFlag = 65536;

	public string GetName()
	{
		return m_name;
	}

	public int GetId()
	{
		return m_id;
	}

	public int GetRank()
	{
		return m_rank;
	}

	public int GetDepth()
	{
		return m_depth;
	}

	/// <summary>
	/// Returns null when no live owner is set, otherwise the owner's parent.
	/// </summary>
	public QueryRouter GetOwnerData()
	{
		Registry page = GetOwner();
		if (page == null)
			return null;
		return page.GetParent();
	}

	public ICounter3 GetQhbSource()
	{
		if (m_source is ICounter3 value)
			return value;

		return null;
	}

	public IIntOperations GetAapoSource()
	{
		if (m_source is IIntOperations value)
			return value;

		return null;
	}

	public Registry GetOwner()
	{
		if (m_owner != null && m_owner.IsAlive)
			return (Registry)m_owner.Target;

		return null;
	}

	public void SetOwner(Registry ctxPage)
	{
		WeakReference thisRef = m_owner;
		if (ctxPage == null)
		{
			m_owner = null;
			return;
		}

		// An owner can be set only when none is held or the previous one was collected; passing
		// null always clears it, and any other replacement throws InvalidOperationException.
		if (thisRef == null || !thisRef.IsAlive)
		{
			m_owner = new WeakReference(ctxPage);
			return;
		}

		throw new InvalidOperationException(StringDecoder2.GetString(1579525237));
	}

	public virtual void ExtractResources(Dictionary<string, Registry.Target> res_dict)
	{ }

	/// <summary>
	/// Returns -1 when the source is not an ICounter3, just as GetCount falls back to 0.
	/// </summary>
	public int LookupIndex(int ind)
	{
		if (m_source is ICounter3 val)
			return val.AdjustCount(ind);

		return -1;
	}

	public int GetCount()
	{
		if (m_source is ICounter3)
			return ((ICounter3)m_source).GetCount();

		return 0;
	}

	public override int GetHashCode()
	{
		int v = m_id;

		// Mixes id and name hash, e.g. id 2 with name hash 5 gives 2*3 + (5^2) = 13; it uses the
		// same two fields that IsEqualTo compares.
		v = v * 3 + (m_name.GetHashCode() ^ v);

		return v;
	}

	/// <summary>
	/// Checks whether this instance equals the given object.
	/// </summary>
	public bool IsEqualTo(object o)
	{
		// Null or a non-Descriptor4 gives false; otherwise both name and id must match.
		Descriptor4 other = o as Descriptor4;
		if (other != null)
		{
			if (m_name.Equals(other.m_name))
				return m_id == other.m_id;
		}

		return false;
	}

	/// <summary>
	/// Compares by name first, then by id.
	/// </summary>
	public int CompareOrder(object o)
	{
		Descriptor4 other = o as Descriptor4;
		// A null or foreign object returns -1, placing this descriptor before it.
		if (other == null)
			return -1;

		int cmp = m_name.CompareTo(other.m_name);
		if (cmp != 0)
			return cmp;

		if (m_id < other.m_id)
			return -1;
		if (m_id > other.m_id)
			return 1;

		return 0;
	}

	/// <summary>
	/// Stops at the first enabled descriptor; null or empty arrays give false.
	/// </summary>
	public static bool AnyEnabled(Descriptor4[] ret)
	{
		if (ret == null || ret.Length == 0)
			return false;

		for (int i = 0, c = ret.Length; i < c; i++)
			if (ret[i].IsEnabled())
				return true;

		return false;
	}

	public static int GetCommonRank(Descriptor4[] arr)
	{
		if (arr == null || arr.Length == 0)
			return 0;

		// res starts at 0, so the first loop always takes the first element's rank and breaks; the
		// second loop then throws if any rank differs. Ranks {3,3} with one enabled descriptor
		// give 3 | 65536 = 65539.
		int res = 0;
		for (int i = 0, s = arr.Length; i < s; i++)
		{
			int ep = arr[i].GetRank();
			if (res == 0)
			{
				res = ep;
				break;
			}
		}
		for (int i = 0, s = arr.Length; i < s; i++)
		{
			int ep = arr[i].GetRank();
			if (ep != res)
				throw new InvalidOperationException(
					StringDecoder2.GetString(1579525149)
					+ ep + StringDecoder2.GetString(1580711038) + res);
		}

		return res | (AnyEnabled(arr)
			? ShareableFlag : 0);
	}
}

sealed class LookupTable6 : BaseTable
{
	private int m_encodingParams;

	private int[] m_decMap;

	private int[][] m_dataMap;

	private bool m_built;

	public LookupTable6(AnnotatedSequence tok, string filter, string filter_decode_params, string encoded_data, int encoding_params, int[] dec_map, int[][] data_map, IStringResolver2 dec_context) : base(tok, filter, filter_decode_params, encoded_data, dec_context)
	{
		m_encodingParams = encoding_params;
		m_decMap = dec_map;
		m_dataMap = data_map;
	}

	/// <summary>
	/// The copy shares the same decode and data arrays; m_built is not copied and starts false.
	/// </summary>
	public LookupTable6(LookupTable6 p) : base((BaseTable)p)
	{
		m_encodingParams = p.m_encodingParams;
		m_decMap = p.m_decMap;
		m_dataMap = p.m_dataMap;
	}

	public int GetValueAt(int a)
	{
		// Indexes past the map, or a null map, read as 0.
		if (m_decMap != null)
		{
			if (a < m_decMap.Length)
				return m_decMap[a];
		}

		return 0;
	}

	public bool MatchesAll(qqb.Range p)
	{
		return MatchesFrom(p, 0);
	}

	public bool MatchesFrom(qqb.Range a, int b)
	{
		// The row is taken at offset b from cmrg and must stay below cmrh, else
		// IndexOutOfRangeException.
		if (cmrg + b < cmrh)
			return a.eqfp(
				m_dataMap[cmrg + b], m_encodingParams);

		throw new IndexOutOfRangeException();
	}

	public int[] GetRow()
	{
		return GetRowAt(0);
	}

	public int[] GetRowAt(int a)
	{
		if (cmrg + a < cmrh)
			return m_dataMap[cmrg + a];

		throw new IndexOutOfRangeException();
	}

	public bool ApplyVisitor(PatternElement a)
	{
		// The visit runs between cmrx and cmry.
		cmrx(a);
		bool res = a.Visit(this);
		cmry();
		return res;
	}

	public bool ApplyEntries(Registry.Slot[] a, int b)
	{
		if (a != null && a.Length != 0)
		{
			for (int i = 0, c = a.Length; i < c; i++)
			{
				Registry.Slot rv = a[i];
				if (rv != null)
				{
					Registry.Target r = rv.GetTarget();
					if (r != null)
					{
						// Each target gets a fresh copy, but a match sets the built flag on this
						// table; a later non-match does not clear it.
						LookupTable6 img = new LookupTable6(this);

						if (r.Matches(img, rv.GetIndex()))
						{
							SetBuilt(true);
						}
					}
				}
			}
			// Reached for any non-empty array, even if nothing matched, so the result is true; a
			// null or empty array skips cmsg and returns false.
			cmsg(b);

			return true;
		}

		return false;
	}

	public override void ResetState()
	{
		base.ResetState();
	}

	public void SetBuilt(bool a)
	{
		m_built = a;
	}

	public bool IsBuilt()
	{
		return m_built;
	}
}

sealed class ByteSlice
{
	private byte[] m_data;

	private int m_startPos;

	private int m_endPos;

	public ByteSlice(byte[] data)
	{
		m_data = data;
		m_startPos = 0;
		// The end index is inclusive, so an empty array gives start 0 and end -1.
		m_endPos = data.Length - 1;
	}

	public ByteSlice(byte[] data, int start_pos, int end_pos)
	{
		m_data = data;
		m_startPos = start_pos;
		m_endPos = end_pos;
	}

	[System.Runtime.CompilerServices.IndexerName("ByteAt")]
	public byte this[int i]
	{
		get
		{
			// Reads the whole array directly; start and end are not applied.
			return m_data[i];
		}
	}

	public byte[] GetBytes()
	{
		return m_data;
	}

	public int GetStartIndex()
	{
		return m_startPos;
	}

	public int GetEndIndex()
	{
		return m_endPos;
	}
}

sealed class HslAdjustment : StepChainTransform
{
	private Angle2 m_hue = new Angle2();

	private ChannelValue m_saturation = new ChannelValue(0d);

	private ChannelValue m_lightness = new ChannelValue(0d);

	public HslAdjustment()
	{ }

	public override IPathSegments Duplicate()
	{
		HslAdjustment restore = new HslAdjustment();

		// The channel and hue objects are handed over as the same instances before the steps are
		// copied.
		restore.SetLightness(GetLightness());
		restore.SetSaturation(GetSaturation());
		restore.SetHue(GetHue());

		CopyStepsTo(restore);

		return restore;
	}

	protected override ColorValue9 CreateTransform(DataSource a)
	{
		HslColor2 color = new HslColor2();
		// The hue value is divided by 360, so 180 becomes 0.5.
		color.SetHue(GetHue().GetCosine() / 360.0);
		color.SetLightness(GetLightness().envs());
		color.SetSaturation(GetSaturation().envs());

		return color.ToRgb();
	}

	public ChannelValue GetLightness()
	{
		return m_lightness;
	}

	public void SetLightness(ChannelValue value)
	{
		m_lightness = value;
	}

	public ChannelValue GetSaturation()
	{
		return m_saturation;
	}

	public void SetSaturation(ChannelValue value)
	{
		m_saturation = value;
	}

	public Angle2 GetHue()
	{
		return m_hue;
	}

	public void SetHue(Angle2 value)
	{
		m_hue = value;
	}
}

sealed class GrayscaleFilter : ColorFilterBase
{
	/// <summary>
	/// Converts the input color to gray, keeping its alpha.
	/// </summary>
	public override ColorValue9 Chain(ColorValue9 inputColor)
	{
		// These weights sum to 1, so gray stays within 0..255; pure red (255,0,0) gives 76.245,
		// truncated to 76.
		double num = 0.299 * inputColor.GetRed()
			+ 0.587 * inputColor.GetGreen()
			+ 0.114 * inputColor.GetBlue();

		return new ColorValue9(inputColor.GetAlpha(), (int)num,
			(int)num, (int)num);
	}

	public override IChainable2 GetTag()
	{
		return new GrayscaleFilter();
	}
}

sealed class OpacityFilter2 : TimedState
{
	public override ColorValue9 Chain(ColorValue9 inputColor)
	{
		// Alpha, red and green pass through; the last channel becomes 255 times the timestamp
		// value, e.g. 0.5 gives 127.5, which Math.Round's default midpoint-to-even rounding turns
		// into 128.
		ColorValue9 result = new ColorValue9(
			inputColor.GetAlpha(),
			inputColor.GetRed(),
			inputColor.GetGreen(),
			(int)Math.Round(255d
				* GetTimestamp().gouk()));

		return result;
	}

	protected override TimedState Create()
	{
		return new OpacityFilter2();
	}
}

sealed class EffectList : NodeBuilder
{
	private readonly List<SymbolReference2> m_stack
		= new List<SymbolReference2>();

	public EffectList()
	{ }

	/// <summary>
	/// Returns the live list, so callers see later additions and clears.
	/// </summary>
	internal List<SymbolReference2> GetItems()
	{
		return m_stack;
	}

	protected internal override void OnCreated()
	{
		// Clearing and capping capacity at 16 lets a reused builder start empty without holding a
		// large backing array.
		m_stack.Clear();
		if (m_stack.Capacity > 16)
			m_stack.Capacity = 16;
	}

	protected override void OnNodeCreated(SymbolReference2 a)
	{
		m_stack.Add(a);
	}
}
