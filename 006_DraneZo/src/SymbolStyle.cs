/*
 * Builds the border and background style of an element from a ChainedScope of property lookups.
 * The constructor reads the fill color (scaled by opacity), the background definition with its
 * rank and two layers, the outline, solid and shadow flags, and four slots, each with a code, a
 * value expression and a color, plus four width expressions. Create builds a new style and interns
 * it in a static pool when all its layers and width boxes are enabled. It then parses the
 * definition into a linear gradient, or loads label text or an image for any style that is not
 * replaced by a different pooled one. Equals and GetHashCode drive the pooling and cover only the
 * identifier, color, definition, layers, rank, slots and values. LinearGradientFill turns an
 * angle-and-stops string into a brush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Border and background style of a rendered element.
/// </summary>
internal sealed class SymbolStyle
{
	#region Cache

	/// <summary>
	/// Shared by every Create call; instances are matched through Equals and GetHashCode below.
	/// </summary>
	private static ObjectPool StylePool;

	/// <summary>
	/// Built by the static constructor with code 95, a NullValue2 and an empty color. GetSlot
	/// returns it for empty positions, and the constructor stores it in empty positions when a
	/// SlotBuilder is defined.
	/// </summary>
	private static StyleSlot defaultSlot;

	/// <summary>
	/// -1 means not computed yet. Nothing resets it, so the public fields it covers must not change
	/// after the first GetHashCode call or after the style is pooled.
	/// </summary>
	private int hashCode = -1;
	#endregion

	#region Fields
	/// <summary>
	/// Identifier of the style
	/// </summary>
	public int Identifier;
	/// <summary>
	/// Background color
	/// </summary>
	public Color FillColor;
	/// <summary>
	/// Background definition
	/// </summary>
	public string Definition;
	/// <summary>
	/// Rank of the background definition
	/// </summary>
	public int Rank;
	/// <summary>
	/// Null whenever Definition is empty; otherwise read from property 12, with SecondaryLayer read
	/// from 13.
	/// </summary>
	public CellBox PrimaryLayer;
	public CellBox SecondaryLayer;
	/// <summary>
	/// True only when property 297 counts 149.
	/// </summary>
	public bool IsMirrored;

	/// <summary>
	/// labelBox and labelText are set only by Create, and only for a style that is not replaced by
	/// a different pooled instance.
	/// </summary>
	private ImageCacheEntry labelBox;
	private string labelText;
	private FillSpec fill;
	private bool solid;
	private bool outline;
	private CellBox topLayer;
	private CellBox bottomLayer;
	private bool shadow;
	/// <summary>
	/// Indices 0 to 3 pair each slot with the width expression at the same index; TotalSecondary
	/// sums indices 0 and 1, and TotalPrimary sums 2 and 3.
	/// </summary>
	private StyleSlot[] slots = new StyleSlot[4];
	private ValueExpression[] values = new ValueExpression[4];
	#endregion

	#region Constructor
	private SymbolStyle(ChainedScope scope)
	{
		Identifier = scope.Lookup(8).Count();
		Color baseColor = scope.Lookup(9).ToColor(scope.GetHost().GetContext());
		// A fully transparent color becomes Color.Empty, which IsVisible treats as no fill.
		FillColor = baseColor.A == 0 ? Color.Empty : baseColor;

		IOutlineSource opacity = scope.Lookup(PropertyId.PR_OPACITY) as IOutlineSource;
		// The opacity scales the alpha, with the result truncated. For example, alpha 200 at
		// opacity 0.5 gives 100, and opacity 0.001 gives (int)0.2 = 0, which also becomes
		// Color.Empty.
		if (opacity != null && opacity.Value() != 1d)
		{
			int alpha = (int)(baseColor.A * opacity.Value());
			FillColor = alpha == 0 ? Color.Empty : Color.FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
		}

		IsMirrored = scope.Lookup(297).Count() == 149;

		string definition = scope.Lookup(10).AsString();
		// The definition is dropped when it is null, equals a fixed table string, or the opacity
		// is exactly 0. Rank -1 and null layers then mark "no background".
		if (definition == null || StringTable5.Lookup(-844747028).Equals(definition) || opacity != null && opacity.Value() == 0d)
		{
			Definition = string.Empty;
			Rank = -1;
			PrimaryLayer = null;
			SecondaryLayer = null;
		}
		else
		{
			Definition = definition;
			Rank = scope.Lookup(14).Count();
			PrimaryLayer = scope.Lookup(12).GetBox();
			SecondaryLayer = scope.Lookup(13).GetBox();
		}

		// Any mode other than 9 sets the shadow flag. Outline is set only for mode 222, and solid
		// only for mode 223.
		int mode = scope.Lookup(305).Count();
		if (mode != 9)
		{
			SetOutline(mode == 222);
			SetSolid(mode == 223);
			SetShadow(true);
		}

		IBlendResult top = scope.Lookup(306);
		// The shadow flag is also set by a nonzero offset or a disabled box. The cast requires the
		// box to implement INumericValue2, or it throws InvalidCastException.
		if (((INumericValue2)top.GetBox()).Offset() != 0 || !top.GetBox().IsEnabled())
		{
			SetShadow(true);
		}
		SetTopLayer(top.GetBox());

		IBlendResult bottom = scope.Lookup(307);
		if (((INumericValue2)bottom.GetBox()).Offset() != 0 || !bottom.GetBox().IsEnabled())
		{
			SetShadow(true);
		}
		SetBottomLayer(bottom.GetBox());

		// Arguments are the slot index, then the property ids for color, code, value and width.
		InitSlot(scope, 0, 23, 25, 26, 172);
		InitSlot(scope, 1, 19, 21, 22, 171);
		InitSlot(scope, 2, 47, 49, 50, 177);
		InitSlot(scope, 3, 33, 35, 36, 174);

		// When the builder is defined, empty positions get the shared defaultSlot and all four
		// slots get this builder as their layout. Slots are shared instances, so every other style
		// holding the same slot sees the new layout through GetSlotFill.
		SlotBuilder builder = new SlotBuilder();
		builder.Load(scope);
		if (builder.IsDefined())
		{
			if (slots[0] == null)
			{
				slots[0] = defaultSlot;
			}
			if (slots[1] == null)
			{
				slots[1] = defaultSlot;
			}
			if (slots[2] == null)
			{
				slots[2] = defaultSlot;
			}
			if (slots[3] == null)
			{
				slots[3] = defaultSlot;
			}
			slots[0].layout = builder;
			slots[1].layout = builder;
			slots[2].layout = builder;
			slots[3].layout = builder;
		}
	}

	static SymbolStyle()
	{
		StylePool = new ObjectPool();
		defaultSlot = StyleSlot.Intern(95, new NullValue2(), Color.Empty);
	}
	#endregion

	#region Properties
	public bool IsSolid()
	{
		return solid;
	}

	private void SetSolid(bool value)
	{
		solid = value;
	}

	public bool IsOutline()
	{
		return outline;
	}

	private void SetOutline(bool value)
	{
		outline = value;
	}

	public CellBox GetTopLayer()
	{
		return topLayer;
	}

	private void SetTopLayer(CellBox value)
	{
		topLayer = value;
	}

	public CellBox GetBottomLayer()
	{
		return bottomLayer;
	}

	private void SetBottomLayer(CellBox value)
	{
		bottomLayer = value;
	}

	public bool HasShadow()
	{
		return shadow;
	}

	private void SetShadow(bool value)
	{
		shadow = value;
	}

	/// <summary>
	/// True only after Create has parsed a gradient from Definition.
	/// </summary>
	public bool HasFill()
	{
		return fill != null;
	}

	public FillSpec GetFill()
	{
		return fill;
	}

	public bool HasLabel()
	{
		return !string.IsNullOrEmpty(labelText);
	}

	public string GetLabelText()
	{
		return labelText;
	}

	public ImageCacheEntry GetLabelBox()
	{
		return labelBox;
	}

	/// <summary>
	/// Returns the same entry as GetLabelBox.
	/// </summary>
	public ImageCacheEntry GetLabelBoxValue()
	{
		return labelBox;
	}

	public Color GetColor()
	{
		return FillColor;
	}

	public int GetIdentifier()
	{
		return Identifier;
	}

	public string GetDefinition()
	{
		return Definition;
	}

	public int GetRank()
	{
		return Rank;
	}

	public CellBox GetPrimaryLayer()
	{
		return PrimaryLayer;
	}

	public CellBox GetSecondaryLayer()
	{
		return SecondaryLayer;
	}

	public StyleSlot[] GetSlots()
	{
		return slots;
	}

	public ValueExpression[] GetValues()
	{
		return values;
	}
	#endregion

	#region Methods
	/// <summary>
	/// Returns null for null text or a non-match. The match must have exactly three groups: the
	/// whole match, a kind and its arguments. Only a kind that upper-cases to a fixed table string
	/// yields a LinearGradientFill.
	/// </summary>
	private static FillSpec ParseFill(string text)
	{
		if (text != null)
		{
			Regex pattern = new Regex(StringTable5.Lookup(-843833225), RegexOptions.IgnoreCase);
			if (pattern.IsMatch(text))
			{
				Match match = pattern.Match(text);
				if (match.Groups.Count == 3)
				{
					string kind = match.Groups[1].Captures[0].Value;
					string arguments = match.Groups[2].Captures[0].Value;
					if (kind.ToUpperInvariant() == StringTable5.Lookup(-843833251))
					{
						return new LinearGradientFill(arguments);
					}
				}
			}
		}
		return null;
	}

	public static StyleSlot GetDefaultSlot()
	{
		return defaultSlot;
	}

	/// <summary>
	/// Creates the style of the scope, reusing an identical pooled one where possible.
	/// </summary>
	public static SymbolStyle Create(ChainedScope scope)
	{
		SymbolStyle style = new SymbolStyle(scope);
		SymbolStyle pooled = null;

		// Pooling is attempted only when each non-null width box and each layer is enabled;
		// otherwise the fresh style is returned unpooled.
		if ((style.values[0] == null || style.values[0].GetBox().IsEnabled())
			&& (style.values[1] == null || style.values[1].GetBox().IsEnabled())
			&& (style.values[2] == null || style.values[2].GetBox().IsEnabled())
			&& (style.values[3] == null || style.values[3].GetBox().IsEnabled())
			&& (style.PrimaryLayer == null || style.PrimaryLayer.IsEnabled())
			&& (style.SecondaryLayer == null || style.SecondaryLayer.IsEnabled()))
		{
			pooled = (SymbolStyle)StylePool.Intern(style);
		}

		// The fill is set on the new instance. When a different pooled instance is returned, the
		// caller gets that instance's own fill and label instead.
		style.fill = ParseFill(style.Definition);

		// Labels are loaded only for a fresh style or one that has just become the pooled
		// instance. A reused pooled style keeps what it got when it was first created.
		if (pooled == null || ReferenceEquals(pooled, style))
		{
			if (style.fill == null && !string.IsNullOrEmpty(style.Definition))
			{
				// A table suffix, compared without case on the stripped path, picks vector text
				// resolution over the image cache.
				string path = UriEscaper.StripDelimiters(style.Definition);
				bool isVector = path.EndsWith(StringTable5.Lookup(-844750343), StringComparison.OrdinalIgnoreCase);
				ColorValue4 context = scope.GetHost().GetContext();
				ProjectionSpec projection = context.GetProjection();

				if (isVector)
				{
					ExtensionSet extensions = context.GetResources().GetExtensions();
					string text = extensions.Resolve(path, projection);
					// A null result from Resolve leaves both labelText and labelBox unset.
					if (text != null)
					{
						style.labelText = text;
						DocumentRenderer renderer = new DocumentRenderer(context.GetOptions().GetBase());
						Size size = renderer.MeasureContent(text).ToSize();
						ImageCacheEntry entry = new ImageCacheEntry(path, StringTable5.Lookup(-844737760));
						// The measured text size becomes the cache owner's pixel size, at 96 dpi
						// on both axes.
						CacheOwner owner = new CacheOwner(size.Width, size.Height, 96d, 96d, projection.GetFormat());
						entry.SetOwner(owner);
						style.labelBox = entry;
					}
				}
				else
				{
					ImageCache cache = context.GetResources().GetImageCache();
					style.labelBox = cache.LoadImage(path, projection);
				}
			}
		}

		// The caller must use this return value, because it may differ from the instance built
		// above.
		return pooled ?? style;
	}

	/// <summary>
	/// The width expression is stored even when the code is 95. A slot is interned only for other
	/// codes, so a slot with code 95 stays null.
	/// </summary>
	private void InitSlot(ChainedScope scope, int index, int colorId, int codeId, int valueId, int widthId)
	{
		values[index] = scope.Lookup(widthId).AsExpression();
		int code = scope.Lookup(codeId).Count();
		if (code != 95)
		{
			ColorValue4 context = scope.GetHost().GetContext();
			SetSlot(StyleSlot.Intern(code, scope.Lookup(valueId).AsExpression(), scope.Lookup(colorId).ToColor(context)), index);
		}
	}

	private void SetSlot(StyleSlot slot, int index)
	{
		slots[index] = slot;
	}

	/// <summary>
	/// Never returns null: an empty position yields the shared default slot.
	/// </summary>
	public StyleSlot GetSlot(int index)
	{
		if (slots[index] == null)
		{
			return GetDefaultSlot();
		}
		return slots[index];
	}

	public int CountSlot2(bool skipEmpty)
	{
		return CountSlotItems(2, skipEmpty);
	}

	public int CountSlot3(bool skipEmpty)
	{
		return CountSlotItems(3, skipEmpty);
	}

	public int CountSlot0(bool skipEmpty)
	{
		return CountSlotItems(0, skipEmpty);
	}

	public int CountSlot1(bool skipEmpty)
	{
		return CountSlotItems(1, skipEmpty);
	}

	public int EvaluateValue2(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue(2, skipEmpty, length);
	}

	public int EvaluateValue3(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue(3, skipEmpty, length);
	}

	public int EvaluateValue0(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue(0, skipEmpty, length);
	}

	public int EvaluateValue1(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue(1, skipEmpty, length);
	}

	/// <summary>
	/// Yields 0 for a missing slot, code 95, code 57, or an empty value when skipEmpty is set.
	/// Otherwise it returns Value.Evaluate(). For example, a code-57 slot whose value evaluates to
	/// 3 still yields 0.
	/// </summary>
	public int CountSlotItems(int index, bool skipEmpty)
	{
		if (slots[index] == null || slots[index].code == 95)
		{
			return 0;
		}
		if (slots[index].code == 57 || skipEmpty && slots[index].Value.IsEmpty())
		{
			return 0;
		}
		return slots[index].Value.Evaluate();
	}

	public Color GetSlotColor(int index)
	{
		if (slots[index] == null)
		{
			return Color.Empty;
		}
		return slots[index].GetTint();
	}

	public int GetSlotCode(int index)
	{
		if (slots[index] == null)
		{
			// 95 matches the code of the default slot, so an empty position reads the same as a
			// default one.
			return 95;
		}
		return slots[index].code;
	}

	public SlotBuilder GetSlotFill(int index)
	{
		if (slots[index] == null)
		{
			return null;
		}
		return slots[index].layout;
	}

	/// <summary>
	/// Yields 0 for a missing expression, or an empty one when skipEmpty is set; otherwise the
	/// expression is evaluated against length.
	/// </summary>
	public int EvaluateValue(int index, bool skipEmpty, LengthValue2 length)
	{
		if (values[index] == null)
		{
			return 0;
		}
		if (skipEmpty && values[index].IsEmpty())
		{
			return 0;
		}
		return values[index].Evaluate(length);
	}

	public ValueExpression GetValue(int index)
	{
		return values[index];
	}

	/// <summary>
	/// Example: if width expressions 2 and 3 evaluate to 4 and 1, and slots 2 and 3 count 2 and 0,
	/// the total is 7.
	/// </summary>
	public int TotalPrimary(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue2(skipEmpty, length) + EvaluateValue3(skipEmpty, length) + CountSlot2(skipEmpty) + CountSlot3(skipEmpty);
	}

	public int TotalSecondary(bool skipEmpty, LengthValue2 length)
	{
		return EvaluateValue0(skipEmpty, length) + EvaluateValue1(skipEmpty, length) + CountSlot0(skipEmpty) + CountSlot1(skipEmpty);
	}

	/// <summary>
	/// Lists slot counts, slot colors and width values in index order 0 to 3, with skipEmpty false
	/// and a null length.
	/// </summary>
	public override string ToString()
	{
		return string.Concat(new object[]
		{
			StringTable5.Lookup(-843833330),
			CountSlot0(false),
			StringTable5.Lookup(-844758424),
			CountSlot1(false),
			StringTable5.Lookup(-844758424),
			CountSlot2(false),
			StringTable5.Lookup(-844758424),
			CountSlot3(false),
			StringTable5.Lookup(-843833144),
			GetSlotColor(0),
			StringTable5.Lookup(-844758424),
			GetSlotColor(1),
			StringTable5.Lookup(-844758424),
			GetSlotColor(2),
			StringTable5.Lookup(-844758424),
			GetSlotColor(3),
			StringTable5.Lookup(-843833105),
			EvaluateValue0(false, null),
			StringTable5.Lookup(-844758424),
			EvaluateValue1(false, null),
			StringTable5.Lookup(-844758424),
			EvaluateValue2(false, null),
			StringTable5.Lookup(-844758424),
			EvaluateValue3(false, null),
			StringTable5.Lookup(-845038187)
		});
	}

	/// <summary>
	/// Checks in order: a non-empty color, a label box, a parsed fill, then non-empty label text.
	/// </summary>
	public bool IsVisible()
	{
		if (!FillColor.IsEmpty)
		{
			return true;
		}
		if (GetLabelBox() != null)
		{
			return true;
		}
		if (HasFill())
		{
			return true;
		}
		return HasLabel();
	}

	public bool HasAnySlotItems()
	{
		return CountSlot0(false) + CountSlot1(false) + CountSlot2(false) + CountSlot3(false) > 0;
	}

	public bool HasAnyValue(LengthValue2 length)
	{
		return EvaluateValue0(false, length) + EvaluateValue1(false, length) + EvaluateValue2(false, length) + EvaluateValue3(false, length) > 0;
	}

	/// <summary>
	/// Counts only slots set by InitSlot or by the builder step; default slots returned by GetSlot
	/// do not count.
	/// </summary>
	public bool HasAnySlot()
	{
		if (slots[0] != null)
		{
			return true;
		}
		if (slots[1] != null)
		{
			return true;
		}
		if (slots[2] != null)
		{
			return true;
		}
		return slots[3] != null;
	}
	#endregion

	#region Equals/GetHashCode

	/// <summary>
	/// Determines whether the specified object instances are considered equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		// Flags, fill, label and IsMirrored are not compared, so two styles that differ only there
		// are equal and can share one pool entry. Slots are compared with StyleSlot.Equals, which
		// ignores layout.
		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		SymbolStyle other = obj as SymbolStyle;
		if (other == null)
		{
			return false;
		}

		return Identifier == other.Identifier
			&& ObjectComparer.AreEqual(FillColor, other.FillColor)
			&& ObjectComparer.AreEqual(Definition, other.Definition)
			&& ObjectComparer.AreEqual(PrimaryLayer, other.PrimaryLayer)
			&& ObjectComparer.AreEqual(SecondaryLayer, other.SecondaryLayer)
			&& Rank == other.Rank
			&& slots.SequenceEqual(other.slots)
			&& values.SequenceEqual(other.values);
	}

	/// <summary>
	/// Hash code of the object.
	/// </summary>
	public override int GetHashCode()
	{
		if (hashCode == -1)
		{
			// The items are mixed first, then Identifier and Rank. With combined result R, the
			// hash is 37 * (37 * R + Identifier) + Rank.
			int result = CombineHashes(new object[]
			{
				FillColor,
				Definition,
				PrimaryLayer,
				SecondaryLayer,
				slots[0],
				slots[1],
				slots[2],
				slots[3],
				values[0],
				values[1],
				values[2],
				values[3]
			});
			result = 37 * result + Identifier;
			result = 37 * result + Rank;
			hashCode = result;
		}
		return hashCode;
	}

	private static int CombineHashes(object[] items)
	{
		// Each item multiplies the running value by 37 and adds its hash, or 0 for null. For
		// example, two nulls give 17 * 37 * 37 = 23273.
		int result = 17;
		foreach (object item in items)
		{
			result = 37 * result + (item == null ? 0 : item.GetHashCode());
		}
		return result;
	}
	#endregion

	#region Embedded types

	/// <summary>
	/// The value of the default slot. It evaluates to 0 and is always empty, and any structural
	/// access throws NotSupportedException.
	/// </summary>
	private sealed class NullValue2 : ValueExpression
	{
		public override IBlendResult GetItem(int index)
		{
			throw new NotSupportedException();
		}

		public override IBlendResult GetFirst()
		{
			throw new NotSupportedException();
		}

		public override CellBox GetBox()
		{
			throw new NotSupportedException();
		}

		public override IBlendResult GetLast()
		{
			throw new NotSupportedException();
		}

		public override int Evaluate()
		{
			return 0;
		}

		public override int Evaluate(LengthValue2 length)
		{
			return 0;
		}

		public override bool IsEmpty()
		{
			return true;
		}

		public override void SetItem(int index, IBlendResult item, bool replace)
		{
			throw new NotSupportedException();
		}

		public override string ToString()
		{
			return StringTable5.Lookup(-843831394);
		}
	}

	/// <summary>
	/// Interned through its own pool, with equality on tint, code and Value only. layout and the
	/// margins are mutable and excluded, so interned instances can carry layout across styles.
	/// </summary>
	internal sealed class StyleSlot
	{
		private static ObjectPool SlotPool = new ObjectPool();

		internal SlotBuilder layout;
		internal int marginStart;
		internal int marginEnd;
		internal readonly int code;
		private readonly Color tint;
		internal readonly ValueExpression Value;
		private int hashCode = -1;

		private StyleSlot(int code, ValueExpression value, Color tint)
		{
			this.code = code;
			Value = value;
			this.tint = tint;
		}

		public static StyleSlot Intern(int code, ValueExpression value, Color tint)
		{
			return (StyleSlot)SlotPool.Intern(new StyleSlot(code, value, tint));
		}

		public int GetCode()
		{
			return code;
		}

		public Color GetTint()
		{
			return tint;
		}

		public ValueExpression GetValue()
		{
			return Value;
		}

		/// <summary>
		/// Same result as CountSlotItems with skipEmpty false: 0 for codes 95 and 57, otherwise
		/// Value.Evaluate().
		/// </summary>
		public int GetItemCount()
		{
			if (code == 95 || code == 57)
			{
				return 0;
			}
			return Value.Evaluate();
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(StringTable5.Lookup(-843831409));
			builder.Append(StringTable5.Lookup(-844737344));
			builder.Append(code);
			builder.Append(StringTable5.Lookup(-844758424));
			builder.Append(tint);
			builder.Append(StringTable5.Lookup(-844758424));
			builder.Append(Value);
			builder.Append('}');
			return builder.ToString();
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			StyleSlot other = obj as StyleSlot;
			if (other == null)
			{
				return false;
			}

			return ObjectComparer.AreEqual(tint, other.tint) && code == other.code && ObjectComparer.AreEqual(Value, other.Value);
		}

		public override int GetHashCode()
		{
			if (hashCode == -1)
			{
				int result = 17;
				// An empty tint adds 0 rather than the color's own hash.
				result = 37 * result + (tint.IsEmpty ? 0 : tint.GetHashCode());
				result = 37 * result + code;
				result = 37 * result + (Value == null ? 0 : Value.GetHashCode());
				hashCode = result;
			}
			return hashCode;
		}
	}

	internal sealed class LinearGradientFill : FillSpec
	{
		private AngleMode angleMode;
		private float angle;
		private List<GradientStop> stops;

		/// <summary>
		/// The specification is split on commas with empty parts removed. The first part is an
		/// angle or a keyword, and each later part is "color [position]". For example, "45, c1, c2
		/// 0.5" gives an explicit angle of 45 and two stops, the second at 0.5.
		/// </summary>
		public LinearGradientFill(string specification)
			: base(FillSpec.FillKind.LinearGradient)
		{
			string[] parts = specification.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 0)
			{
				// This parses with the invariant culture. An unknown keyword leaves
				// angleMode at its default, TopLeft.
				if (!float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out angle))
				{
					string keyword = parts[0].Trim().ToUpperInvariant();
					if (keyword == StringTable5.Lookup(-844162108))
					{
						angleMode = AngleMode.TopLeft;
					}
					else if (keyword == StringTable5.Lookup(-845016649))
					{
						angleMode = AngleMode.TopRight;
					}
					else if (keyword == StringTable5.Lookup(-843831362))
					{
						angleMode = AngleMode.BottomLeft;
					}
					else if (keyword == StringTable5.Lookup(-844941112))
					{
						angleMode = AngleMode.BottomRight;
					}
				}
				else
				{
					angleMode = AngleMode.Explicit;
				}

				// Stops are listed in the order written. A missing position stays null until
				// BuildStops fills it in.
				stops = new List<GradientStop>(parts.Length - 1);
				for (int i = 1; i < parts.Length; i++)
				{
					string[] tokens = parts[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					// The color needs four captures in group 1, read as hexadecimal alpha, red,
					// green and blue. A missing match or capture falls back to
					// ColorValue6.Default.
					Regex colorPattern = new Regex(StringTable5.Lookup(-843833275), RegexOptions.IgnoreCase);
					Match match = colorPattern.Match(tokens[0]);
					GradientStop stop = new GradientStop();
					try
					{
						stop.SetColor(ColorValue6.FromArgb(
							Convert.ToInt32(match.Groups[1].Captures[0].Value, 16),
							Convert.ToInt32(match.Groups[1].Captures[1].Value, 16),
							Convert.ToInt32(match.Groups[1].Captures[2].Value, 16),
							Convert.ToInt32(match.Groups[1].Captures[3].Value, 16)));
					}
					catch (Exception)
					{
						stop.SetColor(ColorValue6.Default);
					}
					if (tokens.Length > 1)
					{
						// A position that is not a number makes the constructor throw
						// FormatException.
						stop.SetPosition(float.Parse(tokens[1], CultureInfo.InvariantCulture));
					}
					stops.Add(stop);
				}
			}
		}

		/// <summary>
		/// An explicit angle is shifted by -90, so 90 gives 0. Keywords use the diagonal angle
		/// atan(height/width). For 100x100 bounds that angle is 45, giving -135 for TopLeft, -45
		/// for TopRight, 135 for BottomLeft and 45 for BottomRight.
		/// </summary>
		private float GetAngle(RectangleF bounds)
		{
			if (angleMode == AngleMode.Explicit)
			{
				return angle - 90f;
			}

			float diagonal = (float)(Math.Atan(bounds.Height / bounds.Width) * 180d / Math.PI);
			switch (angleMode)
			{
				case AngleMode.TopLeft:
					return -(diagonal + 90f);
				case AngleMode.TopRight:
					return -(90f - diagonal);
				case AngleMode.BottomLeft:
					return diagonal + 90f;
				case AngleMode.BottomRight:
					return 90f - diagonal;
			}
			return 0f;
		}

		/// <summary>
		/// Works on copies, so the parsed stops keep their null positions and each call starts
		/// fresh. At least one stop is needed, because copy[0] is read.
		/// </summary>
		private FontSpec[] BuildStops()
		{
			List<FontSpec> result = new List<FontSpec>(stops.Count);
			List<GradientStop> copy = new List<GradientStop>(stops.Count);

			foreach (GradientStop source in stops)
			{
				GradientStop stop = new GradientStop();
				stop.SetColor(new ColorValue6(source.GetColor().ToArgb()));
				stop.SetPosition(source.GetPosition());
				copy.Add(stop);
			}

			// Missing end positions default to 0 and 1, so the interpolation below always finds a
			// known bound on each side.
			if (!copy[0].GetPosition().HasValue)
			{
				copy[0].SetPosition(0f);
			}

			if (!copy[stops.Count - 1].GetPosition().HasValue)
			{
				copy[stops.Count - 1].SetPosition(1f);
			}

			// A run of stops without positions is spread evenly between its neighbors. For
			// example, positions 0, ?, ?, 0.9 give a gap of 2 and a step of 0.9 / 3 = 0.3, so the
			// run gets 0.3 and 0.6.
			for (int i = 1; i < stops.Count - 1; i++)
			{
				if (!copy[i].GetPosition().HasValue)
				{
					float start = copy[i - 1].GetPosition().Value;
					float end = 0f;
					int gap = 1;
					for (int j = i + 1; j < stops.Count; j++)
					{
						if (copy[j].GetPosition().HasValue)
						{
							end = copy[j].GetPosition().Value;
							break;
						}
						gap++;
					}

					float step = (end - start) / (gap + 1);
					for (int k = i; k < i + gap; k++)
					{
						copy[k].SetPosition(start + step * (k - i + 1));
					}
				}
			}

			// If the ends are not exactly 0 and 1, a transparent white stop is added at each
			// missing end.
			if (copy[0].GetPosition().Value != 0f)
			{
				GradientStop first = new GradientStop();
				first.SetColor(new ColorValue6(0, 255, 255, 255));
				first.SetPosition(0f);
				copy.Insert(0, first);
			}

			if (copy[copy.Count - 1].GetPosition().Value != 1f)
			{
				GradientStop last = new GradientStop();
				last.SetColor(new ColorValue6(0, 255, 255, 255));
				last.SetPosition(1f);
				copy.Add(last);
			}

			foreach (GradientStop stop in copy)
			{
				result.Add(new FontSpec(stop.GetColor(), stop.GetPosition().Value));
			}
			return result.ToArray();
		}

		public override BrushBase3 CreateFill(RectangleF bounds)
		{
			// The angle depends on the bounds, so a fresh brush and fresh stop list are built for
			// each call.
			BoundsProvider brush = new BoundsProvider(bounds, GetAngle(bounds), true);
			brush.SetStops(BuildStops());
			return brush;
		}

		internal enum AngleMode
		{
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight,
			Explicit
		}

		/// <summary>
		/// A null position means the stop had none written.
		/// </summary>
		internal sealed class GradientStop
		{
			private ColorValue6 color;
			private float? position;

			public ColorValue6 GetColor()
			{
				return color;
			}

			public void SetColor(ColorValue6 value)
			{
				color = value;
			}

			public float? GetPosition()
			{
				return position;
			}

			public void SetPosition(float? value)
			{
				position = value;
			}
		}
	}

	/// <summary>
	/// The base of parsed background fills; each fill records its kind and creates a brush for
	/// given bounds.
	/// </summary>
	internal abstract class FillSpec
	{
		private FillKind kind;

		public abstract BrushBase3 CreateFill(RectangleF bounds);

		public FillSpec(FillKind kind)
		{
			SetKind(kind);
		}

		public FillKind GetKind()
		{
			return kind;
		}

		private void SetKind(FillKind value)
		{
			kind = value;
		}

		internal enum FillKind
		{
			LinearGradient
		}
	}

	#endregion
}
