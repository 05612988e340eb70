/*
 * Builds and interprets nodes for a drawing tree. A singleton factory turns coordinates, colors,
 * fonts, files and child nodes into curve, gradient, text, group, frame and fill nodes. It can
 * also create, and later recognise, placeholder nodes whose points all sit at the origin. The
 * other types support that pipeline: a bounded float setting, named element kinds, and a pooled
 * layout action. Next come a cursor that reads characters across a run of contexts, an attribute
 * reader, and two evaluation-stack records, one that sizes glyph arrays and one that runs a
 * procedure under a temporary matrix. Last are a count-to-style visitor, a unit/value style key
 * with value equality, and a provider built from per-level byte tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Xml;

internal sealed class ShapeFactory4 : IGraphicsFactory
{
	/// <summary>
	/// The single shared instance is created when the type is initialised and GetInstance hands it
	/// out. The factory has no other fields, so calls share no state beyond this object.
	/// </summary>
	private static readonly ShapeFactory4 instance = new ShapeFactory4();

	public static ShapeFactory4 GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Reads the whole file into memory before building the record. An IOException or
	/// OutOfMemoryException during the read is rethrown as an ArgumentException that carries the
	/// file's full path, so callers see one exception type for an unreadable file.
	/// </summary>
	public FontRecord3 CreateImage(float x, float y, float width, float height, FileInfo file)
	{
		Guard3.NotNull(file, StringTable5.Lookup(-844749243));
		byte[] data = null;
		try
		{
			data = ReadAllBytes(file);
		}
		catch (IOException)
		{
			throw new ArgumentException(StringTable5.Lookup(-843612736) + file.FullName);
		}
		catch (OutOfMemoryException)
		{
			throw new ArgumentException(StringTable5.Lookup(-843612736) + file.FullName);
		}
		return new FontRecord3(new PointCoord(x, y), new FontBounds(width, height), data);
	}

	/// <summary>
	/// Builds the same record as the file overload but uses the caller's array directly. Only null
	/// is rejected; an empty array passes.
	/// </summary>
	public FontRecord3 CreateImage(float x, float y, float width, float height, byte[] data)
	{
		Guard3.NotNull(data, StringTable5.Lookup(-843612681));
		return new FontRecord3(new PointCoord(x, y), new FontBounds(width, height), data);
	}

	/// <summary>
	/// Three-point overload: the points go through GraphicsUtilities.CreateCubicSegment, whereas
	/// the four-point overload below passes its points to the CurveNode constructor unchanged.
	/// </summary>
	public CurveNode CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, Color2 color)
	{
		PointCoord[] points = new PointCoord[3];
		points[0] = new PointCoord(x1, y1);
		points[1] = new PointCoord(x2, y2);
		points[2] = new PointCoord(x3, y3);
		CurveNode curve = GraphicsUtilities.CreateCubicSegment(points, color);
		return curve;
	}

	public ImageElement6 CreateGradient(Color2 color, params float[] values)
	{
		ImageElement6 element = new ImageElement6(values, color);
		return element;
	}

	public ImageElement6 CreateGradient(Color2 color, params PointCoord[] points)
	{
		ImageElement6 element = new ImageElement6(points, color);
		return element;
	}

	public TextMeasure MeasureText(string text, float x, float y)
	{
		Guard3.NotNull(text, StringTable5.Lookup(-844749392));
		return new TextMeasure(new PointCoord(x, y), text);
	}

	/// <summary>
	/// A null color falls back to Color2.Black. The bounds come from measuring the whole text with
	/// a font built from name, size and style, so all three affect them.
	/// </summary>
	public GlyphBox CreateTextLayout(string text, Color2 color, float x, float y, string fontName, FontStyle style, float size, Alignment4 alignment = Alignment4.Left)
	{
		Guard3.NotNull(text, StringTable5.Lookup(-844711529));
		Guard3.NotNull(fontName, StringTable5.Lookup(-844868247));
		FontMetrics5 font = CreateFont(fontName, size, style);
		FontBounds bounds = new FontBounds(font.MeasureString(text));
		Color2 textColor = color != null ? color : Color2.Black;
		return new GlyphBox(font, textColor, new PointCoord(x, y), text, bounds, alignment);
	}

	/// <summary>
	/// A seven-argument call binds here rather than to the overload above, because C# prefers the
	/// candidate that needs no default argument. The glyph box is always centre aligned and is
	/// returned as the only child of a new NullVisitor.
	/// </summary>
	public NullVisitor CreateTextLayout(string text, Color2 color, float x, float y, string fontName, FontStyle style, float size)
	{
		Guard3.NotNull(text, StringTable5.Lookup(-844711529));
		Guard3.NotNull(fontName, StringTable5.Lookup(-844868247));
		FontMetrics5 font = CreateFont(fontName, size, style);
		FontBounds bounds = new FontBounds(font.MeasureString(text));
		Color2 textColor = color != null ? color : Color2.Black;
		NullVisitor layout = new NullVisitor();
		layout.AddChild(new GlyphBox(font, textColor, new PointCoord(x, y), text, bounds, Alignment4.Center));
		return layout;
	}

	/// <summary>
	/// Items are attached in list order, each added as a child and given the layout as its parent.
	/// An empty list gives an empty layout.
	/// </summary>
	public NullVisitor CreateTextLayout(IList<CommandResult> items, float x, float y, string fontName, FontStyle style, float size)
	{
		Guard3.NotNull(items, StringTable5.Lookup(-843617438));
		Guard3.NotNull(fontName, StringTable5.Lookup(-844868247));
		FontMetrics5 font = CreateFont(fontName, size, style);
		new FontBounds(font.MeasureString(StringTable5.Lookup(-844715257)));
		NullVisitor layout = new NullVisitor();
		foreach (CommandResult item in items)
		{
			layout.AddChild(item);
			item.SetParent(layout);
		}
		return layout;
	}

	/// <summary>
	/// As with the text layouts, seven-argument calls bind here, and the TextBlockNode overload
	/// below is chosen only when an alignment is passed explicitly.
	/// </summary>
	public FixedTextNode CreateTextBlock(string text, Color2 color, float x, float y, string fontName, FontStyle style, float size)
	{
		Guard3.NotNull(text, StringTable5.Lookup(-844711529));
		Guard3.NotNull(fontName, StringTable5.Lookup(-844868247));
		FontMetrics5 font = CreateFont(fontName, size, style);
		FontBounds bounds = new FontBounds(font.MeasureString(text));
		Color2 textColor = color != null ? color : Color2.Black;
		return new FixedTextNode(font, textColor, new PointCoord(x, y), text, bounds);
	}

	public TextBlockNode CreateTextBlock(string text, Color2 color, float x, float y, string fontName, FontStyle style, float size, Alignment4 alignment = Alignment4.Left)
	{
		Guard3.NotNull(text, StringTable5.Lookup(-844711529));
		Guard3.NotNull(fontName, StringTable5.Lookup(-844868247));
		FontMetrics5 font = CreateFont(fontName, size, style);
		FontBounds bounds = new FontBounds(font.MeasureString(text));
		Color2 textColor = color != null ? color : Color2.Black;
		return new TextBlockNode(font, textColor, new PointCoord(x, y), text, bounds);
	}

	public GroupNode4 CreateBrush(params CommandResult[] children)
	{
		GroupNode4 group = new GroupNode4();
		group.AddChildren(children);
		return group;
	}

	/// <summary>
	/// The group gets a new PointCoord built from the caller's coordinates, not the caller's
	/// object.
	/// </summary>
	public GroupNode4 CreateBrush(PointCoord location, SizeF size, params CommandResult[] children)
	{
		GroupNode4 group = new GroupNode4(new PointCoord(location.X, location.Y), new SizeF(size));
		group.AddChildren(children);
		return group;
	}

	public LayoutGroup CreatePen(params CommandResult[] children)
	{
		LayoutGroup group = new LayoutGroup();
		group.AddChildren(children);
		return group;
	}

	public Size3 CreateFrame(float width, float height, params CommandResult[] children)
	{
		Size3 frame = new Size3(width, height);
		frame.AddChildren(children);
		return frame;
	}

	/// <summary>
	/// Children go under an inner group whose matrix (1,0,0,1,offsetX,offsetY) is a pure
	/// translation. For example, offsets 10 and 5 move every child by 10 on x and 5 on y within the
	/// frame, while the frame keeps its own width and height.
	/// </summary>
	public Size3 CreateFrame(float width, float height, float offsetX, float offsetY, params CommandResult[] children)
	{
		Size3 frame = new Size3(width, height);
		GroupNode4 group = new GroupNode4();
		group.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, offsetX, offsetY));
		frame.AddChild(group);
		group.AddChildren(children);
		return frame;
	}

	/// <summary>
	/// The fill is set after the children are added, and a null color is passed to FillStyle as it
	/// is.
	/// </summary>
	public StyledNode CreateSurface(Color2 color, params CommandResult[] children)
	{
		StyledNode node = new StyledNode();
		node.AddChildren(children);
		node.SetFill(new FillStyle(color));
		return node;
	}

	public OptionFlag2 CreateFlagGroup(params CommandResult[] children)
	{
		OptionFlag2 group = new OptionFlag2();
		group.AddChildren(children);
		return group;
	}

	/// <summary>
	/// Builds the placeholder for a type: a three-point curve with every point at the origin and no
	/// color, or a gradient over four zero values with no color. Any other type throws
	/// ArgumentException. SupportsType is the matching test.
	/// </summary>
	public CommandResult ResolveFormat(Type type)
	{
		if (type == typeof(CurveNode))
		{
			return CreatePath(0f, 0f, 0f, 0f, 0f, 0f, null);
		}
		if (type == typeof(ImageElement6))
		{
			Color2 color = null;
			float[] values = new float[4];
			ImageElement6 element = CreateGradient(color, values);
			return element;
		}
		throw new ArgumentException(StringTable5.Lookup(-843612793));
	}

	/// <summary>
	/// A curve counts only if it has no transform and all four slots are equal to each other and to
	/// the origin. A gradient counts only if it has exactly two points, both at (0,0). A glyph box
	/// counts when its text equals the fixed string CreateFontFromValues uses. Any other type
	/// throws, even when item is null.
	/// </summary>
	public bool SupportsType(CommandResult item, Type type)
	{
		if (type == typeof(CurveNode))
		{
			if (!(item is CurveNode))
			{
				return false;
			}
			CurveNode curve = (CurveNode)item;
			SlotHolder slots = curve.GetSlots();
			PointCoord origin = new PointCoord(0f, 0f);
			if (curve.GetTransform() == null)
			{
				if (slots.GetFirstSlot().Equals(slots.GetSecondSlot()) && slots.GetSecondSlot().Equals(slots.GetThirdSlot()) && slots.GetThirdSlot().Equals(slots.GetFourthSlot()))
				{
					return slots.GetFourthSlot().Equals(origin);
				}
			}
			return false;
		}
		if (type == typeof(ImageElement6))
		{
			if (!(item is ImageElement6))
			{
				return false;
			}
			IList<PointCoord> points = ((ImageElement6)item).GetPoints();
			return points.Count == 2 && points[0].X == 0f && points[0].Y == 0f && points[1].X == 0f && points[1].Y == 0f;
		}
		if (type == typeof(GlyphBox))
		{
			if (!(item is GlyphBox))
			{
				return false;
			}
			return StringTable5.Lookup(-843612752).Equals(((GlyphBox)item).GetText());
		}
		throw new ArgumentException(StringTable5.Lookup(-843612793));
	}

	/// <summary>
	/// Builds a black, left-aligned sample box from that fixed text, which is what SupportsType
	/// later recognises.
	/// </summary>
	public GlyphBox CreateFontFromValues(string fontName, FontStyle style, float size, float x, float y)
	{
		string text = StringTable5.Lookup(-843612752);
		Color2 color = Color2.Black;
		GlyphBox box = CreateTextLayout(text, color, x, y, fontName, style, size, Alignment4.Left);
		return box;
	}

	public CurveNode CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Color2 color)
	{
		PointCoord[] points;
		PointCoord first = new PointCoord(x1, y1);
		PointCoord second = new PointCoord(x2, y2);
		PointCoord third = new PointCoord(x3, y3);
		PointCoord fourth = new PointCoord(x4, y4);
		points = new PointCoord[4];
		points[0] = first;
		points[1] = second;
		points[2] = third;
		points[3] = fourth;
		return new CurveNode(points, color);
	}

	/// <summary>
	/// Color.FromArgb with three arguments sets alpha to 255 and throws ArgumentException for any
	/// component outside 0–255.
	/// </summary>
	public Color CreateSystemColor(int red, int green, int blue)
	{
		Color color = Color.FromArgb(red, green, blue);
		return color;
	}

	public CurveNode CreatePath(PointCoord[] points, Color2 color)
	{
		CurveNode curve = new CurveNode(points, color);
		return curve;
	}

	public FillStyle CreateTransform(ValueHolder5 holder, float value)
	{
		FillStyle style = new FillStyle(holder, value);
		return style;
	}

	public ValueHolder5 ApplyColor(FillKind kind, Color2 color)
	{
		if (kind == FillKind.Solid)
		{
			return new ColorSpaceHolder(color);
		}
		throw new ArgumentException(StringTable5.Lookup(-843612601) + kind);
	}

	/// <summary>
	/// Opens the file read-only, sizes the buffer from the stream length and reads into it. The
	/// finally block closes the stream whenever opening succeeded, including when the read throws.
	/// </summary>
	private static byte[] ReadAllBytes(FileInfo file)
	{
		byte[] data;
		FileStream stream = null;
		try
		{
			stream = File.OpenRead(file.FullName);
			data = new byte[stream.Length];
			stream.Read(data, 0, Convert.ToInt32(stream.Length));
		}
		finally
		{
			if (stream != null)
			{
				stream.Close();
			}
		}
		return data;
	}

	/// <summary>
	/// Scales 0–1 components to 0–255 and truncates toward zero: 0.5 gives (int)127.5 = 127, and
	/// 1.0 gives 255. No clamping happens here.
	/// </summary>
	public Color2 CreateColor(float red, float green, float blue)
	{
		int r = (int)(red * 255f);
		int g = (int)(green * 255f);
		int b = (int)(blue * 255f);
		return new Color2(r, g, b);
	}

	public Color2 CreateColor(int red, int green, int blue, int alpha)
	{
		Color2 color = new Color2(red, green, blue, alpha);
		return color;
	}

	public FontMetrics5 CreateFont(string fontName, float size, FontStyle style)
	{
		FontMetrics5 font = new FontMetrics5(fontName, size, style);
		return font;
	}

	public PointCoord CreateSize(float width, float height)
	{
		PointCoord point = new PointCoord(width, height);
		return point;
	}
}

internal sealed class FloatSetting2 : ValueBase3
{
	/// <summary>
	/// -32768 lies outside the range WriteTo accepts, so until SetValue or ParseFromText changes
	/// it, nothing is written.
	/// </summary>
	private float value = -32768f;

	public FloatSetting2()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844199983);
	}

	public float GetValue()
	{
		return value;
	}

	public void SetValue(float newValue)
	{
		value = newValue;
	}

	/// <summary>
	/// Drops the first two characters and the last one before parsing. A text of length 8 parses
	/// the five characters at indices 2 to 6. A text shorter than 3 makes Substring throw, and
	/// parse failures come from float.Parse.
	/// </summary>
	public override int ParseFromText(string text)
	{
		value = float.Parse(text.Substring(2, text.Length - 1 - 2), ValueBase3.ParseFormat);
		return 0;
	}

	/// <summary>
	/// Writes only values in [-32767, 32767] inclusive. Anything else, including the initial -32768
	/// and NaN (whose comparisons are all false), is skipped.
	/// </summary>
	public override void WriteTo(RenderContext2 context)
	{
		if (value >= -32767f && value <= 32767f)
		{
			context.GetWriter().WriteValue(value);
		}
	}

	/// <summary>
	/// The formatted number replaces a placeholder in a looked-up template, and the shared name
	/// prefix goes in front.
	/// </summary>
	public override string ToString()
	{
		string text = FormatValue(value, ValueBase3.NumberFormat);
		return ValueBase3.NamePrefix + StringTable5.Lookup(-844199961).Replace(StringTable5.Lookup(-844751025), text);
	}
}

internal sealed partial class ItemKinds : ChainBase, IColorScheme, ConfigItemBase, IDescribable
{
	public sealed partial class ItemKind : XmlElementRule
	{
		/// <summary>
		/// Both kinds are created once, when the nested type is initialised, each from its own
		/// looked-up name.
		/// </summary>
		public static readonly ItemKinds.ItemKind Primary = new ItemKinds.ItemKind(StringTable5.Lookup(-844219093));

		public static readonly ItemKinds.ItemKind Secondary = new ItemKinds.ItemKind(StringTable5.Lookup(-844217610));
	}
}

internal sealed class LayoutState6 : ActionBase3
{
	public float originX;

	public float originY;

	public float scale;

	public LayoutOptions2 settings;

	public int startIndex;

	public int lastIndex;

	public override string GetName()
	{
		return StringTable5.Lookup(-844679036);
	}

	/// <summary>
	/// Passes this instance to ReturnToPool. SetContext stores its arguments in currentContext, and
	/// ReleaseContext leaves that field as it is.
	/// </summary>
	public override void Refresh()
	{
		ReturnToPool(this);
	}

	public override void SetContext(ChangeArgs args)
	{
		currentContext = args;
	}

	public override void ReleaseContext(ChangeArgs args)
	{
	}
}

internal sealed class SourceHolder : OwnedItem<Node3>
{
	private Hyperlink2 source;

	internal Hyperlink2 GetSource()
	{
		return source;
	}

	internal void SetSource(Hyperlink2 value)
	{
		source = value;
	}
}

/// <summary>
/// Presents a run of contexts as one character stream. The iterator yields contexts, characters
/// reads the current one, and Advance steps to the next context.
/// </summary>
internal sealed class CharCursor : CharacterBase
{
	private Context context;

	private Context.Iterator iterator;

	private Context current;

	private CharacterBase characters;

	/// <summary>
	/// Both constructors position on the first context at once, so characters is null straight away
	/// when there is none.
	/// </summary>
	public CharCursor(ElementBase4 element)
	{
		context = element;
		iterator = element.GetIterator();
		Advance();
	}

	public CharCursor(ElementBase4 element, Context start)
	{
		context = element;
		iterator = element.GetIterator(start);
		Advance();
	}

	public CharacterBase CloneCursor()
	{
		CharacterBase copy = (CharacterBase)CloneState();
		return copy;
	}

	/// <summary>
	/// MemberwiseClone alone would share the iterator and reader with the original. So when the
	/// cursor is on a context, the copy gets its own iterator started at current, and GetValue is
	/// called once on it, as Advance did after taking current. It also gets its own clone of the
	/// reader.
	/// </summary>
	public object CloneState()
	{
		CharCursor copy = (CharCursor)MemberwiseClone();
		if (copy.current != null)
		{
			copy.iterator = context.GetIterator(copy.current);
			copy.iterator.GetValue();
			copy.characters = characters != null ? (CharacterBase)characters.Clone() : null;
		}
		return copy;
	}

	/// <summary>
	/// Writes and clears go only to the current context's reader and are dropped once no context is
	/// left.
	/// </summary>
	public override void WriteChar(char value)
	{
		if (characters != null)
		{
			characters.WriteChar(value);
		}
	}

	private void Advance()
	{
		if (iterator != null && iterator.HasValue())
		{
			current = iterator.GetValue();
			characters = current.GetCharacters();
			return;
		}
		current = null;
		characters = null;
	}

	/// <summary>
	/// Keeps advancing while the current reader is exhausted, so empty contexts are passed over. It
	/// returns false once no context remains, or when a context's GetCharacters returns null.
	/// </summary>
	public override bool HasValue()
	{
		while (characters != null)
		{
			if (!characters.HasValue())
			{
				Advance();
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// ReadChar does not skip empty contexts itself; only HasValue advances. With no context left
	/// it throws NotSupportedException.
	/// </summary>
	public override char ReadChar()
	{
		if (characters != null)
		{
			char value = characters.ReadChar();
			return value;
		}
		throw new NotSupportedException();
	}

	public override void Clear()
	{
		if (characters != null)
		{
			characters.Clear();
		}
	}

	/// <summary>
	/// Unlike CloneState, this is a plain memberwise copy, so the copy shares the iterator and
	/// reader with this cursor.
	/// </summary>
	public override object Clone()
	{
		object copy = MemberwiseClone();
		return copy;
	}
}

internal sealed class AttributeValue4
{
	private string value;

	internal string GetValue()
	{
		return value;
	}

	internal void SetValue(string newValue)
	{
		value = newValue;
	}

	internal static AttributeValue4 FromNode(XmlNode node)
	{
		AttributeValue4 result = new AttributeValue4();
		ReadAttributes(node, result);
		return result;
	}

	/// <summary>
	/// Every attribute whose local name matches the looked-up name, ignoring case, is stored. With
	/// several matches the last wins, and with none the value stays null. XmlNode.Attributes is
	/// null for nodes other than elements, so node needs an attribute collection.
	/// </summary>
	private static void ReadAttributes(XmlNode node, AttributeValue4 target)
	{
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (!attribute.LocalName.Equals(StringTable5.Lookup(-844454797), StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}
			target.SetValue(attribute.Value);
		}
	}
}

[Serializable]
internal sealed class ArrayStateSurrogate : BinaryRecord6
{
	private bool initialized;

	public ArrayStateSurrogate()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// ActionTypeBase is registered as the only supported type.
	/// </summary>
	private void InitializeTypes()
	{
		supportedTypes = new Type[] { typeof(ActionTypeBase) };
	}

	public override string GetSurrogateKey()
	{
		return StringTable5.Lookup(-845034543);
	}

	/// <summary>
	/// Reads the count through PeekAsIntValue and gives the template entry at BaseOffset five new
	/// parallel arrays of that length, so indices 0 to count-1 are valid in all five. Previous
	/// contents are discarded, and a negative count makes the array creation throw
	/// OverflowException.
	/// </summary>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		int count = stack.PeekAsIntValue().GetValue();
		GlyphInfo3 info = BinaryRecord6.Template.Entries[BinaryRecord6.BaseOffset];
		info.Codes = new int[count];
		info.Widths = new int[count];
		info.Advances = new int[count];
		info.Offsets = new int[count];
		info.Tags = new object[count];
		return true;
	}
}

[Serializable]
internal sealed class MatrixTransformRecord : ActionRegistry
{
	private bool applied;

	private Matrix matrix;

	private MatrixTransformRecord(bool applied, Matrix matrix)
	{
		this.applied = applied;
		this.matrix = matrix;
	}

	public override string GetRecordKey()
	{
		return StringTable5.Lookup(-844232644);
	}

	/// <summary>
	/// Runs in two passes. In the first, if the top list has exactly six elements, they become the
	/// Matrix (m11, m12, m21, m22, dx, dy) and the list read next is the procedure. If conversion
	/// throws InvalidCastException, the matrix stays null. The first pass then saves graphics
	/// state, duplicates the session top, pops this record, and pushes an applied record followed
	/// by a disabled deep copy of the procedure. Because the copy is pushed last, it runs before
	/// the applied record.
	/// </summary>
	public override bool Execute(EvalStack stack)
	{
		if (!applied)
		{
			if (!stack.MatchesTypes(typeof(ValueList3)))
			{
				DocumentItem.ReportError(stack, new UnsupportedError());
				return true;
			}
			ValueList3 operand;
			Matrix newMatrix = null;
			operand = stack.PeekAsOperation();
			if (operand.Size() == 6)
			{
				try
				{
					float[] values = operand.ToFloatArray();
					newMatrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
					if (!stack.MatchesTypes(typeof(ValueList3)))
					{
						DocumentItem.ReportError(stack, new UnsupportedError());
						return true;
					}
					operand = stack.PeekAsOperation();
				}
				catch (InvalidCastException)
				{
				}
			}
			stack.GetGraphicsState().Save();
			stack.GetSessionState().Push(stack.GetSessionState().Peek());
			ValueList3 procedure = (ValueList3)operand.DeepClone();
			procedure.Disable();
			stack.GetExecutionStack().Pop();
			((ObjectList)stack.GetExecutionStack()).Push(new MatrixTransformRecord(true, newMatrix));
			((ObjectList)stack.GetExecutionStack()).Push(procedure);
			return false;
		}
		// Second pass: it undoes the session push. With a matrix, it reads the transform left by
		// the procedure, sets the stored matrix, restores the saved state and then applies the
		// transform it read on top.
		stack.GetSessionState().Pop();
		if (matrix != null)
		{
			Matrix saved = stack.GetGraphicsState().GetTransform();
			stack.GetGraphicsState().SetTransform(matrix);
			stack.GetGraphicsState().Restore();
			stack.GetGraphicsState().ApplyTransform(saved);
		}
		else
		{
			stack.GetGraphicsState().Restore();
		}
		stack.PopNode();
		return true;
	}
}

internal sealed class OptionalIntWriter : ILinkVisitor
{
	/// <summary>
	/// A style property is set only when the count attribute exists and converts to an int. Its
	/// value is the looked-up prefix followed by the number in decimal. A missing or unparsable
	/// attribute leaves the style unchanged.
	/// </summary>
	public void Visit(Element6 element, CssStyleDeclaration style)
	{
		if (AttributeAccessor.HasAttribute(element, AttributeNames.Common.Count))
		{
			OptionalValue<int> parsed = ValueConverters.Int32.Convert(AttributeAccessor.GetAttribute(element, AttributeNames.Common.Count));
			if (!parsed.IsEmpty())
			{
				string name = StringTable5.Lookup(-845016413);
				string prefix = StringTable5.Lookup(-845016399);
				int value = parsed.GetValue();
				style.SetProperty(name, prefix + value.ToString());
			}
		}
	}
}

internal class StyleKey
{
	private readonly CssUnit2 unit;

	private readonly float value;

	public StyleKey(float value, CssUnit2 unit)
	{
		this.value = value;
		this.unit = unit;
	}

	internal CssUnit2 GetStyle()
	{
		return unit;
	}

	internal float GetWeight()
	{
		return value;
	}

	/// <summary>
	/// Formats with ParseContext.Culture, so the number's formatting follows that culture rather
	/// than the thread's.
	/// </summary>
	public override string ToString()
	{
		CultureInfo culture = ParseContext.Culture;
		string format = StringTable5.Lookup(-844747238);
		object[] args = new object[2];
		args[0] = GetWeight();
		args[1] = UnitNames.GetName(GetStyle());
		string text = string.Format(culture, format, args);
		return text;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		StyleKey other = obj as StyleKey;
		if (other == null)
		{
			return false;
		}
		return IsEqualTo(other);
	}

	/// <summary>
	/// Units are compared with object.Equals and values with float.Equals. float.Equals counts NaN
	/// as equal to NaN, unlike ==, which keeps equality consistent with GetHashCode.
	/// </summary>
	public bool IsEqualTo(StyleKey other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		if (object.Equals(other.unit, unit))
		{
			return other.value.Equals(value);
		}
		return false;
	}

	/// <summary>
	/// The unit hash times 397 is XORed with the value hash; the multiplication wraps on overflow
	/// in the default unchecked context.
	/// </summary>
	public override int GetHashCode()
	{
		CssUnit2 currentUnit = unit;
		int hash = currentUnit.GetHashCode() * 397;
		float currentValue = value;
		int result = hash ^ currentValue.GetHashCode();
		return result;
	}
}

internal sealed class PresetFactory
{
	public static readonly byte[] Level1Table;

	public static readonly byte[] Level2Table;

	public static readonly byte[] Level3Table;

	public static readonly byte[] Level4Table;

	public static readonly byte[] Level5Table;

	public static readonly byte[] Level6Table;

	public static FontDescriptorProvider Create(int level)
	{
		FontDescriptorProvider provider = CreateCore(level, null);
		return provider;
	}

	public static FontDescriptorProvider Create(int level, ColorValue color)
	{
		FontDescriptorProvider provider = CreateCore(level, color);
		return provider;
	}

	/// <summary>
	/// Out-of-range levels are clamped when choosing a table: level 0 uses Level1Table and level 9
	/// uses Level6Table, but the provider still receives the original level. The table is copied,
	/// so changes made through the provider's data do not reach the shared static array. Width and
	/// height are fixed at 16.
	/// </summary>
	private static FontDescriptorProvider CreateCore(int level, ColorValue color)
	{
		byte[] source = null;
		if (level <= 1)
		{
			source = Level1Table;
		}
		else if (level == 2)
		{
			source = Level2Table;
		}
		else if (level == 3)
		{
			source = Level3Table;
		}
		else if (level == 4)
		{
			source = Level4Table;
		}
		else if (level == 5)
		{
			source = Level5Table;
		}
		else if (level >= 6)
		{
			source = Level6Table;
		}
		byte[] data = new byte[source.Length];
		Array.Copy(source, 0, data, 0, source.Length);
		FontDescriptorProvider provider = new FontDescriptorProvider(level);
		provider.SetWidth(16);
		provider.SetHeight(16);
		provider.SetData(data);
		provider.SetColor(color);
		return provider;
	}
}
