/*
 * Stores a CSS style declaration as a map from integer property ids to property entries, alongside
 * a list that records the order in which ids were first added. Reads and writes by name are turned
 * into ids by the binding context in pool. Writes made through SetProperty or the CSSText setter
 * build declaration text, have pool parse it into a temporary declaration, and merge that
 * declaration's entries into this one. Shorthand names are passed to an ICssShorthand, which
 * computes the value on read and supplies longhand names on removal. Changes made through the
 * CSSText setter, SetProperty and RemoveProperty are reported to subscribers through the notifier.
 * The id-based setters such as SetIndexedValue, SetPropertyImportant and SetValueAt change entries
 * without reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal class CssStyleDeclaration : ICssNode, ICssStyleDeclaration2, IEnumerable<string>, IEnumerable, ICssStyleDeclaration, IEnumerable<CssPropertyEntry>, IDisposable, ISubscribable<CssStyleDeclaration>
{
	/// <summary>
	/// Binding context used to map names and ColumnKind keys to property ids, parse style text,
	/// report shorthands and give property names back for ids.
	/// </summary>
	internal readonly BindingContext pool;

	/// <summary>
	/// Set only by SetValueAt, which stores here the earlier value of the "display" entry the first
	/// time that entry is overwritten while this field is still null.
	/// </summary>
	private CssValue currentValue;

	/// <summary>
	/// Property ids in the order they were first added, each id at most once. The integer indexer
	/// and IndexOfName use this list; AddEntry, RemoveProperty, ClearEntries, the CSSText setter
	/// and Dispose2 keep it in step with properties.
	/// </summary>
	private readonly List<int> propertyOrder = new List<int>();

	/// <summary>
	/// One entry per property id. Both enumerators walk this dictionary's values, so their order
	/// follows the dictionary and not propertyOrder.
	/// </summary>
	private Dictionary<int, CssPropertyEntry> properties = new Dictionary<int, CssPropertyEntry>();

	/// <summary>
	/// Receives a Report after the CSSText setter, SetProperty and RemoveProperty. Dispose2 sets it
	/// to null, so Subscribe and those writers must run before Dispose.
	/// </summary>
	private ChangeNotifier<CssStyleDeclaration> notifier = new ChangeNotifier<CssStyleDeclaration>();

	/// <summary>
	/// Per-declaration flag set; the CssDeclarationFlags constructor sets DefaultFlag, so every new
	/// declaration starts with that flag on.
	/// </summary>
	public readonly CssDeclarationFlags Flags = new CssDeclarationFlags();

	/// <summary>
	/// The readiness call on the owner's services runs before pool is assigned; if it throws, no
	/// declaration is built.
	/// </summary>
	internal CssStyleDeclaration(BindingContext context)
	{
		context.GetOwner().GetEnvironment().GetServices().EnsureReady();
		pool = context;
	}

	/// <summary>
	/// Yields the raw CssPropertyEntry objects for IEnumerable&lt;CssPropertyEntry&gt;, in
	/// dictionary order.
	/// </summary>
	private sealed class EntryEnumerator : IEnumerator<CssPropertyEntry>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<CssPropertyEntry> entryEnumerator;

		public CssPropertyEntry Current => entryEnumerator.Current;

		object IEnumerator.Current => entryEnumerator.Current;

		public EntryEnumerator(CssStyleDeclaration declaration)
		{
			// The dictionary's value enumerator is a struct; casting it to the interface boxes it
			// once, so MoveNext on the readonly field advances one shared instance instead of a
			// defensive copy.
			entryEnumerator = (IEnumerator<CssPropertyEntry>)declaration.properties.Values.GetEnumerator();
		}

		public void Dispose()
		{
			entryEnumerator.Dispose();
		}

		public bool MoveNext()
		{
			return entryEnumerator.MoveNext();
		}

		public void Reset()
		{
			entryEnumerator.Reset();
		}
	}

	/// <summary>
	/// Yields the CSS text of each entry's value, not the property names, for the default string
	/// enumeration.
	/// </summary>
	private sealed class CssTextEnumerator : IEnumerator<string>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<CssPropertyEntry> textEnumerator;

		public string Current
		{
			get
			{
				// An entry whose value is null yields an empty string, so callers never receive
				// null from Current.
				CssValue cssValue = textEnumerator.Current.GetValue();
				if (cssValue == null)
				{
					return string.Empty;
				}
				return cssValue.CSSText;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				string cSSText = Current;
				return cSSText;
			}
		}

		public CssTextEnumerator(CssStyleDeclaration declaration)
		{
			// Boxed through the interface cast for the same reason as in EntryEnumerator, so the
			// readonly field keeps its position between MoveNext calls.
			textEnumerator = (IEnumerator<CssPropertyEntry>)declaration.properties.Values.GetEnumerator();
		}

		public void Dispose()
		{
			textEnumerator.Dispose();
		}

		public bool MoveNext()
		{
			return textEnumerator.MoveNext();
		}

		public void Reset()
		{
			textEnumerator.Reset();
		}
	}

	/// <summary>
	/// Defines four flag ids, registered once in the static constructor and shared by every
	/// declaration's flag set.
	/// </summary>
	internal sealed class CssDeclarationFlags : CssFlagSet
	{
		public static readonly int DefaultFlag;

		public static readonly int ReadOnlyCheckFlag;

		public static readonly int ProcessingLazyValueFlag;

		public static readonly int TrackChangesFlag;

		protected static readonly CssFlagSet.FlagSet FlagDefinitions;

		public CssDeclarationFlags()
		{
			// Every new flag set begins with DefaultFlag on; the other three start off.
			Set(DefaultFlag);
		}

		protected override CssFlagSet.FlagSet GetFlagsSource()
		{
			return FlagDefinitions;
		}

		/// <summary>
		/// Each static field receives the id that Register returned for the string on its own line.
		/// DefaultFlag is the fourth registration. All ids are assigned before the static
		/// constructor returns, so no instance sees a partial set.
		/// </summary>
		static CssDeclarationFlags()
		{
			CssFlagSet.FlagSet flagSet = new CssFlagSet.FlagSet();
			int num = flagSet.Register("exclude_parser_observer");
			int num2 = flagSet.Register("exclude_notify_observers_current");
			int num3 = flagSet.Register("processing_lazy_value");
			DefaultFlag = flagSet.Register("lazy_value_is_defined_by_user");
			FlagDefinitions = flagSet;
			ReadOnlyCheckFlag = num;
			TrackChangesFlag = num2;
			ProcessingLazyValueFlag = num3;
		}
	}

	public string CSSText
	{
		get
		{
			// Serialization of the whole declaration is left to CssSerializer, which receives this
			// instance.
			return CssSerializer.Serialize(this);
		}
		set
		{
			// When ReadOnlyCheckFlag is set, ReadOnlyGuard.ThrowReadOnly is called before anything
			// is cleared.
			if (Flags.Has(CssDeclarationFlags.ReadOnlyCheckFlag))
			{
				ReadOnlyGuard.ThrowReadOnly();
			}
			// Both collections are cleared first, so the new text replaces all entries. Null or
			// empty text leaves the declaration empty, and observers are still notified.
			properties.Clear();
			propertyOrder.Clear();
			if (!string.IsNullOrEmpty(value))
			{
				// The parser result is cast to CssStyleDeclaration to reach its entries, so
				// ParseStyle must return that type. Its entries are merged in its dictionary order
				// through AddEntry, which rebuilds propertyOrder here.
				foreach (KeyValuePair<int, CssPropertyEntry> property in ((CssStyleDeclaration)pool.ParseStyle(value, null)).properties)
				{
					AddEntry(property.Value);
				}
			}
			notifier.Report(this);
		}
	}

	/// <summary>
	/// Counts every entry in properties, including entries made by GetOrCreateEntry whatever their
	/// IsSet state.
	/// </summary>
	public virtual int Length => properties.Count;

	/// <summary>
	/// Positional lookup through propertyOrder. After properties A and then B are added, [0] is A's
	/// name and [1] is B's. For [2], Count - 1 = 1 &lt; 2, so it returns an empty string instead of
	/// throwing, as do negative indices.
	/// </summary>
	public string this[int index]
	{
		get
		{
			if (index < 0 || propertyOrder.Count - 1 < index)
			{
				return string.Empty;
			}
			int num = propertyOrder[index];
			CssPropertyEntry cssProperty = FindEntryByIndex(num);
			if (cssProperty == null)
			{
				return string.Empty;
			}
			// The name comes from pool for the entry's id, not from stored text.
			return pool.GetPropertyName(cssProperty.GetNameId());
		}
	}

	/// <summary>
	/// This base type has no parent rule; subclasses may override it.
	/// </summary>
	public virtual ICssRule ParentRule => null;

	/// <summary>
	/// Each typed accessor reads through GetPropertyValue and writes through SetProperty with an
	/// empty priority. An assignment never adds !important, and assigning null or an empty string
	/// removes the property.
	/// </summary>
	public string Azimuth
	{
		get
		{
			return GetPropertyValue("azimuth");
		}
		set
		{
			SetProperty("azimuth", value, string.Empty);
		}
	}

	public string Background
	{
		get
		{
			return GetPropertyValue("background");
		}
		set
		{
			SetProperty("background", value, string.Empty);
		}
	}

	public string BackgroundAttachment
	{
		get
		{
			return GetPropertyValue("background-attachment");
		}
		set
		{
			SetProperty("background-attachment", value, string.Empty);
		}
	}

	public string BackgroundColor
	{
		get
		{
			return GetPropertyValue("background-color");
		}
		set
		{
			SetProperty("background-color", value, string.Empty);
		}
	}

	public string BackgroundImage
	{
		get
		{
			return GetPropertyValue("background-image");
		}
		set
		{
			SetProperty("background-image", value, string.Empty);
		}
	}

	public string BackgroundPosition
	{
		get
		{
			return GetPropertyValue("background-position");
		}
		set
		{
			SetProperty("background-position", value, string.Empty);
		}
	}

	public string BackgroundRepeat
	{
		get
		{
			return GetPropertyValue("background-repeat");
		}
		set
		{
			SetProperty("background-repeat", value, string.Empty);
		}
	}

	public string Border
	{
		get
		{
			return GetPropertyValue("border");
		}
		set
		{
			SetProperty("border", value, string.Empty);
		}
	}

	public string BorderCollapse
	{
		get
		{
			return GetPropertyValue("border-collapse");
		}
		set
		{
			SetProperty("border-collapse", value, string.Empty);
		}
	}

	public string BorderColor
	{
		get
		{
			return GetPropertyValue("border-color");
		}
		set
		{
			SetProperty("border-color", value, string.Empty);
		}
	}

	public string BorderSpacing
	{
		get
		{
			return GetPropertyValue("border-spacing");
		}
		set
		{
			SetProperty("border-spacing", value, string.Empty);
		}
	}

	public string BorderStyle
	{
		get
		{
			return GetPropertyValue("border-style");
		}
		set
		{
			SetProperty("border-style", value, string.Empty);
		}
	}

	public string BorderTop
	{
		get
		{
			return GetPropertyValue("border-top");
		}
		set
		{
			SetProperty("border-top", value, string.Empty);
		}
	}

	public string BorderRight
	{
		get
		{
			return GetPropertyValue("border-right");
		}
		set
		{
			SetProperty("border-right", value, string.Empty);
		}
	}

	public string BorderBottom
	{
		get
		{
			return GetPropertyValue("border-bottom");
		}
		set
		{
			SetProperty("border-bottom", value, string.Empty);
		}
	}

	public string BorderLeft
	{
		get
		{
			return GetPropertyValue("border-left");
		}
		set
		{
			SetProperty("border-left", value, string.Empty);
		}
	}

	public string BorderTopColor
	{
		get
		{
			return GetPropertyValue("border-top-color");
		}
		set
		{
			SetProperty("border-top-color", value, string.Empty);
		}
	}

	public string BorderRightColor
	{
		get
		{
			return GetPropertyValue("border-right-color");
		}
		set
		{
			SetProperty("border-right-color", value, string.Empty);
		}
	}

	public string BorderBottomColor
	{
		get
		{
			return GetPropertyValue("border-bottom-color");
		}
		set
		{
			SetProperty("border-bottom-color", value, string.Empty);
		}
	}

	public string BorderLeftColor
	{
		get
		{
			return GetPropertyValue("border-left-color");
		}
		set
		{
			SetProperty("border-left-color", value, string.Empty);
		}
	}

	public string BorderTopStyle
	{
		get
		{
			return GetPropertyValue("border-top-style");
		}
		set
		{
			SetProperty("border-top-style", value, string.Empty);
		}
	}

	public string BorderRightStyle
	{
		get
		{
			return GetPropertyValue("border-right-style");
		}
		set
		{
			SetProperty("border-right-style", value, string.Empty);
		}
	}

	public string BorderBottomStyle
	{
		get
		{
			return GetPropertyValue("border-bottom-style");
		}
		set
		{
			SetProperty("border-bottom-style", value, string.Empty);
		}
	}

	public string BorderLeftStyle
	{
		get
		{
			return GetPropertyValue("border-left-style");
		}
		set
		{
			SetProperty("border-left-style", value, string.Empty);
		}
	}

	public string BorderTopWidth
	{
		get
		{
			return GetPropertyValue("border-top-width");
		}
		set
		{
			SetProperty("border-top-width", value, string.Empty);
		}
	}

	public string BorderRightWidth
	{
		get
		{
			return GetPropertyValue("border-right-width");
		}
		set
		{
			SetProperty("border-right-width", value, string.Empty);
		}
	}

	public string BorderBottomWidth
	{
		get
		{
			return GetPropertyValue("border-bottom-width");
		}
		set
		{
			SetProperty("border-bottom-width", value, string.Empty);
		}
	}

	public string BorderLeftWidth
	{
		get
		{
			return GetPropertyValue("border-left-width");
		}
		set
		{
			SetProperty("border-left-width", value, string.Empty);
		}
	}

	public string BorderWidth
	{
		get
		{
			return GetPropertyValue("border-width");
		}
		set
		{
			SetProperty("border-width", value, string.Empty);
		}
	}

	public string Bottom
	{
		get
		{
			return GetPropertyValue("bottom");
		}
		set
		{
			SetProperty("bottom", value, string.Empty);
		}
	}

	public string CaptionSide
	{
		get
		{
			return GetPropertyValue("caption-side");
		}
		set
		{
			SetProperty("caption-side", value, string.Empty);
		}
	}

	public string Clear
	{
		get
		{
			return GetPropertyValue("clear");
		}
		set
		{
			SetProperty("clear", value, string.Empty);
		}
	}

	public string Clip
	{
		get
		{
			return GetPropertyValue("clip");
		}
		set
		{
			SetProperty("clip", value, string.Empty);
		}
	}

	public string Color
	{
		get
		{
			return GetPropertyValue("color");
		}
		set
		{
			SetProperty("color", value, string.Empty);
		}
	}

	public string Content
	{
		get
		{
			return GetPropertyValue("content");
		}
		set
		{
			SetProperty("content", value, string.Empty);
		}
	}

	public string CounterIncrement
	{
		get
		{
			return GetPropertyValue("counter-increment");
		}
		set
		{
			SetProperty("counter-increment", value, string.Empty);
		}
	}

	public string CounterReset
	{
		get
		{
			return GetPropertyValue("counter-reset");
		}
		set
		{
			SetProperty("counter-reset", value, string.Empty);
		}
	}

	public string Cue
	{
		get
		{
			return GetPropertyValue("cue");
		}
		set
		{
			SetProperty("cue", value, string.Empty);
		}
	}

	public string CueAfter
	{
		get
		{
			return GetPropertyValue("cue-after");
		}
		set
		{
			SetProperty("cue-after", value, string.Empty);
		}
	}

	public string CueBefore
	{
		get
		{
			return GetPropertyValue("cue-before");
		}
		set
		{
			SetProperty("cue-before", value, string.Empty);
		}
	}

	public string Cursor
	{
		get
		{
			return GetPropertyValue("cursor");
		}
		set
		{
			SetProperty("cursor", value, string.Empty);
		}
	}

	public string Direction
	{
		get
		{
			return GetPropertyValue("direction");
		}
		set
		{
			SetProperty("direction", value, string.Empty);
		}
	}

	public string Display
	{
		get
		{
			return GetPropertyValue("display");
		}
		set
		{
			SetProperty("display", value, string.Empty);
		}
	}

	public string Elevation
	{
		get
		{
			return GetPropertyValue("elevation");
		}
		set
		{
			SetProperty("elevation", value, string.Empty);
		}
	}

	public string EmptyCells
	{
		get
		{
			return GetPropertyValue("empty-cells");
		}
		set
		{
			SetProperty("empty-cells", value, string.Empty);
		}
	}

	public string Float
	{
		get
		{
			return GetPropertyValue("float");
		}
		set
		{
			SetProperty("float", value, string.Empty);
		}
	}

	public string Font
	{
		get
		{
			return GetPropertyValue("font");
		}
		set
		{
			SetProperty("font", value, string.Empty);
		}
	}

	public string FontFamily
	{
		get
		{
			return GetPropertyValue("font-family");
		}
		set
		{
			SetProperty("font-family", value, string.Empty);
		}
	}

	public string FontSize
	{
		get
		{
			return GetPropertyValue("font-size");
		}
		set
		{
			SetProperty("font-size", value, string.Empty);
		}
	}

	public string FontSizeAdjust
	{
		get
		{
			return GetPropertyValue("font-size-adjust");
		}
		set
		{
			SetProperty("font-size-adjust", value, string.Empty);
		}
	}

	public string FontStretch
	{
		get
		{
			return GetPropertyValue("font-stretch");
		}
		set
		{
			SetProperty("font-stretch", value, string.Empty);
		}
	}

	public string FontStyle
	{
		get
		{
			return GetPropertyValue("font-style");
		}
		set
		{
			SetProperty("font-style", value, string.Empty);
		}
	}

	public string FontVariant
	{
		get
		{
			return GetPropertyValue("font-variant");
		}
		set
		{
			SetProperty("font-variant", value, string.Empty);
		}
	}

	public string FontWeight
	{
		get
		{
			return GetPropertyValue("font-weight");
		}
		set
		{
			SetProperty("font-weight", value, string.Empty);
		}
	}

	public string Height
	{
		get
		{
			return GetPropertyValue("height");
		}
		set
		{
			SetProperty("height", value, string.Empty);
		}
	}

	public string Left
	{
		get
		{
			return GetPropertyValue("left");
		}
		set
		{
			SetProperty("left", value, string.Empty);
		}
	}

	public string LetterSpacing
	{
		get
		{
			return GetPropertyValue("letter-spacing");
		}
		set
		{
			SetProperty("letter-spacing", value, string.Empty);
		}
	}

	public string LineHeight
	{
		get
		{
			return GetPropertyValue("line-height");
		}
		set
		{
			SetProperty("line-height", value, string.Empty);
		}
	}

	public string ListStyle
	{
		get
		{
			return GetPropertyValue("list-style");
		}
		set
		{
			SetProperty("list-style", value, string.Empty);
		}
	}

	public string ListStyleImage
	{
		get
		{
			return GetPropertyValue("list-style-image");
		}
		set
		{
			SetProperty("list-style-image", value, string.Empty);
		}
	}

	public string ListStylePosition
	{
		get
		{
			return GetPropertyValue("list-style-position");
		}
		set
		{
			SetProperty("list-style-position", value, string.Empty);
		}
	}

	public string ListStyleType
	{
		get
		{
			return GetPropertyValue("list-style-type");
		}
		set
		{
			SetProperty("list-style-type", value, string.Empty);
		}
	}

	public string Margin
	{
		get
		{
			return GetPropertyValue("margin");
		}
		set
		{
			SetProperty("margin", value, string.Empty);
		}
	}

	public string MarginTop
	{
		get
		{
			return GetPropertyValue("margin-top");
		}
		set
		{
			SetProperty("margin-top", value, string.Empty);
		}
	}

	public string MarginRight
	{
		get
		{
			return GetPropertyValue("margin-right");
		}
		set
		{
			SetProperty("margin-right", value, string.Empty);
		}
	}

	public string MarginBottom
	{
		get
		{
			return GetPropertyValue("margin-bottom");
		}
		set
		{
			SetProperty("margin-bottom", value, string.Empty);
		}
	}

	public string MarginLeft
	{
		get
		{
			return GetPropertyValue("margin-left");
		}
		set
		{
			SetProperty("margin-left", value, string.Empty);
		}
	}

	public string MarkerOffset
	{
		get
		{
			return GetPropertyValue("marker-offset");
		}
		set
		{
			SetProperty("marker-offset", value, string.Empty);
		}
	}

	public string Marks
	{
		get
		{
			return GetPropertyValue("marks");
		}
		set
		{
			SetProperty("marks", value, string.Empty);
		}
	}

	public string MaxHeight
	{
		get
		{
			return GetPropertyValue("max-height");
		}
		set
		{
			SetProperty("max-height", value, string.Empty);
		}
	}

	public string MaxWidth
	{
		get
		{
			return GetPropertyValue("max-width");
		}
		set
		{
			SetProperty("max-width", value, string.Empty);
		}
	}

	public string MinHeight
	{
		get
		{
			return GetPropertyValue("min-height");
		}
		set
		{
			SetProperty("min-height", value, string.Empty);
		}
	}

	public string MinWidth
	{
		get
		{
			return GetPropertyValue("min-width");
		}
		set
		{
			SetProperty("min-width", value, string.Empty);
		}
	}

	public string Orphans
	{
		get
		{
			return GetPropertyValue("orphans");
		}
		set
		{
			SetProperty("orphans", value, string.Empty);
		}
	}

	public string Outline
	{
		get
		{
			return GetPropertyValue("outline");
		}
		set
		{
			SetProperty("outline", value, string.Empty);
		}
	}

	public string OutlineColor
	{
		get
		{
			return GetPropertyValue("outline-color");
		}
		set
		{
			SetProperty("outline-color", value, string.Empty);
		}
	}

	public string OutlineStyle
	{
		get
		{
			return GetPropertyValue("outline-style");
		}
		set
		{
			SetProperty("outline-style", value, string.Empty);
		}
	}

	public string OutlineWidth
	{
		get
		{
			return GetPropertyValue("outline-width");
		}
		set
		{
			SetProperty("outline-width", value, string.Empty);
		}
	}

	public string Overflow
	{
		get
		{
			return GetPropertyValue("overflow");
		}
		set
		{
			SetProperty("overflow", value, string.Empty);
		}
	}

	public string Padding
	{
		get
		{
			return GetPropertyValue("padding");
		}
		set
		{
			SetProperty("padding", value, string.Empty);
		}
	}

	public string PaddingTop
	{
		get
		{
			return GetPropertyValue("padding-top");
		}
		set
		{
			SetProperty("padding-top", value, string.Empty);
		}
	}

	public string PaddingRight
	{
		get
		{
			return GetPropertyValue("padding-right");
		}
		set
		{
			SetProperty("padding-right", value, string.Empty);
		}
	}

	public string PaddingBottom
	{
		get
		{
			return GetPropertyValue("padding-bottom");
		}
		set
		{
			SetProperty("padding-bottom", value, string.Empty);
		}
	}

	public string PaddingLeft
	{
		get
		{
			return GetPropertyValue("padding-left");
		}
		set
		{
			SetProperty("padding-left", value, string.Empty);
		}
	}

	public string Page
	{
		get
		{
			return GetPropertyValue("page");
		}
		set
		{
			SetProperty("page", value, string.Empty);
		}
	}

	public string PageBreakAfter
	{
		get
		{
			return GetPropertyValue("page-break-after");
		}
		set
		{
			SetProperty("page-break-after", value, string.Empty);
		}
	}

	public string PageBreakBefore
	{
		get
		{
			return GetPropertyValue("page-break-before");
		}
		set
		{
			SetProperty("page-break-before", value, string.Empty);
		}
	}

	public string PageBreakInside
	{
		get
		{
			return GetPropertyValue("page-break-inside");
		}
		set
		{
			SetProperty("page-break-inside", value, string.Empty);
		}
	}

	public string Pause
	{
		get
		{
			return GetPropertyValue("pause");
		}
		set
		{
			SetProperty("pause", value, string.Empty);
		}
	}

	public string PauseAfter
	{
		get
		{
			return GetPropertyValue("pause-after");
		}
		set
		{
			SetProperty("pause-after", value, string.Empty);
		}
	}

	public string PauseBefore
	{
		get
		{
			return GetPropertyValue("pause-before");
		}
		set
		{
			SetProperty("pause-before", value, string.Empty);
		}
	}

	public string Pitch
	{
		get
		{
			return GetPropertyValue("pitch");
		}
		set
		{
			SetProperty("pitch", value, string.Empty);
		}
	}

	public string PitchRange
	{
		get
		{
			return GetPropertyValue("pitch-range");
		}
		set
		{
			SetProperty("pitch-range", value, string.Empty);
		}
	}

	public string PlayDuring
	{
		get
		{
			return GetPropertyValue("play-during");
		}
		set
		{
			SetProperty("play-during", value, string.Empty);
		}
	}

	public string Position
	{
		get
		{
			return GetPropertyValue("position");
		}
		set
		{
			SetProperty("position", value, string.Empty);
		}
	}

	public string Quotes
	{
		get
		{
			return GetPropertyValue("quotes");
		}
		set
		{
			SetProperty("quotes", value, string.Empty);
		}
	}

	public string Richness
	{
		get
		{
			return GetPropertyValue("richness");
		}
		set
		{
			SetProperty("richness", value, string.Empty);
		}
	}

	public string Right
	{
		get
		{
			return GetPropertyValue("right");
		}
		set
		{
			SetProperty("right", value, string.Empty);
		}
	}

	public string Size
	{
		get
		{
			return GetPropertyValue("size");
		}
		set
		{
			SetProperty("size", value, string.Empty);
		}
	}

	public string Speak
	{
		get
		{
			return GetPropertyValue("speak");
		}
		set
		{
			SetProperty("speak", value, string.Empty);
		}
	}

	public string SpeakHeader
	{
		get
		{
			return GetPropertyValue("speak-header");
		}
		set
		{
			SetProperty("speak-header", value, string.Empty);
		}
	}

	public string SpeakNumeral
	{
		get
		{
			return GetPropertyValue("speak-numeral");
		}
		set
		{
			SetProperty("speak-numeral", value, string.Empty);
		}
	}

	public string SpeakPunctuation
	{
		get
		{
			return GetPropertyValue("speak-punctuation");
		}
		set
		{
			SetProperty("speak-punctuation", value, string.Empty);
		}
	}

	public string SpeechRate
	{
		get
		{
			return GetPropertyValue("speech-rate");
		}
		set
		{
			SetProperty("speech-rate", value, string.Empty);
		}
	}

	public string Stress
	{
		get
		{
			return GetPropertyValue("stress");
		}
		set
		{
			SetProperty("stress", value, string.Empty);
		}
	}

	public string TableLayout
	{
		get
		{
			return GetPropertyValue("table-layout");
		}
		set
		{
			SetProperty("table-layout", value, string.Empty);
		}
	}

	public string TextAlign
	{
		get
		{
			return GetPropertyValue("text-align");
		}
		set
		{
			SetProperty("text-align", value, string.Empty);
		}
	}

	public string TextDecoration
	{
		get
		{
			return GetPropertyValue("text-decoration");
		}
		set
		{
			SetProperty("text-decoration", value, string.Empty);
		}
	}

	public string TextIndent
	{
		get
		{
			return GetPropertyValue("text-indent");
		}
		set
		{
			SetProperty("text-indent", value, string.Empty);
		}
	}

	public string TextShadow
	{
		get
		{
			return GetPropertyValue("text-shadow");
		}
		set
		{
			SetProperty("text-shadow", value, string.Empty);
		}
	}

	public string TextTransform
	{
		get
		{
			return GetPropertyValue("text-transform");
		}
		set
		{
			SetProperty("text-transform", value, string.Empty);
		}
	}

	public string Top
	{
		get
		{
			return GetPropertyValue("top");
		}
		set
		{
			SetProperty("top", value, string.Empty);
		}
	}

	public string UnicodeBidi
	{
		get
		{
			return GetPropertyValue("unicode-bidi");
		}
		set
		{
			SetProperty("unicode-bidi", value, string.Empty);
		}
	}

	public string VerticalAlign
	{
		get
		{
			return GetPropertyValue("vertical-align");
		}
		set
		{
			SetProperty("vertical-align", value, string.Empty);
		}
	}

	public string Visibility
	{
		get
		{
			return GetPropertyValue("visibility");
		}
		set
		{
			SetProperty("visibility", value, string.Empty);
		}
	}

	public string VoiceFamily
	{
		get
		{
			return GetPropertyValue("voice-family");
		}
		set
		{
			SetProperty("voice-family", value, string.Empty);
		}
	}

	public string Volume
	{
		get
		{
			return GetPropertyValue("volume");
		}
		set
		{
			SetProperty("volume", value, string.Empty);
		}
	}

	public string WhiteSpace
	{
		get
		{
			return GetPropertyValue("white-space");
		}
		set
		{
			SetProperty("white-space", value, string.Empty);
		}
	}

	public string Widows
	{
		get
		{
			return GetPropertyValue("widows");
		}
		set
		{
			SetProperty("widows", value, string.Empty);
		}
	}

	public string Width
	{
		get
		{
			return GetPropertyValue("width");
		}
		set
		{
			SetProperty("width", value, string.Empty);
		}
	}

	public string WordSpacing
	{
		get
		{
			return GetPropertyValue("word-spacing");
		}
		set
		{
			SetProperty("word-spacing", value, string.Empty);
		}
	}

	public string ZIndex
	{
		get
		{
			return GetPropertyValue("z-index");
		}
		set
		{
			SetProperty("z-index", value, string.Empty);
		}
	}

	/// <summary>
	/// The grid template accessors follow the same read path and write path, with the same removal
	/// on null or empty input.
	/// </summary>
	public string GridTemplateColumns
	{
		get
		{
			return GetPropertyValue("grid-template-columns");
		}
		set
		{
			SetProperty("grid-template-columns", value, string.Empty);
		}
	}

	public string GridTemplateRows
	{
		get
		{
			return GetPropertyValue("grid-template-rows");
		}
		set
		{
			SetProperty("grid-template-rows", value, string.Empty);
		}
	}

	public string GridTemplateAreas
	{
		get
		{
			return GetPropertyValue("grid-template-areas");
		}
		set
		{
			SetProperty("grid-template-areas", value, string.Empty);
		}
	}

	/// <summary>
	/// Returns the display value captured by SetValueAt, or null if none has been captured.
	/// </summary>
	internal CssValue GetCurrentValue()
	{
		return currentValue;
	}

	private void SetCurrentValue(CssValue value)
	{
		currentValue = value;
	}

	/// <summary>
	/// An empty name returns -1 without a lookup. Otherwise the result is the name's position in
	/// propertyOrder, or -1 when its id is absent. item must not be null, because its Length is
	/// read.
	/// </summary>
	internal int IndexOfName(string item)
	{
		if (item.Length == 0)
		{
			return -1;
		}
		int num = pool.GetPropertyId(item);
		return propertyOrder.IndexOf(num);
	}

	/// <summary>
	/// Despite its name, index is a property id used as the dictionary key, not a position. Returns
	/// true only when an entry exists and reports IsSet.
	/// </summary>
	public bool TryGetValue(int index, out CssValue value)
	{
		CssPropertyEntry cssProperty = FindEntryByIndex(index);
		if (cssProperty != null && cssProperty.IsSet())
		{
			value = cssProperty.GetValue();
			return true;
		}
		value = null;
		return false;
	}

	/// <summary>
	/// Takes the same property-id key as TryGetValue; a missing entry counts as not set.
	/// </summary>
	public bool IsSet(int index)
	{
		CssPropertyEntry cssProperty = FindEntryByIndex(index);
		if (cssProperty != null)
		{
			return cssProperty.IsSet();
		}
		return false;
	}

	/// <summary>
	/// Shorthands are computed by their ICssShorthand from this declaration and serialized without
	/// the importance option. Longhands return an empty string when no entry exists or when
	/// CssValueChecks treats the value as empty; otherwise the entry's importance sets the
	/// serializer's locked option.
	/// </summary>
	public string GetPropertyValue(string name)
	{
		int num = pool.GetPropertyId(name);
		CssValue cSSValue = null;
		bool important = false;
		if (pool.IsShorthand(num))
		{
			cSSValue = ((ICssShorthand)pool.GetPropertyInfo(num)).GetPropertyValue(this);
		}
		else
		{
			cSSValue = GetPropertyCSSValue(num);
			// The value is read before this check, but a missing key still returns early, so the
			// important lookup never hits an absent key.
			if (!properties.ContainsKey(num))
			{
				return string.Empty;
			}
			important = properties[num].GetImportant();
			if (CssValueChecks.IsEmptyValue(cSSValue))
			{
				return string.Empty;
			}
		}
		if (cSSValue == null)
		{
			return string.Empty;
		}
		CssSerializationOptions options = new CssSerializationOptions();
		options.SetLocked(important);
		return CssSerializer.Serialize(cSSValue, options);
	}

	/// <summary>
	/// Overload that turns a name into an id and uses the id lookup.
	/// </summary>
	public CssValue GetPropertyCSSValue(string propertyName)
	{
		return GetPropertyCSSValue(pool.GetPropertyId(propertyName));
	}

	/// <summary>
	/// Overload that turns a ColumnKind key into an id and uses the id lookup.
	/// </summary>
	public CssValue GetPropertyCSSValue(ColumnKind propertyName)
	{
		return GetPropertyCSSValue(pool.GetPropertyId(propertyName));
	}

	/// <summary>
	/// Returns null when there is no entry; otherwise the entry's value, which may itself be null.
	/// </summary>
	public virtual CssValue GetPropertyCSSValue(int propertyNameId)
	{
		CssPropertyEntry cssProperty = FindEntryByIndex(propertyNameId);
		if (cssProperty == null)
		{
			return null;
		}
		return cssProperty.GetValue();
	}

	/// <summary>
	/// Returns the removed value's CSS text, or an empty string when there was none.
	/// </summary>
	public string RemoveProperty(string propertyName)
	{
		if (Flags.Has(CssDeclarationFlags.ReadOnlyCheckFlag))
		{
			ReadOnlyGuard.ThrowReadOnly();
		}
		int num = pool.GetPropertyId(propertyName);
		CssPropertyEntry cssProperty;
		// Captured before anything is removed. For a shorthand it is the entry stored under the
		// shorthand's own id, so the return is empty unless such an entry exists.
		CssValue result = GetPropertyCSSValue(num);
		if (pool.IsShorthand(num))
		{
			// The longhand names are copied into an array, then each is removed by a recursive
			// call. Each longhand that was present sends its own Report, and this call sends one
			// more.
			string[] array = ((ICssShorthand)pool.GetPropertyInfo(num)).GetLonghandNames().ToArray();
			foreach (string property in array)
			{
				RemoveProperty(property);
			}
		}
		else
		{
			// Looks up by the name as given, without lowercasing. A missing entry returns an empty
			// string before the Report, so removing an absent longhand notifies no one.
			cssProperty = FindEntryByName(propertyName);
			if (cssProperty == null)
			{
				return string.Empty;
			}
			properties.Remove(cssProperty.GetNameId());
			propertyOrder.Remove(cssProperty.GetNameId());
		}
		notifier.Report(this);
		if (result == null)
		{
			return string.Empty;
		}
		return result.CSSText;
	}

	/// <summary>
	/// Returns the bare word "important" without a '!', or an empty string when the entry is
	/// missing or not important.
	/// </summary>
	public string GetPropertyPriority(string propertyName)
	{
		CssPropertyEntry cssProperty = FindEntryByName(propertyName);
		if (cssProperty == null || !cssProperty.HasImportantPriority())
		{
			return string.Empty;
		}
		return "important";
	}

	/// <summary>
	/// Same as the three-argument form with no priority.
	/// </summary>
	public void SetProperty(string propertyName, string value)
	{
		SetProperty(propertyName, value, string.Empty);
	}

	public void SetProperty(string propertyName, string value, string priority)
	{
		if (Flags.Has(CssDeclarationFlags.ReadOnlyCheckFlag))
		{
			ReadOnlyGuard.ThrowReadOnly();
		}
		// The name is lowercased with the invariant culture only for the id check and for the
		// removal path. An id of -1 makes the call return silently without a change or a Report.
		string text = propertyName.ToLower(InvariantCultureHolder.Culture);
		if (pool.GetPropertyId(text) == -1)
		{
			return;
		}
		// A null or empty value means removal, which does its own notifying.
		if (string.IsNullOrEmpty(value))
		{
			RemoveProperty(text);
			return;
		}
		// An empty priority adds nothing. "important" in any case becomes "!" plus the caller's
		// text, so "IMPORTANT" gives "!IMPORTANT". Any other priority makes the whole call return
		// without a change.
		if (string.IsNullOrEmpty(priority))
		{
			priority = string.Empty;
		}
		else if (string.Equals(priority, "important", StringComparison.OrdinalIgnoreCase))
		{
			priority = "!" + priority;
		}
		else
		{
			return;
		}
		// Uses the caller's original name, so SetProperty("Color", "red", "important") parses
		// "Color:red!important;". The parsed entries are merged through AddEntry: an existing id
		// keeps its position and a new id is appended.
		string text2 = string.Format("{0}:{1}{2};", propertyName, value, priority);
		foreach (KeyValuePair<int, CssPropertyEntry> property in ((CssStyleDeclaration)pool.ParseStyle(text2.TrimEnd(new char[0]), null)).properties)
		{
			AddEntry(property.Value);
		}
		notifier.Report(this);
	}

	/// <summary>
	/// Key is a property id. Most lookups here go through this virtual method, but
	/// GetPropertyValue's ContainsKey check, AddEntry and RemoveProperty use properties directly,
	/// so an override does not change those.
	/// </summary>
	internal virtual CssPropertyEntry FindEntryByIndex(int item)
	{
		CssPropertyEntry value = null;
		if (properties.TryGetValue(item, out value))
		{
			return value;
		}
		return null;
	}

	internal CssPropertyEntry FindEntryByKey(ColumnKind propertyName)
	{
		return FindEntryByIndex(pool.GetPropertyId(propertyName));
	}

	internal CssPropertyEntry FindEntryByName(string propertyName)
	{
		return FindEntryByIndex(pool.GetPropertyId(propertyName));
	}

	/// <summary>
	/// A missing id gets a fresh entry appended to the order before any value is set; callers then
	/// fill it.
	/// </summary>
	internal CssPropertyEntry GetOrCreateEntry(int propertyNameId)
	{
		CssPropertyEntry cssProperty = FindEntryByIndex(propertyNameId);
		if (cssProperty == null)
		{
			CssPropertyEntry cssProperty2 = (cssProperty = new CssPropertyEntry(propertyNameId));
			AddEntry(cssProperty2);
		}
		return cssProperty;
	}

	public void SetIndexedValue(int propertyNameId, CssValue value, bool important)
	{
		SetIndexedValueFull(propertyNameId, value, important, isLazyValue: false);
	}

	/// <summary>
	/// Overwrites the value, importance and lazy marker of one entry in that order, creating the
	/// entry if needed; no Report is sent.
	/// </summary>
	public void SetIndexedValueFull(int propertyNameId, CssValue value, bool important, bool isLazyValue)
	{
		CssPropertyEntry cssProperty = GetOrCreateEntry(propertyNameId);
		cssProperty.SetValue(value);
		cssProperty.SetImportant(important);
		cssProperty.SetLazy(isLazyValue);
	}

	public void SetPropertyImportant(string name, CssValue value, bool? important)
	{
		SetPropertyImportant(pool.GetPropertyId(name), value, important);
	}

	/// <summary>
	/// Sets TrackChangesFlag on the whole declaration and marks the entry user-defined. A null
	/// important leaves the entry's current importance as it was, while true or false replaces it.
	/// </summary>
	public void SetPropertyImportant(int propertyNameId, CssValue value, bool? important)
	{
		Flags.Set(CssDeclarationFlags.TrackChangesFlag);
		CssPropertyEntry cssProperty = GetOrCreateEntry(propertyNameId);
		cssProperty.SetUserDefined(true);
		cssProperty.SetValue(value);
		if (important.HasValue)
		{
			cssProperty.SetImportant(important.Value);
		}
	}

	/// <summary>
	/// Before the display entry is overwritten, its earlier set value is kept in currentValue, but
	/// only the first time, while currentValue is still null. Other properties skip this step.
	/// </summary>
	public void SetValueAt(int propertyNameId, CssValue value)
	{
		CssPropertyEntry cssProperty = GetOrCreateEntry(propertyNameId);
		if (cssProperty.GetNameId() == pool.GetPropertyId("display") && cssProperty.IsSet() && GetCurrentValue() == null)
		{
			SetCurrentValue(cssProperty.GetValue());
		}
		cssProperty.AssignValue(value);
	}

	/// <summary>
	/// Keeps propertyOrder free of duplicates: only a new id is appended, while an existing id has
	/// its entry replaced and keeps its original position.
	/// </summary>
	private void AddEntry(CssPropertyEntry prop)
	{
		if (!properties.ContainsKey(prop.GetNameId()))
		{
			propertyOrder.Add(prop.GetNameId());
		}
		properties[prop.GetNameId()] = prop;
	}

	/// <summary>
	/// Clears both collections together so the order list never refers to missing entries.
	/// </summary>
	protected void ClearEntries()
	{
		properties.Clear();
		propertyOrder.Clear();
	}

	/// <summary>
	/// Replaces all entries with Clone() of each source entry, in the source's dictionary order,
	/// then applies the source flags through Flags.Set. No Report is sent.
	/// </summary>
	public void CopyFrom(CssStyleDeclaration from)
	{
		ClearEntries();
		foreach (CssPropertyEntry value in from.properties.Values)
		{
			CssPropertyEntry prop = value.Clone();
			AddEntry(prop);
		}
		Flags.Set(from.Flags);
	}

	/// <summary>
	/// Plain foreach over a declaration yields value texts through CssTextEnumerator, not property
	/// names.
	/// </summary>
	public IEnumerator<string> GetEnumerator()
	{
		return new CssTextEnumerator(this);
	}

	IEnumerator<CssPropertyEntry> IEnumerable<CssPropertyEntry>.GetEnumerator()
	{
		return new EntryEnumerator(this);
	}

	/// <summary>
	/// The non-generic enumeration also yields value texts.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public override Type GetInterfaceType()
	{
		return typeof(ICssStyleDeclaration2);
	}

	/// <summary>
	/// Requires that Dispose has not run, since notifier is used without a null check.
	/// </summary>
	public IDisposable Subscribe(IProgressSink<CssStyleDeclaration> observer)
	{
		return notifier.Subscribe(observer);
	}

	/// <summary>
	/// With disposing false nothing happens. A second call skips the notifier because it is already
	/// null, and only clears the already empty collections again.
	/// </summary>
	protected virtual void Dispose2(bool disposing)
	{
		if (disposing)
		{
			if (notifier != null)
			{
				notifier.Dispose();
				notifier = null;
			}
			properties.Clear();
			propertyOrder.Clear();
		}
	}

	public void Dispose()
	{
		Dispose2(disposing: true);
	}
}
