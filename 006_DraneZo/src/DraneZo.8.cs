/*
 * Provides small runtime helpers: a null script value that answers queries with empty results, a
 * queue that feeds layout items into a cloned layout until one is rejected, a parser for inherited
 * cell border flags and colours, a date reformatter for pattern templates, a rectangle adapter and
 * wrappers that turn text into character sets. None of these types calls another. Border parsing
 * resolves parent contexts first, so a context's own items change what its ancestors produced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

[Serializable]
internal sealed class NullSource : ScriptValue
{
	/// <summary>
	/// Shared instance; the class holds no per-object state, so one object can serve every
	/// reference.
	/// </summary>
	public static NullSource Instance = new NullSource();

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKind()
	{
		return StringDecoder2.GetString(1580709356);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetLabel()
	{
		return StringDecoder2.GetString(1580493846);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int EntryCount()
	{
		return 0;
	}

	/// <summary>
	/// The write is dropped, so EntryCount stays 0.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetEntryCount(int count)
	{
	}

	public override bool IsTruthy()
	{
		return false;
	}

	public override double AsDouble()
	{
		return 0d;
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1580709356);
	}

	/// <summary>
	/// Returns null rather than an entity, so callers of Lookup must check for null.
	/// </summary>
	public override NamedEntity Lookup(string name)
	{
		return null;
	}

	public override IEnumerable<string> GetKeys()
	{
		return new string[0];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object value)
	{
	}

	public override void Attach(NamedEntity entity)
	{
	}

	public override bool ContainsInScope(string name)
	{
		return false;
	}

	public override bool ContainsKey(string key)
	{
		return false;
	}

	/// <summary>
	/// Reads give EmptyValue.Instance instead of null, and writes are ignored.
	/// </summary>
	public override Operand this[string key]
	{
		get
		{
			return EmptyValue.Instance;
		}

		set
		{
		}
	}
}

internal sealed class WorkQueue
{
	protected TableBuilder2 source;
	protected Queue<LayoutItem> pending = new Queue<LayoutItem>();

	public WorkQueue(TableBuilder2 builder)
	{
		source = builder;
	}

	public bool IsEmpty()
	{
		return pending.Count == 0;
	}

	public void Push(LayoutItem item)
	{
		pending.Enqueue(item);
	}

	public LayoutItem Pop()
	{
		return pending.Dequeue();
	}

	/// <summary>
	/// Builds one layout from the head of the queue and returns null when nothing could be placed.
	/// </summary>
	public SizedItem2 NextReady()
	{
		SizedItem2 layout = source.CloneLayout();
		PathCursor2 cursor = source.GetSource();
		// Each item the cursor accepts into the layout is removed; the loop stops at the first
		// rejected item and leaves it queued for the next call.
		while (pending.Count > 0 && cursor.TryAdjust(layout, pending.Peek()))
			Pop();
		// A break item at the head ends this layout and is consumed, so the next call starts after
		// it.
		if (pending.Count > 0 && pending.Peek() is BreakItem)
			Pop();
		// Happens when the first pending item is rejected or the queue was already empty.
		if (layout.GetCount() <= 0)
			return null;
		return layout;
	}
}

internal sealed class CellBorders
{
	/// <summary>
	/// Bit set read by the Has* methods; only the first three flags have a colour stored with them.
	/// </summary>
	private int flags;
	private Color primaryColor;
	private Color secondaryColor;
	private Color tertiaryColor;
	private const int PrimaryFlag = 1;
	private const int SecondaryFlag = 2;
	private const int TertiaryFlag = 4;
	private const int QuaternaryFlag = 8;

	public static CellBorders Parse(ParseContext context)
	{
		return ParseCore(context);
	}

	/// <summary>
	/// Resolves the parent chain first, so inherited borders form the starting value and this
	/// context's items are applied on top in order.
	/// </summary>
	private static CellBorders ParseCore(ParseContext context)
	{
		CellBorders result = null;
		ParseContext parent = context.GetParent();
		if (parent != null)
			result = ParseCore(parent);
		Value2 property = context.GetProperty(248);
		if (property != null)
		{
			foreach (Value2 item in property.GetItems())
			{
				int code = item.GetCode();
				// Resolved once per item and passed to colour conversion; it is null when the
				// context has no owner.
				DocumentContext2 document = context != null && context.GetOwner() != null ? context.GetOwner().GetDocumentContext() : null;
				// Clears every inherited flag and returns at once, so any later items in the list
				// are ignored; with no inherited borders the result stays null.
				if (code == 95)
				{
					if (result != null)
						result.flags = 0;
					return result;
				}
				// Set codes create the result on demand; for example, an inherited flags value of
				// 1 followed by code 103 gives 3.
				if (code == 153)
				{
					if (result == null)
						result = new CellBorders();
					result.flags |= PrimaryFlag;
					result.primaryColor = context.GetAttribute(72).ToColor(document);
				}
				else if (code == 92)
				{
					// Clear codes only change an existing result; without inherited borders they
					// are no-ops.
					if (result != null)
					{
						result.flags &= SecondaryFlag | TertiaryFlag | QuaternaryFlag;
						result.primaryColor = context.GetAttribute(72).ToColor(document);
					}
				}
				else if (code == 103)
				{
					if (result == null)
						result = new CellBorders();
					result.flags |= SecondaryFlag;
					result.secondaryColor = context.GetAttribute(72).ToColor(document);
				}
				else if (code == 91)
				{
					if (result != null)
					{
						result.flags &= PrimaryFlag | TertiaryFlag | QuaternaryFlag;
						result.secondaryColor = context.GetAttribute(72).ToColor(document);
					}
				}
				else if (code == 77)
				{
					if (result == null)
						result = new CellBorders();
					result.flags |= TertiaryFlag;
					result.tertiaryColor = context.GetAttribute(72).ToColor(document);
				}
				else if (code == 90)
				{
					if (result != null)
					{
						result.flags &= PrimaryFlag | SecondaryFlag | QuaternaryFlag;
						result.tertiaryColor = context.GetAttribute(72).ToColor(document);
					}
				}
				else if (code == 17)
				{
					if (result == null)
						result = new CellBorders();
					result.flags |= QuaternaryFlag;
				}
				else if (code == 86)
				{
					if (result != null)
						result.flags &= PrimaryFlag | SecondaryFlag | TertiaryFlag;
				}
				else
				{
					// Any unrecognised code aborts parsing with an exception that includes the
					// item's text.
					throw new LabelledItem(StringDecoder2.GetString(1579545981) + item.GetText());
				}
			}
		}
		return result;
	}

	public bool HasPrimary()
	{
		return (flags & PrimaryFlag) != 0;
	}

	public bool HasSecondary()
	{
		return (flags & SecondaryFlag) != 0;
	}

	public bool HasTertiary()
	{
		return (flags & TertiaryFlag) != 0;
	}

	public bool HasQuaternary()
	{
		return (flags & QuaternaryFlag) != 0;
	}

	public Color PrimaryColor()
	{
		return primaryColor;
	}

	public Color SecondaryColor()
	{
		return secondaryColor;
	}

	public Color TertiaryColor()
	{
		return tertiaryColor;
	}
}

internal sealed class DateFormatConverter : TextElement3
{
	internal override ConfigNode ParentNode()
	{
		return new DateFormatConverter();
	}

	internal static string GetDefaultName()
	{
		return StringDecoder2.GetString(1581079416);
	}

	internal override string GetName()
	{
		return GetDefaultName();
	}

	internal override string[] GetChildNames()
	{
		return new string[] { DrawingElement2.GetTypeName(), VersionReader.GetDisplayName(), CharacterTable.GetTableName(), MeasurementProvider.GetTitle() };
	}

	protected override PatternTemplate FindMatchingItem(ChoiceFieldBase field)
	{
		// The predicate is built once and kept in a static field, so later calls reuse the same
		// delegate.
		Predicate<PatternTemplate> predicate = PredicateCache.CachedPredicate;
		if (predicate == null)
		{
			predicate = new Predicate<PatternTemplate>((PatternTemplate template) =>
			{
				if (template.MatchesKey(StringDecoder2.GetString(1580670740)))
					return true;
				return !template.HasKey();
			});
			PredicateCache.CachedPredicate = predicate;
		}
		List<PatternTemplate> matches = field.FindOptions(predicate);
		// Returns the first template that has the matching key or no key at all, or null when none
		// match.
		if (matches == null || matches.Count <= 0)
			return null;
		return matches[0];
	}

	protected override bool TryFormatText(string text, PatternTemplate template, out string result)
	{
		string pattern = template.GetPattern();
		try
		{
			StringBuilder format = new StringBuilder(pattern.Length);
			// Maps D to d and Y to y so the pattern becomes a .NET custom format; for example,
			// DD/MM/YYYY becomes dd/MM/yyyy.
			for (int i = 0; i < pattern.Length; i++)
			{
				char ch = pattern[i];
				switch (ch)
				{
					case 'D':
						format.Append('d');
						break;
					case 'Y':
						format.Append('y');
						break;
					case 'M':
						format.Append('M');
						break;
					default:
						format.Append(ch);
						break;
				}
			}
			// Both parsing and formatting use the invariant culture, so the output does not depend
			// on the machine's locale.
			DateTime date = DateTime.Parse(text, CultureInfo.InvariantCulture);
			result = date.ToString(format.ToString(), CultureInfo.InvariantCulture);
			return true;
		}
		catch (Exception ex)
		{
			CommonHelpers.IgnoreException(ex);
		}
		// On any failure the input text is passed through unchanged and false is returned.
		result = text;
		return false;
	}

	[Serializable]
	private sealed class PredicateCache
	{
		public static Predicate<PatternTemplate> CachedPredicate;
		public static readonly PredicateCache Instance = new PredicateCache();
	}
}

internal sealed class Bounds3 : BoundsRectangle, IDomRect, IRectangleReadOnly
{
	/// <summary>
	/// Each property reads through the base rectangle but writes through a separate edge or size
	/// member.
	/// </summary>
	public double X
	{
		get
		{
			return base.X;
		}

		set
		{
			LeftEdge = value;
		}
	}

	public double Y
	{
		get
		{
			return base.Y;
		}

		set
		{
			TopEdge = value;
		}
	}

	public double Width
	{
		get
		{
			return base.Width;
		}

		set
		{
			WidthValue = value;
		}
	}

	public double Height
	{
		get
		{
			return base.Height;
		}

		set
		{
			HeightValue = value;
		}
	}

	/// <summary>
	/// Reports IDomRect as the contract this adapter is exposed under.
	/// </summary>
	public override Type GetContractType()
	{
		return typeof(IDomRect);
	}
}

internal static class CharSegments
{
	/// <summary>
	/// Wraps a whole string as a character set by first turning it into a slice.
	/// </summary>
	internal static CharacterSet<char> ToCharSegment(string text)
	{
		return new CharacterSet<char>(StringSlices.FromString(text));
	}

	internal static CharacterSet<char> ToCharSegment(ArraySlice<char> slice)
	{
		return new CharacterSet<char>(slice);
	}
}
