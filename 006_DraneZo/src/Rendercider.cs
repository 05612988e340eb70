/*
 * Builds and reads tagged tree elements, and holds a settings node, a four-byte packet header and
 * a fixed set of categories. The element helpers attach a token kind to an Extension element
 * through a private value class, and GetElementKind reads that kind back. The settings node
 * exposes its StateBag as a single menu entry and applies it to a document within a RenderContext.
 */
using System.Collections.Generic;

internal static class ElementHelpers
{
	/// <summary>
	/// Both factories build an Extension element with no options. They differ only in the token
	/// kind stored beside the value: directedge here, linkregion in CreateBinaryElement.
	/// </summary>
	internal static Element2 CreateTextElement(string value, int startLine, int startColumn, int endLine, int endColumn)
	{
		KindHolder holder = new KindHolder(TokenKind.directedge, value);
		Element2 element = new Element2(TokenKind2.Extension, holder, startLine, startColumn, endLine, endColumn, ElementOptions.None);
		return element;
	}
	internal static Element2 CreateBinaryElement(string value, int startLine, int startColumn, int endLine, int endColumn)
	{
		KindHolder holder = new KindHolder(TokenKind.linkregion, value);
		Element2 element = new Element2(TokenKind2.Extension, holder, startLine, startColumn, endLine, endColumn, ElementOptions.None);
		return element;
	}
	/// <summary>
	/// Returns Unknown unless the element is an Extension whose value is a KindHolder. Elements
	/// built by other code therefore read as Unknown.
	/// </summary>
	public static TokenKind GetElementKind(this Element2 element)
	{
		KindHolder holder = element.apyr as KindHolder;
		if (element.apys != TokenKind2.Extension || holder == null)
		{
			return TokenKind.Unknown;
		}
		return holder.ReadKind();
	}
	/// <summary>
	/// Keeps a token kind next to the element's value, set once in the constructor.
	/// </summary>
	private sealed class KindHolder : Element2.ElementValue
	{
		private TokenKind kind;
		public KindHolder(TokenKind kind, object value)
			: base(value)
		{
			SetKind(kind);
		}
		public TokenKind ReadKind()
		{
			return kind;
		}
		private void SetKind(TokenKind value)
		{
			kind = value;
		}
	}
}
internal sealed class SettingsNode : IResourceGroups
{
	private StateBag store = new StateBag();
	public SettingsNode()
	{
	}
	public StateBag GetStore()
	{
		return store;
	}
	public Dependency[] __n23cf4b1bdf021bc8e8bbed4e()
	{
		return new Dependency[0];
	}
	/// <summary>
	/// Returns a single entry that wraps the StateBag, so callers reach the same store that Apply
	/// uses.
	/// </summary>
	public MenuEntry[] GetImageList()
	{
		System.Collections.Generic.List<MenuEntry> entries = new System.Collections.Generic.List<MenuEntry>();
		entries.Add(new MenuEntry(StringTable3.fnyf(-1479920185), (IResourceGroups)store));
		return entries.ToArray();
	}
	/// <summary>
	/// Calls context.fwci with an entry for this node, then lets the store process the document,
	/// then calls context.fwcj, in that order.
	/// </summary>
	public void Apply(Document2 document, RenderContext context)
	{
		string name = StringTable3.fnyf(-1479918806);
		context.fwci(new MenuEntry(name, this));
		store.gqtk(document, context);
		context.fwcj();
	}
}
internal sealed class PacketHeader
{
	private byte typeCode;
	private byte lengthCode;
	private byte flags;
	private byte reserved;
	internal byte GetTypeCode()
	{
		return typeCode;
	}
	internal void SetTypeCode(byte value)
	{
		typeCode = value;
	}
	internal byte GetLengthCode()
	{
		return lengthCode;
	}
	internal void SetLengthCode(byte value)
	{
		lengthCode = value;
	}
	internal byte GetFlags()
	{
		return flags;
	}
	internal void SetFlags(byte value)
	{
		flags = value;
	}
	internal byte GetReserved()
	{
		return reserved;
	}
	internal void SetReserved(byte value)
	{
		reserved = value;
	}
	/// <summary>
	/// When the top flag bit is set (flags of 128 or more), both bit tests return false and
	/// GetPriority returns 0.
	/// </summary>
	internal bool IsBitOneClear()
	{
		if (GetFlags() >= 128)
		{
			return false;
		}
		return (GetFlags() >> 1 & 1) == 0;
	}
	internal bool IsBitZeroClear()
	{
		if (GetFlags() >= 128)
		{
			return false;
		}
		return (GetFlags() & 1) == 0;
	}
	/// <summary>
	/// Otherwise priority is the upper six bits. For flags 13 (binary 1101), bit zero is set, bit
	/// one is clear, and priority is 13 &gt;&gt; 2 = 3.
	/// </summary>
	internal byte GetPriority()
	{
		if (GetFlags() >= 128)
		{
			return 0;
		}
		return (byte)(GetFlags() >> 2);
	}
	/// <summary>
	/// The array order sets which format placeholder gets each value, so index 0 is the type code
	/// and index 6 the reserved byte.
	/// </summary>
	public override string ToString()
	{
		string format = StringTable3.fnyf(-1478843327);
		object[] values = new object[7];
		values[0] = GetTypeCode();
		values[1] = GetLengthCode();
		values[2] = GetFlags();
		values[3] = IsBitOneClear();
		values[4] = IsBitZeroClear();
		values[5] = GetPriority();
		values[6] = GetReserved();
		return string.Format(format, values);
	}
}
/// <summary>
/// The constructor is private, so the three static instances are the only ones.
/// </summary>
internal sealed class Category
{
	public static Category Primary;
	public static Category Secondary;
	public static Category Tertiary;
	private readonly string label;
	private static System.Collections.Generic.List<Category> all;
	static Category()
	{
		Primary = new Category(StringTable3.fnyf(-1478980068));
		Secondary = new Category(StringTable3.fnyf(-1478980047));
		Tertiary = new Category(StringTable3.fnyf(-1478969697));
		all = new System.Collections.Generic.List<Category>();
		all.Add(Primary);
		all.Add(Secondary);
		all.Add(Tertiary);
	}
	private Category(string label)
	{
		this.label = label;
	}
	/// <summary>
	/// Yields Primary, Secondary, then Tertiary, the order they were added in the static
	/// constructor.
	/// </summary>
	public static System.Collections.Generic.IEnumerable<Category> GetAll()
	{
		return all;
	}
	public string GetLabel()
	{
		return label;
	}
}
