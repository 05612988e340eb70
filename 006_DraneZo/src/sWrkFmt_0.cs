/*
 * Several independent internal helpers live here, and no state is shared between the types.
 * NodeTree2 is a matcher node whose single AsciiTextWriter child hands back text, which Accept
 * wraps and appends to a root state holder. The Registrations classes forward their arguments to
 * factories and hand back the IDisposable unchanged. FlattenToString joins a segment tree's code
 * points using a pooled StringBuilder. NodeState packs five boolean properties into one short bit
 * field, and the remaining types are small value holders, collections and a stream dictionary
 * builder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

using Aspose.Foundation.UriResolver;
using DraneZo.Text;


/// <summary>
/// Before Accept can run, ResetState or SetRootNode must be called, because rootNode starts null
/// and Accept dereferences it.
/// </summary>
internal sealed class NodeTree2 : ParentBase
{
    private StateHolder2 rootNode;

public NodeTree2(BufferState buffer, ParentBase parent
	) : base(buffer, parent)
	{
        // Each sequence is the ASCII bytes of a literal: one key sequence and three alternative
        // start sequences, stored in fields the base class declares.
        this.keySequences = new byte[][] { global::System.Text.Encoding.ASCII.GetBytes(@"Refers") };
		this.startSequences = new byte[][] { global::System.Text.Encoding.ASCII.GetBytes(@"To"), global::System.Text.Encoding.ASCII.GetBytes(@":"), global::System.Text.Encoding.ASCII.GetBytes(@">") };

		// The only child writes into the same buffer and has this node as its parent, so its
		// finished text comes back through Accept.
		SetChildren(new ByteMatcher[] { new AsciiTextWriter(buffer, this) });
	}

public StateHolder2 GetRootNode()
	{
		return rootNode;
	}

public void SetRootNode(StateHolder2 node)
	{
		rootNode = node;
	}

/// <summary>
/// A fresh StateHolder2 discards values collected earlier, and this happens before the base reset
/// runs.
/// </summary>
public override void ResetState()
	{
		rootNode = new StateHolder2();
		base.ResetState();
	}

/// <summary>
/// This override only delegates and adds no behaviour.
/// </summary>
protected override void AdvanceIndex(int index)
	{
		base.AdvanceIndex(index);
	}

/// <summary>
/// Only an AsciiTextWriter item adds a value, and every item, writer or not, is still passed on to
/// the base Accept.
/// </summary>
public override void Accept(object item)
	{
		AsciiTextWriter writer = item as AsciiTextWriter;
		if (writer != null)
		{
			NamedValue5 value = new NamedValue5();
			value.SetValue(writer.GetText());
			// Each collected value gets the default FormatFlags as its context, whatever the
			// writer held.
			value.SetContext(default(FormatFlags));
			GetRootNode().State().Add(value);
		}
		base.Accept(item);
	}
}


internal sealed class AssignableTypeFilter : ITypeResolver3
{

/// <summary>
/// The result is true only when type is IElementSink or implements or derives from it. A null type
/// gives false, and neither handler nor the ref argument is changed.
/// </summary>
public bool TryMap(ContextualHandler2 handler, ref Type type)
	{
		return typeof(IElementSink).IsAssignableFrom(type);
	}
}


/// <summary>
/// Each method here is a one-line forward to a single factory call, so any pairing, ownership or
/// disposal rules belong to the called factories.
/// </summary>
internal static class Registrations
{

internal static class StreamRegistrations
{

public static IDisposable BindStream(DomDocument document, Stream stream)
		{
			return DisposableFactory5.CreateDisposable(document, stream);
		}

public static IDisposable BindHandler(DocumentSession2 session, Quadruple<ResponseWrapper, Url, MediaType, byte[]> response)
		{
			return SubscriptionHelpers.Subscribe(session, response);
		}

public static IDisposable BindStreamFlag(DomDocument document, DocumentSession2 session, Stream stream, bool flag)
		{
			return StreamFlagBinder.Bind(document, session, stream, flag);
		}

/// <summary>
/// This has the same signature as BindStreamFlag but forwards to StreamOpener.OpenWrapped instead
/// of StreamFlagBinder.Bind.
/// </summary>
public static IDisposable BindStreamFlagAlt(DomDocument document, DocumentSession2 session, Stream stream, bool flag)
		{
			return StreamOpener.OpenWrapped(document, session, stream, flag);
		}

public static IDisposable BindDictionary(Pair2<uint, object> pair)
		{
			return ResourceHelper.Acquire(pair);
		}

public static IDisposable BindUintArrays(Pair2<bool, uint[]> pair, object state)
		{
			return DelegateInvoker2.CreateDisposable(pair, state);
		}

public static IDisposable BindPair(bool flag, int value, DocumentSession2 session)
		{
			return GraphicsStateScopes.CreateScope(flag, value, session);
		}

public static IDisposable BindFlags(Pair2<Permission, bool> pair)
		{
			return SubscriptionFactory3.Subscribe(pair);
		}

public static IDisposable BindFlagsAlt(Pair2<Permission, bool> pair)
		{
			// This has the same parameter as BindFlags but goes to SubscriptionFactory rather than
			// SubscriptionFactory3.
			return SubscriptionFactory.CreateSubscription(pair);
		}

}


internal static class CollectionRegistrations
{

public static IDisposable BindRegistry(DomDocument document, ReportSection2 section, Pair2<ITimedValue, FilterContext> pair)
		{
			return SessionFactory2.CreateSession(document, section, pair);
		}

public static IDisposable BindMemoryStream(DomDocument document, MemoryStream stream)
		{
			return StreamScopes.OpenStreamScope(document, stream);
		}

public static IDisposable BindTupleList(DomDocument document, List<Tuple<string, EntryValue2, string>> entries)
		{
			return ResourceFactory4.InvokeFactory(document, entries);
		}

public static IDisposable BindFunctionTable(Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>> table)
		{
			return SubscribeHelper.Subscribe(table);
		}

}


internal static class TupleRegistrations
{

public static IDisposable BindObjectTuple(object target, Tuple<object, DocumentSession2> tuple)
		{
			return DisposableFactory4.CreateDisposable(target, tuple);
		}

public static IDisposable BindBoolean(DomDocument document, bool flag)
		{
			return ScopeFactory5.CreateScope(document, flag);
		}

}

}


internal static class TreeTextExtensions
{

/// <summary>
/// Each segment's code point is appended first and then those of its direct children, so
/// grandchildren are never visited. A child list that is null or empty is skipped, and an empty
/// sequence yields an empty string.
/// </summary>
public static string FlattenToString(this global::System.Collections.Generic.IEnumerable<TextSegment8> segments)
	{
		StringBuilder sb = StringBuilderPool.Rent();
		foreach (TextSegment8 segment in segments)
		{
			AppendCodePoint(sb, segment.GetCode());
			if (segment.GetChildren() != null && segment.GetChildren().Count > 0)
			{
				foreach (TextSegment8 child in segment.GetChildren())
				{
					AppendCodePoint(sb, child.GetCode());
				}
			}
		}
		// The string is taken before the builder goes back to the pool, so later reuse of the
		// builder cannot change the result.
		string result = sb.ToString();
		StringBuilderPool.Return(sb);
		return result;
	}

private static void AppendCodePoint(StringBuilder builder, int codePoint)
	{
		builder.Append(CharacterClassifier.CodePointToString(codePoint));
	}
}


internal sealed class IntegerSink : CharStringWriter2
{

/// <summary>
/// The value goes straight to the inherited EmitInteger.
/// </summary>
public void WriteInt(int value)
	{
		EmitInteger(value);
	}
}


internal sealed class ColorPaletteModel : ItemSequence4
{

private ColorValue8[] colors;

/// <summary>
/// GetCount reports this fixed field, not the length of the array held in colors or set through
/// SetItems.
/// </summary>
private readonly int count = 2;

public ColorPaletteModel()
	{
		this.InitializeColors();
	}

private void InitializeColors()
	{
		// These are three colours with components of 255 or 0, built once per instance by the
		// constructor.
		colors = new ColorValue8[]
		{
			new ColorValue8(byte.MaxValue, byte.MaxValue, byte.MaxValue),
			new ColorValue8(0, byte.MaxValue, byte.MaxValue),
			new ColorValue8(byte.MaxValue, 0, byte.MaxValue)
		};
	}

public override ColorValue8[] GetItems()
	{
		return colors;
	}

public override void SetItems(ColorValue8[] items)
	{
		// The array reference is stored without copying, so later changes the caller makes to it
		// show through GetItems.
		colors = items;
	}

public override int GetCount()
	{
		return count;
	}

/// <summary>
/// The copy starts with its own default colours from its constructor, and CopyItemsTo then fills it
/// from this instance.
/// </summary>
public override object GetTag()
	{
		ItemSequence4 copy = new ColorPaletteModel();
		CopyItemsTo(copy);
		return copy;
	}
}


internal sealed class EncodedStreamObject : ImageResourceBase
{

/// <summary>
/// This constructor Flate-encodes data and records the Flate kind as the source's filter. After the
/// data is set, it also adds a Resources entry that it looks up from the document.
/// </summary>
internal EncodedStreamObject(IDocumentNodeMap document, int height, int width, IImageProcessor processor, int length, byte[] data) : base((DocumentContext)document)
	{
		// The dictionary is registered under the object table's next object number and 0.
		PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)document, document.GetObjectTable().NextObjectNumber(), 0, (IStreamObject)this);
		SetChild(@"Type", (IStreamObject)PdfObjectFactory.CreateName(@"Form"));
		SetChild(@"Height", (IStreamObject)PdfObjectFactory.CreateNumber(height));
		SetChild(@"Width", (IStreamObject)PdfObjectFactory.CreateNumber(width));
		SetChild(@"Subtype", processor.GetResources());
		// Length is the caller's value and is stored as given; it is not computed from data or
		// from the encoded bytes.
		SetChild(@"Length", (IStreamObject)PdfObjectFactory.CreateNumber(length));
		byte[] content = ObjectFactory8.Create(ObjectKind3.Flate).Encode(data);
		this.Source().SetData(ResultFactory3.CreateByKind(ObjectKind3.Flate), this, new MemoryStream(content));
		INamedValue resources = document.FindByName(this);
		SetChild(@"Resources", (IStreamObject)resources);
	}

/// <summary>
/// This constructor stores data unencoded with kind None and adds no Resources entry.
/// </summary>
internal EncodedStreamObject(DocumentContext context, int height, int width, IImageProcessor processor, int length, byte[] data) : base(context)
	{
		PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().NextObjectNumber(), 0, (IStreamObject)this);
		SetChild(@"Type", (IStreamObject)PdfObjectFactory.CreateName(@"Form"));
		SetChild(@"Height", (IStreamObject)PdfObjectFactory.CreateNumber(height));
		SetChild(@"Width", (IStreamObject)PdfObjectFactory.CreateNumber(width));
		SetChild(@"Subtype", processor.GetResources());
		SetChild(@"Length", (IStreamObject)PdfObjectFactory.CreateNumber(length));
		this.Source().SetData(ResultFactory3.CreateByKind(ObjectKind3.None), this, new MemoryStream(data));
	}
}


internal sealed class TextFragmentHolder : TextFragmentHolderBase
{
    private TextFragment textFragment;

/// <summary>
/// The fragment is built once, on first use, and cached, so later changes to the segment are not
/// reflected. When there is no segment, an empty TextFragment is used.
/// </summary>
protected override TextFragment GetTextFragment()
	{
		if (textFragment == null)
		{
			if (GetSegment() != null)
			{
				textFragment = GetSegment().ToTextFragment();
			}
			else
			{
				textFragment = new TextFragment();
			}
		}
		return textFragment;
	}
}


internal sealed class BinaryOperandPair : ListBackedPropertyHost
{
    private IdentifierExpression2 left;

    private IdentifierExpression2 right;

public BinaryOperandPair(IdentifierExpression2 leftOperand, IdentifierExpression2 rightOperand) : base(NodeKind5.MetaProperty)
	{
		SetLeft(leftOperand);
		SetRight(rightOperand);
	}

[MethodImpl(MethodImplOptions.AggressiveInlining)]
internal IdentifierExpression2 GetLeft()
	{
		return left;
	}

private void SetLeft(IdentifierExpression2 value)
	{
		left = value;
	}

[MethodImpl(MethodImplOptions.AggressiveInlining)]
internal IdentifierExpression2 GetRight()
	{
		return right;
	}

private void SetRight(IdentifierExpression2 value)
	{
		right = value;
	}

[MethodImpl(MethodImplOptions.AggressiveInlining)]
private static BinaryOperandPair Create(IdentifierExpression2 leftOperand, IdentifierExpression2 rightOperand)
	{
		return new BinaryOperandPair(leftOperand, rightOperand);
	}

internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator)
	{
		// Both operands are cast to ElementBase, so an operand that is not one throws
		// InvalidCastException here.
		return enumerator.NextPair((ElementBase)GetLeft(), (ElementBase)GetRight());
	}

protected internal override object AcceptVisitor(NodeVisitor visitor)
	{
		return visitor.VisitConditionalExpression(this);
	}

/// <summary>
/// When both arguments are the same references as the stored operands, this instance is returned.
/// Otherwise a new pair is built, so a caller can tell from reference equality whether anything
/// changed.
/// </summary>
public BinaryOperandPair Merge(IdentifierExpression2 leftOperand, IdentifierExpression2 rightOperand)
	{
		if (ReferenceEquals(leftOperand, GetLeft()) && ReferenceEquals(rightOperand, GetRight()))
		{
			return this;
		}
		return Create(leftOperand, rightOperand);
	}
}


internal sealed class OwnerBinding
{
    /// <summary>
    /// The owner is fixed at construction, while the state starts null and can be replaced through
    /// SetState.
    /// </summary>
    private readonly PositionInfo2 owner;

    private RecordEntry4 state;

public OwnerBinding(PositionInfo2 position)
	{
		owner = position;
		state = null;
	}

public PositionInfo2 GetOwner()
	{
		return owner;
	}

public RecordEntry4 GetState()
	{
		return state;
	}

public void SetState(RecordEntry4 value)
	{
		state = value;
	}
}


internal sealed class ItemCollection12 : DrawableElement2
{
    private readonly List<QuadShape2> items;

internal ItemCollection12()
	{
		items = new List<QuadShape2>();
	}

internal ItemCollection12(int capacity)
	{
		items = new List<QuadShape2>(capacity);
	}

public override void Draw(global::System.Drawing.Graphics graphics, global::System.Drawing.PointF origin)
	{
		// Items are drawn in list order, each at the same origin.
		for (int i = 0; i < GetCount(); i++)
		{
			this[i].Draw(graphics, origin);
		}
	}

internal QuadShape2 this[int index]
	{
		get
		{
			// An empty list yields null for any index. On a non-empty list an out-of-range index
			// makes List throw ArgumentOutOfRangeException.
			if (items.Count == 0)
			{
				return null;
			}
			return items[index];
		}
		set
		{
			// Only existing slots in 0 to count-1 can be replaced; with 3 items, index 3 throws
			// ArgumentException instead of appending.
			if (index < GetCount() && index >= 0)
			{
				items[index] = value;
				return;
			}
			throw new ArgumentException(@"Destination index is out of bounds");
		}
	}

internal void AddItem(QuadShape2 item)
	{
		items.Add(item);
	}

/// <summary>
/// Passing this collection as other makes the foreach add to the list it is enumerating, and List
/// then throws InvalidOperationException.
/// </summary>
internal void AppendAll(ItemCollection12 other)
	{
		foreach (QuadShape2 item in other.items)
		{
			AddItem(item);
		}
	}

internal void RemoveItemAt(int index)
	{
		// An index at or beyond the count is ignored silently. A negative index passes this check,
		// and List.RemoveAt throws for it.
		if (index < GetCount() && GetCount() != 0)
		{
			items.RemoveAt(index);
		}
	}

internal int GetCount()
	{
		return items.Count;
	}
}


internal sealed class FtpRequestConfigurator : RequestHeaderCopier<FtpWebRequest>
{
	/// <summary>
	/// The override is empty, so no headers from the collection are copied onto an FtpWebRequest.
	/// </summary>
	protected override void ApplyHeaders(FtpWebRequest request, RequestHeaderCollection headers)
	{
	}
}


internal class PenStyle
{
    private readonly CssUnit3 brush;

    private readonly float thickness;

public PenStyle(float width, CssUnit3 unit)
	{
		thickness = width;
		brush = unit;
	}

internal CssUnit3 GetBrush()
	{
		return brush;
	}

internal float GetThickness()
	{
		return thickness;
	}

public override string ToString()
	{
		// The thickness and the unit text are joined by one space and formatted with
		// StyleEngine.Culture; for example, a thickness of 1.5 gives "1.5 " followed by the unit
		// string.
		return string.Format(StyleEngine.Culture, @"{0} {1}", GetThickness(), CssUnits.UnitToString(GetBrush()));
	}

public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		// PenStyle has no == operator of its own, so this is a reference check that short-circuits
		// self-comparison.
		if (this == obj)
		{
			return true;
		}
		PenStyle other = obj as PenStyle;
		if (other == null)
		{
			return false;
		}
		return IsEqualTo(other);
	}

public bool IsEqualTo(PenStyle other)
	{
		if (other == null)
		{
			return false;
		}
		if (this == other)
		{
			return true;
		}
		// The brush is compared with object.Equals and the thickness with float.Equals, which
		// treats NaN as equal to NaN and keeps equality consistent with GetHashCode.
		if (object.Equals(other.brush, brush))
		{
			return other.thickness.Equals(thickness);
		}
		return false;
	}

public override int GetHashCode()
	{
		CssUnit3 unit = brush;
		int hashCode = unit.GetHashCode() * 397;
		float width = thickness;
		return hashCode ^ width.GetHashCode();
	}
}


internal class StubNode : ValueParserBase
{
}


internal sealed class NodeState
{
    /// <summary>
    /// Bit 1 holds hidden, 2 read-only, 4 locked, 8 selected and 16 visible.
    /// </summary>
    private short flags;

    private CssValue3 data;

    private int typeCode;

public NodeState(int code)
	{
		SetTypeCode(code);
	}

/// <summary>
/// Only hidden, locked and visible are set here, so read-only and selected start cleared.
/// </summary>
public NodeState(int code, CssValue3 value, bool hidden, bool locked, bool visible) : this(code)
	{
		SetHidden(hidden);
		SetLocked(locked);
		SetVisible(visible);
		data = value;
	}

internal int GetTypeCode()
	{
		return typeCode;
	}

private void SetTypeCode(int code)
	{
		typeCode = code;
	}

internal bool IsHidden()
	{
		return (flags & 1) == 1;
	}

internal void SetHidden(bool value)
	{
		if (value)
		{
			flags = (short)(flags | 1);
		}
		else
		{
			// Each clear mask is the complement of its bit; for example, flags 21 (hidden, locked,
			// visible) with SetLocked(false) becomes 21 & -5 = 17.
			flags = (short)(flags & -2);
		}
	}

internal bool IsLocked()
	{
		return (flags & 4) == 4;
	}

internal void SetLocked(bool value)
	{
		if (value)
		{
			flags = (short)(flags | 4);
		}
		else
		{
			flags = (short)(flags & -5);
		}
	}

internal bool IsReadOnly()
	{
		return (flags & 2) == 2;
	}

internal void SetReadOnly(bool value)
	{
		if (value)
		{
			flags = (short)(flags | 2);
		}
		else
		{
			flags = (short)(flags & -3);
		}
	}

internal bool IsSelected()
	{
		return (flags & 8) == 8;
	}

internal void SetSelected(bool value)
	{
		if (value)
		{
			flags = (short)(flags | 8);
		}
		else
		{
			flags = (short)(flags & -9);
		}
	}

internal bool IsVisible()
	{
		return (flags & 0x10) == 16;
	}

internal void SetVisible(bool value)
	{
		if (value)
		{
			flags = (short)(flags | 0x10);
		}
		else
		{
			flags = (short)(flags & -17);
		}
	}

public CssValue3 GetData()
	{
		return data;
	}

public void SetData(CssValue3 value)
	{
		data = value;
	}

public void SetDataAndSelect(CssValue3 value)
	{
		data = value;
		SetSelected(value: true);
	}

public void SetDataAndReadOnly(CssValue3 value)
	{
		data = value;
		SetReadOnly(value: true);
	}

/// <summary>
/// The clone copies the type code and flags and shares the same data reference; it does not copy
/// the value.
/// </summary>
public NodeState Clone()
	{
		NodeState clone = new NodeState(GetTypeCode());
		clone.flags = flags;
		clone.data = data;
		return clone;
	}

public override string ToString()
	{
		if (data != null)
		{
			return data.ToString();
		}
		// When data is null, the fallback is object's default ToString, which gives the type name.
		return base.ToString();
	}
}
