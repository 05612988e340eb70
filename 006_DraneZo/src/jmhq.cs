/*
 * Supporting types for a scriptable SVG element layer and its rendering and binary record code.
 * SvgElement walks its ancestor chain to find owner and viewport elements. It also lazily creates
 * its class-name wrapper, its observer list and a subject that is notified on each attribute
 * update. The other types are mostly independent of one another: a flood primitive, a padded
 * binary record list, a node filter that caps how many matches it accepts, a pattern element that
 * computes bounds from its unit mode, and a flag set built from a chain of scopes. Small
 * factories, extensions and a clonable builder complete the set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGElement")]
[Priority(PriorityLevel.High)]
internal class SvgElement : Element6, IStyledElement
{
	/// <summary>
	/// Created on the first ClassName read and reused after that, so every read goes through the
	/// same wrapper.
	/// </summary>
	private AttributeValue3 className;

	/// <summary>
	/// Stays null until AddObserver or GetObservers first runs.
	/// </summary>
	private List<ITextNode2> observers;

	/// <summary>
	/// Created by whichever runs first, OnAttributeUpdate or Subscribe, so handlers subscribed
	/// before any update still receive later ones.
	/// </summary>
	private ObserverSubject<ElementContext2> attributeUpdates;

	internal SvgElement(ElementContext2 context, DocumentContext document)
		: base(context, document)
	{
		AttributeAccessor.cuek(this, SortedNameSet.Primary);
	}

	[DomName("id")]
	public string Id
	{
		get
		{
			// The same string-table key is used to test, read and write the attribute; an absent
			// attribute reads as an empty string, never null.
			if (this.fgrg(StringTable5.Lookup(-844728622)))
			{
				return this.fgra(StringTable5.Lookup(-844728622));
			}
			return string.Empty;
		}
		set
		{
			// Uses the same test as IsRendering; when it returns true the setter throws before
			// writing anything.
			if (Node3.ChildIterator.gnlg(this).cosy(Node3.zir.gnll))
			{
				ErrorHelper.ThrowErrorCode7();
			}
			this.fgrc(StringTable5.Lookup(-844728622), value);
		}
	}

	[DomName("ownerSVGElement")]
	public SvgSvgElement OwnerSVGElement
	{
		get
		{
			// Climbs from the parent toward the root and returns the nearest match, or null if
			// none matches; the cast assumes that any element with this tag name is an
			// SvgSvgElement.
			for (Element6 parentElement = base.ParentElement; parentElement != null; parentElement = parentElement.ParentElement)
			{
				if (parentElement.TagName == StringTable5.Lookup(-844737760))
				{
					return (SvgSvgElement)parentElement;
				}
			}
			return null;
		}
	}

	[DomName("viewportElement")]
	public SvgElement ViewportElement
	{
		get
		{
			for (Element6 parentElement = base.ParentElement; parentElement != null; parentElement = parentElement.ParentElement)
			{
				// Either of two tag names stops the climb, so whichever matching ancestor is
				// nearest is returned.
				if (parentElement.TagName == StringTable5.Lookup(-844737760) || parentElement.TagName == StringTable5.Lookup(-844715379))
				{
					return (SvgElement)parentElement;
				}
			}
			return null;
		}
	}

	[DomName("className")]
	public AnimatedString ClassName
	{
		get
		{
			if (className == null)
			{
				className = new AttributeValue3(this, StringTable5.Lookup(-844947853));
			}
			return className.__n239081240f4a52041fe794af();
		}
	}

	public ICssStyleDeclaration Style => ((ObjectCast)AttributeAccessor.cudz(this)).GetStyleSheet();

	[DomName("tabIndex")]
	internal long TabIndex
	{
		get
		{
			return 0L;
		}
		set
		{
		}
	}

	[DomName("focus")]
	internal void Focus()
	{
	}

	[DomName("blur")]
	internal void Blur()
	{
	}

	/// <summary>
	/// Delegates to the owner element's holder and gives null when there is no owner; because the
	/// method is virtual, derived elements can supply their own holder.
	/// </summary>
	internal virtual ContextHolder5 GetContextHolder()
	{
		SvgSvgElement ownerSVGElement = OwnerSVGElement;
		if (ownerSVGElement != null)
		{
			return ownerSVGElement.GetContextHolder();
		}
		return null;
	}

	internal bool IsRendering()
	{
		return Node3.ChildIterator.gnlg(this).cosy(Node3.zir.gnll);
	}

	internal bool IsDisplayed()
	{
		// Returns true exactly when the check against gnlx fails.
		if (!Node3.ChildIterator.gnlg(this).cosy(Node3.zir.gnlx))
		{
			return true;
		}
		return false;
	}

	internal void AddObserver(ITextNode2 observer)
	{
		if (observers == null)
		{
			observers = new List<ITextNode2>();
		}
		observers.Add(observer);
	}

	/// <summary>
	/// Hands out the live list rather than a copy, allocating it first so callers never receive
	/// null.
	/// </summary>
	internal IEnumerable<ITextNode2> GetObservers()
	{
		if (observers == null)
		{
			observers = new List<ITextNode2>();
		}
		return observers;
	}

	internal override void OnAttributeUpdate(ElementContext2 context, AttributeKey3 oldValue, AttributeKey3 newValue, EventOptions2 options)
	{
		if (attributeUpdates == null)
		{
			attributeUpdates = new ObserverSubject<ElementContext2>();
		}
		// Subscribers are notified before the base handler runs, so they see the context ahead of
		// base processing.
		attributeUpdates.OnNext(context);
		base.OnAttributeUpdate(context, oldValue, newValue, options);
	}

	internal IDisposable Subscribe(EventHandlerRef<ElementContext2> handler)
	{
		if (attributeUpdates == null)
		{
			attributeUpdates = new ObserverSubject<ElementContext2>();
		}
		return attributeUpdates.Subscribe(handler);
	}
}
/// <summary>
/// Formats the animated value when provider.ecqi() is true and the base value otherwise, as a bool.
/// </summary>
internal sealed class BoolValueSelector : TypedSerializerBase<AnimatedBooleanValue>
{
	public override string __nd8419cefb82214596d461213(AnimatedBooleanValue a, FormatProvider provider)
	{
		bool flag = (provider.ecqi() ? a.AnimVal : a.BaseVal);
		return ConverterRegistry.FormatValue<bool>(flag);
	}
}
[ComVisible(true)]
[Scriptable]
[DomName("SVGFEFloodElement")]
[Priority(PriorityLevel.High)]
internal sealed class SvgFeFloodElement : SvgElement, ISvgPrimitiveAttributes
{
	private readonly AnimatedLength2 x;

	private readonly AnimatedLength2 y;

	private readonly AnimatedLength2 width;

	private readonly AnimatedLength2 height;

	private readonly AttributeValue3 result;

	public LengthValue4 X => x.__n239081240f4a52041fe794af();

	public LengthValue4 Y => y.__n239081240f4a52041fe794af();

	public LengthValue4 Width => width.__n239081240f4a52041fe794af();

	public LengthValue4 Height => height.__n239081240f4a52041fe794af();

	public AnimatedString Result => result.__n239081240f4a52041fe794af();

	internal SvgFeFloodElement(ElementContext2 context, DocumentContext document)
		: base(context, document)
	{
		// x and y pass the same second string-table argument, and so do width and height.
		x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
		y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
		width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
		height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
		result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
	}
}
internal sealed class AlignedRecordList : RecordBase
{
	/// <summary>
	/// Payload length in bytes, used only by ReadPayload to know where the item list ends.
	/// </summary>
	private ushort recordSize;

	private List<BlockItem> records = new List<BlockItem>();

	public List<BlockItem> GetRecords()
	{
		return records;
	}

	public void SetRecords(List<BlockItem> value)
	{
		records = value;
	}

	internal ushort GetRecordSize()
	{
		return recordSize;
	}

	internal void SetRecordSize(ushort value)
	{
		recordSize = value;
	}

	protected override void ReadPayload(BinaryReader reader)
	{
		// Items are read until the stream reaches start plus recordSize; for example, a size of 5
		// reads items until 5 bytes are consumed, and a size of 0 reads none. Items are appended
		// to the existing list, so a second read adds to the records already held.
		long num = reader.BaseStream.Position + GetRecordSize();
		while (reader.BaseStream.Position < num)
		{
			BlockItem item = new BlockItem();
			item.__ncc97784028a2a2ffc65b1930(reader);
			records.Add(item);
		}
		// Odd sizes are followed by one padding byte, which is skipped so the next record begins
		// on an even offset.
		if (GetRecordSize() % 2 != 0)
		{
			reader.ReadByte();
		}
	}

	protected override void WritePayload(BinaryWriter writer)
	{
		long position = writer.BaseStream.Position;
		foreach (BlockItem item in this.records)
		{
			item.__ne615c8d6406eccdde53b4a9c(writer);
		}
		// Padding here depends on the bytes actually written, not on recordSize.
		if ((writer.BaseStream.Position - position) % 2 != 0)
		{
			writer.Write((byte)0);
		}
	}
}
internal sealed class LimitedNodeFilter : IPositionSource, INodeFilter
{
	/// <summary>
	/// Number of matching elements to accept before the filter starts returning 2.
	/// </summary>
	private readonly int maxCount;

	private int count;

	public LimitedNodeFilter(int destinationElementChildrenCount)
	{
		maxCount = destinationElementChildrenCount;
	}

	/// <summary>
	/// Elements that pass the key and name-table checks are counted: the first maxCount return 1
	/// and later ones return 2, while non-matching nodes always return 1. For example, with
	/// maxCount 2, three matching nodes yield 1, 1, 2. The count never resets, so each instance
	/// serves one pass.
	/// </summary>
	public short AcceptNode(Node3 node)
	{
		if (node.NodeType == 1 && AttributeNames.StandardKeys.diqz.Equals(AttributeAccessor.cudx((Element6)node).feya) && (AttributeNames.AttributeNameTable.djeh((Element6)node) || AttributeNames.AttributeNameTable.djei((Element6)node)))
		{
			if (count < maxCount)
			{
				count++;
				return 1;
			}
			return 2;
		}
		return 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long GetPosition()
	{
		// uint.MaxValue widened to long, which is 4294967295.
		return uint.MaxValue;
	}
}
internal sealed class LazyImageElement : ImageBlock
{
	public LazyImageElement(CanvasElement image, int dpi)
	{
		// The byte array is produced only when the Lazy is first read; the width and height go
		// through apuy at 96, and the image is registered at 96 by 96.
		base.InitializeImage(new Lazy<byte[]>(() => image.An), CodecKind.clvi, new SizeF(base.apuy(image.Width, 96f), base.apuy(image.Height, 96f)), 96f, 96f);
	}
}
internal sealed class SvgPatternElement : ElementBase8<ElementKind52>, IGlyphSource, IRenderer4
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override ShadingType2 GetElementKind()
	{
		return ShadingType2.Pattern;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ShadingType2 GetOutput()
	{
		return ShadingType2.Pattern;
	}

	/// <summary>
	/// Nine entries, each mapping an attribute name to the getter on ElementKind52 that the base
	/// class uses to reach that value.
	/// </summary>
	protected override Dictionary<string, Func<ElementKind52, ICloneableValue>> CreateAttributeMap()
	{
		return new Dictionary<string, Func<ElementKind52, ICloneableValue>>
		{
			{
				StringTable5.Lookup(-844726322),
				(ElementKind52 p) => p.X
			},
			{
				StringTable5.Lookup(-844726311),
				(ElementKind52 p) => p.Y
			},
			{
				StringTable5.Lookup(-844738425),
				(ElementKind52 p) => p.Width
			},
			{
				StringTable5.Lookup(-844736841),
				(ElementKind52 p) => p.Height
			},
			{
				StringTable5.Lookup(-844923615),
				(ElementKind52 p) => p.ViewBox
			},
			{
				StringTable5.Lookup(-844925304),
				(ElementKind52 p) => p.PreserveAspectRatio
			},
			{
				StringTable5.Lookup(-844921347),
				(ElementKind52 p) => p.PatternTransform
			},
			{
				StringTable5.Lookup(-844921398),
				(ElementKind52 p) => p.PatternUnits
			},
			{
				StringTable5.Lookup(-844921369),
				(ElementKind52 p) => p.PatternContentUnits
			}
		};
	}

	/// <summary>
	/// Pattern units 2 treat non-percent lengths as fractions of the client box, while units 1 use
	/// the converted length as is; any other unit value returns an empty rectangle. Only the client
	/// width and height are used, never its X or Y.
	/// </summary>
	public RectangleF GetBounds(IRenderContext3 context)
	{
		RectangleF bounds = default(RectangleF);
		RectangleF clientBounds = context.GetClientBounds();
		switch (GetPatternUnits())
		{
		case 2:
			// Unit type 2 is divided by 100, so it is handled as a percent of the client size. For
			// example, 50 with a client width of 200 gives 100.
			if (GetX().UnitType == 2)
			{
				bounds.X = GetX().Value / 100f * clientBounds.Width;
			}
			else
			{
				// The converted length is scaled by the client width, so a value that converts to
				// 0.5 with a width of 200 also gives 100.
				bounds.X = (float)LengthConverter4.ffqa(GetX()).ckui(Unit.fjbe) * clientBounds.Width;
			}
			if (GetY().UnitType == 2)
			{
				bounds.Y = GetY().Value / 100f * clientBounds.Height;
			}
			else
			{
				bounds.Y = (float)LengthConverter4.ffqa(GetY()).ckui(Unit.fjbe) * clientBounds.Height;
			}
			if (GetWidth().UnitType == 2)
			{
				bounds.Width = GetWidth().Value / 100f * clientBounds.Width;
			}
			else
			{
				bounds.Width = (float)LengthConverter4.ffqa(GetWidth()).ckui(Unit.fjbe) * clientBounds.Width;
			}
			if (GetHeight().UnitType == 2)
			{
				bounds.Height = GetHeight().Value / 100f * clientBounds.Height;
			}
			else
			{
				bounds.Height = (float)LengthConverter4.ffqa(GetHeight()).ckui(Unit.fjbe) * clientBounds.Height;
			}
			break;
		case 1:
			if (GetX().UnitType == 2)
			{
				bounds.X = GetX().Value / 100f * clientBounds.Width;
			}
			else
			{
				// In this mode the converted length is used directly, without scaling by the
				// client box.
				bounds.X = (float)LengthConverter4.ffqa(GetX()).ckui(Unit.fjbe);
			}
			if (GetY().UnitType == 2)
			{
				bounds.Y = GetY().Value / 100f * clientBounds.Height;
			}
			else
			{
				bounds.Y = (float)LengthConverter4.ffqa(GetY()).ckui(Unit.fjbe);
			}
			if (GetWidth().UnitType == 2)
			{
				bounds.Width = GetWidth().Value / 100f * clientBounds.Width;
			}
			else
			{
				bounds.Width = (float)LengthConverter4.ffqa(GetWidth()).ckui(Unit.fjbe);
			}
			if (GetHeight().UnitType == 2)
			{
				bounds.Height = GetHeight().Value / 100f * clientBounds.Height;
			}
			else
			{
				bounds.Height = (float)LengthConverter4.ffqa(GetHeight()).ckui(Unit.fjbe);
			}
			break;
		}
		return bounds;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsBold()
	{
		// True when a ViewBoxAttribute component is registered under this key.
		return this.GetComponent<ViewBoxAttribute>(StringTable5.Lookup(-844923615)) != null;
	}

	public AnimatedRect GetFontFile()
	{
		// Reads the same key and returns the same AnimVal as GetViewBoxBase.
		return GetValue<ViewBoxAttribute>(StringTable5.Lookup(-844923615)).AnimVal;
	}

	internal AnimatedLength GetX()
	{
		return GetValue<LengthValue4>(StringTable5.Lookup(-844726322)).AnimVal;
	}

	internal AnimatedLength GetY()
	{
		return GetValue<LengthValue4>(StringTable5.Lookup(-844726311)).AnimVal;
	}

	internal AnimatedLength GetWidth()
	{
		return GetValue<LengthValue4>(StringTable5.Lookup(-844738425)).AnimVal;
	}

	internal AnimatedLength GetHeight()
	{
		return GetValue<LengthValue4>(StringTable5.Lookup(-844736841)).AnimVal;
	}

	internal AnimatedRect GetViewBoxBase()
	{
		return GetValue<ViewBoxAttribute>(StringTable5.Lookup(-844923615)).AnimVal;
	}

	public ImageFilter2 GetMetrics()
	{
		return GetValue<AspectRatio>(StringTable5.Lookup(-844925304)).AnimVal;
	}

	internal SvgTransformList GetPatternTransform()
	{
		return GetValue<AnimatedLength4>(StringTable5.Lookup(-844921347)).AnimVal;
	}

	/// <summary>
	/// The value returned here chooses the branch in GetBounds.
	/// </summary>
	internal ushort GetPatternUnits()
	{
		return GetValue<AdjustValue>(StringTable5.Lookup(-844921398)).AnimVal;
	}

	public ushort GetGlyphId()
	{
		return GetValue<AdjustValue>(StringTable5.Lookup(-844921369)).AnimVal;
	}
}
internal abstract class SingleTypeProvider : TypeListBase
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override List<Type> GetRequiredTypes()
	{
		// The only required type is float.
		return new List<Type> { typeof(float) };
	}
}
internal sealed class ResultFactory : FactoryBase3<ITypedObject>
{
	protected override ITypedObject __nfe4a070459c0075dee7edc7a(IRenderingSession session, IRenderContext3 context, string name)
	{
		// Both overloads pass the value read from the context's box into eckg; the overload
		// without a session passes null in its place.
		return eckg(session, context, name, context.GetBox().__na4a1c8343e69373d8d7d7358());
	}

	protected override ITypedObject __nfe4a070459c0075dee7edc7a(IRenderContext3 context, string name)
	{
		return eckg(null, context, name, context.GetBox().__na4a1c8343e69373d8d7d7358());
	}
}
/// <summary>
/// Four bits in mask, each set or cleared by codes from the scope chain; three of them also carry a
/// color.
/// </summary>
internal sealed class ColorFlags
{
	private int mask;

	/// <summary>
	/// These static fields are not readonly, so changing one would change the bit tests of every
	/// instance.
	/// </summary>
	private static int flagOne = 1;

	private static int flagTwo = 2;

	private static int flagFour = 4;

	private static int flagEight = 8;

	private Color fillColor;

	private Color strokeColor;

	private Color outlineColor;

	public static ColorFlags FromElement(ChainedScope scope)
	{
		return CollectFlags(scope);
	}

	/// <summary>
	/// Recurses to the root first, so each scope's codes act on the result its ancestors built. A
	/// set code creates the result if needed and ORs in its bit. A clear code acts only when a
	/// result exists, keeping the other three bits. For example, a parent with 153 and 103 gives
	/// mask 3, and a child with 92 leaves mask 2.
	/// </summary>
	private static ColorFlags CollectFlags(ChainedScope scope)
	{
		ColorFlags result = null;
		ChainedScope parent = scope.GetParent();
		if (parent != null)
		{
			result = CollectFlags(parent);
		}
		// A scope without entry 248 adds nothing and passes its ancestors' result through
		// unchanged.
		IBlendResult entry = scope.GetEntry(248);
		if (entry != null)
		{
			foreach (IBlendResult item in entry.__n7915ba854e82950c19689507())
			{
				int code = item.__n840e4bc5f268a8b62d3903bc();
				ColorValue4 host = ((scope != null && scope.GetHost() != null) ? scope.GetHost().bpcf() : null);
				// Code 95 zeroes any inherited mask and returns at once, skipping this scope's
				// remaining items; the result is still handed back to the child scope for further
				// codes.
				if (code == 95)
				{
					if (result != null)
					{
						result.mask = 0;
					}
					return result;
				}
				switch (code)
				{
				case 153:
					if (result == null)
					{
						result = new ColorFlags();
					}
					result.mask |= flagOne;
					// Every color is read from lookup 72 and resolved against the host value,
					// which is null when the scope has no host.
					result.fillColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					break;
				case 92:
					if (result != null)
					{
						result.mask &= flagTwo | flagFour | flagEight;
						// Clearing the bit still rereads the fill color.
						result.fillColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					}
					break;
				case 103:
					if (result == null)
					{
						result = new ColorFlags();
					}
					result.mask |= flagTwo;
					result.strokeColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					break;
				case 91:
					if (result != null)
					{
						result.mask &= flagOne | flagFour | flagEight;
						result.strokeColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					}
					break;
				case 77:
					if (result == null)
					{
						result = new ColorFlags();
					}
					result.mask |= flagFour;
					result.outlineColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					break;
				case 90:
					if (result != null)
					{
						result.mask &= flagOne | flagTwo | flagEight;
						result.outlineColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(host);
					}
					break;
				case 17:
					if (result == null)
					{
						result = new ColorFlags();
					}
					// Bit eight has no color attached.
					result.mask |= flagEight;
					break;
				case 86:
					if (result != null)
					{
						result.mask &= flagOne | flagTwo | flagFour;
					}
					break;
				default:
					// Unknown codes throw, with the item's text appended to the message.
					throw new EvaluationException(StringTable5.Lookup(-843832964) + item.__n98cb7c69fdf47356fbd786d7());
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Each of the four Has methods tests one bit of mask.
	/// </summary>
	public bool HasFlagOne()
	{
		if ((mask & flagOne) == 0)
		{
			return false;
		}
		return true;
	}

	public bool HasFlagTwo()
	{
		if ((mask & flagTwo) == 0)
		{
			return false;
		}
		return true;
	}

	public bool HasFlagFour()
	{
		if ((mask & flagFour) == 0)
		{
			return false;
		}
		return true;
	}

	public bool HasFlagEight()
	{
		if ((mask & flagEight) == 0)
		{
			return false;
		}
		return true;
	}

	public Color GetFillColor()
	{
		return fillColor;
	}

	public Color GetStrokeColor()
	{
		return strokeColor;
	}

	public Color GetOutlineColor()
	{
		return outlineColor;
	}
}
internal static class CollectionExtensions
{
	public static AttributeList AddDefaults(this AttributeList list)
	{
		// Appends a default ScopeVisitor value and returns the same list so calls can be chained.
		ScopeVisitor item = default(ScopeVisitor);
		list.Add(item);
		return list;
	}

	public static IServiceCollection AddDefaults(this IServiceCollection services)
	{
		// Registered as transient, so a new WorkFactory is built on each resolution.
		return services.AddTransient((IServiceProvider arg) => new WorkFactory());
	}
}
internal sealed class ShapeBuilder : BoxProvider
{
	/// <summary>
	/// Passed to the drawing factory and carried into clones.
	/// </summary>
	protected int itemCount;

	public ShapeBuilder(float width, Margins3 height, int numberOfItems, MeasureContext SVGServiceProvider)
		: base(width, height, SVGServiceProvider)
	{
		itemCount = numberOfItems;
	}

	public ListRowItem CreateDrawable()
	{
		// The factory builds the row from itemCount and this builder, and the item is then passed
		// to __n27d06570e5df068bbc4c89af before being returned.
		ListRowItem item = DrawingFactory.cayk().__n20d4382f9167c40aa7cbc0a5(itemCount, this);
		__n27d06570e5df068bbc4c89af(item);
		return item;
	}

	public override BoxProvider Clone()
	{
		// Rebuilds the builder from its constructor values and then copies the value from
		// __nd00b7dcdcb04c8b0f5e35774 through its setter.
		ShapeBuilder clone = new ShapeBuilder(eidp, __n51784e81864992371bdb898e(), itemCount, eidn);
		clone.__n8d1c67a46f66daa7f9065b5d(__nd00b7dcdcb04c8b0f5e35774());
		return clone;
	}
}
