/*
 * Holds several independent helpers. Symbol is a set of shared static instances built from decoded
 * names; its Combine and With methods add child nodes to the instance they are called on and
 * return that instance, so calls can be chained. GlyphCache maps characters to GlyphEntry records,
 * each holding a GraphicsPath, its bounds and a layout rectangle, and counts the distinct
 * characters stored until Reset. SumElement holds a range, color, thickness, format and spacing,
 * and writes a bracketed text form to an OutputWriter. BinaryOperation2 combines two timing
 * arguments, and TwipConverter turns twips into points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed partial class SymbolSet : GroupNode3, IRenderable3, IRenderable, INamed3
{
	public sealed partial class Symbol : EnumBase
	{
		/// <summary>
		/// Returned by GetChildNames. Its three entries are decoded from the same ids that
		/// WithStringA, WithStringB and WithStringC use as child names, in that order.
		/// </summary>
		private static readonly string[] childNames = new string[]
		{
			StringDecoder2.GetString(1581245179),
			StringDecoder2.GetString(1581245059),
			StringDecoder2.GetString(1581245092)
		};

		public static readonly Symbol Symbol01 = new Symbol(StringDecoder2.GetString(1581247822));

		public static readonly Symbol Symbol02 = new Symbol(StringDecoder2.GetString(1581247836));

		public static readonly Symbol Symbol03 = new Symbol(StringDecoder2.GetString(1581247855));

		public static readonly Symbol Symbol04 = new Symbol(StringDecoder2.GetString(1581247869));

		public static readonly Symbol Symbol05 = new Symbol(StringDecoder2.GetString(1581247757));

		public static readonly Symbol Symbol06 = new Symbol(StringDecoder2.GetString(1581247773));

		public static readonly Symbol Symbol07 = new Symbol(StringDecoder2.GetString(1581247789));

		public static readonly Symbol Symbol08 = new Symbol(StringDecoder2.GetString(1581247807));

		public static readonly Symbol Symbol09 = new Symbol(StringDecoder2.GetString(1581247951));

		public static readonly Symbol Symbol10 = new Symbol(StringDecoder2.GetString(1581247964));

		public static readonly Symbol Symbol11 = new Symbol(StringDecoder2.GetString(1581247955));

		public static readonly Symbol Symbol12 = new Symbol(StringDecoder2.GetString(1581247968));

		public static readonly Symbol Symbol13 = new Symbol(StringDecoder2.GetString(1581247990));

		public static readonly Symbol Symbol14 = new Symbol(StringDecoder2.GetString(1581247878));

		public static readonly Symbol Symbol15 = new Symbol(StringDecoder2.GetString(1581247894));

		public static readonly Symbol Symbol16 = new Symbol(StringDecoder2.GetString(1581247905));

		public static readonly Symbol Symbol17 = new Symbol(StringDecoder2.GetString(1581247564));

		public static readonly Symbol Symbol18 = new Symbol(StringDecoder2.GetString(1581247581));

		public static readonly Symbol Symbol19 = new Symbol(StringDecoder2.GetString(1581247570));

		/// <summary>
		/// Changes this instance rather than a copy, so calling it on one of the shared static
		/// instances changes that shared instance.
		/// </summary>
		public Symbol Combine(Operand[] operands)
		{
			AddChildren(operands);
			return this;
		}

		/// <summary>
		/// The child is named with the same decoded id as the first childNames entry and carries
		/// the given value with no arguments.
		/// </summary>
		public Symbol WithStringA(string value)
		{
			AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581245179), new NodeClone(value), Array.Empty<Argument>()) });
			return this;
		}

		public Symbol WithStringB(string value)
		{
			AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581245059), new NodeClone(value), Array.Empty<Argument>()) });
			return this;
		}

		public Symbol WithStringC(string value)
		{
			AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581245092), new NodeClone(value), Array.Empty<Argument>()) });
			return this;
		}

		/// <summary>
		/// Use this before adding children when a shared static instance must stay unchanged.
		/// </summary>
		public Symbol Clone6()
		{
			return new Symbol(this);
		}

		[SpecialName]
		internal override string[] GetChildNames()
		{
			return childNames;
		}
	}
}

internal sealed class GlyphCache
{
	public sealed class GlyphEntry
	{
		internal RectangleF layoutRect;

		internal RectangleF pathBounds;

		internal GraphicsPath path;

		public GlyphEntry(GraphicsPath path, RectangleF layoutRect)
		{
			this.path = path;
			// Bounds are taken once here, so later changes to the path are not reflected by
			// GetPathBounds.
			this.pathBounds = path.GetBounds();
			this.layoutRect = layoutRect;
		}

		public GraphicsPath GetPath()
		{
			return this.path;
		}

		public RectangleF GetLayoutRect()
		{
			return this.layoutRect;
		}

		public RectangleF GetPathBounds()
		{
			return this.pathBounds;
		}
	}

	/// <summary>
	/// Counts the distinct keys added since construction or the last Reset. Replacing an existing
	/// key leaves it unchanged.
	/// </summary>
	internal int depth;

	internal Stack<int> depthStack = new Stack<int>();

	internal Dictionary<char, object> entries = new Dictionary<char, object>();

	public GlyphCache()
	{
		// Replaces the dictionary made by the field initializer; the other constructor does the
		// same with a presized one.
		this.entries = new Dictionary<char, object>();
	}

	public GlyphCache(int capacity)
	{
		this.entries = new Dictionary<char, object>(capacity);
	}

	public int GetDepth()
	{
		return this.depth;
	}

	public GlyphEntry Find(char key)
	{
		// A missing key gives null rather than an exception, so callers must check the result
		// before using it.
		if (!this.entries.ContainsKey(key))
		{
			return null;
		}
		return (GlyphEntry)this.entries[key];
	}

	/// <summary>
	/// An entry is written whether or not the key is already present, so a new character is
	/// added; it always returns null, whether or not it replaced anything.
	/// </summary>
	public GlyphEntry Store(char key, GlyphEntry entry)
	{
		if (this.entries.ContainsKey(key))
		{
			this.entries[key] = entry;
		}
		else
		{
			this.entries.Add(key, entry);
			// Only a new key raises the count, so storing 'a', 'b', then 'a' again leaves depth at
			// 2.
			this.depth++;
		}
		return null;
	}

	public void Reset()
	{
		// New collections are created rather than cleared, so any code still holding the old
		// dictionary keeps its old contents.
		this.entries = new Dictionary<char, object>();
		this.depth = 0;
		this.depthStack = new Stack<int>();
	}
}

internal sealed class SumElement : ResourceHolder4
{
	private RangeOperand style;

	private TextElementBase format;

	private int spacing;

	private ColorSetting color = new ColorSetting(Color.Transparent);

	private FixedPointValue thickness = new FixedPointValue(0);

	internal SumElement() : base(NodeKind10.Sum)
	{
	}

	internal RangeOperand GetStyle()
	{
		return this.style;
	}

	internal void SetStyle(RangeOperand value)
	{
		this.style = value;
	}

	internal ColorSetting GetColor()
	{
		return this.color;
	}

	internal void SetColor(ColorSetting value)
	{
		this.color = value;
	}

	internal FixedPointValue GetThickness()
	{
		return this.thickness;
	}

	internal void SetThickness(FixedPointValue value)
	{
		this.thickness = value;
	}

	internal TextElementBase GetFormat()
	{
		return this.format;
	}

	internal void SetFormat(TextElementBase value)
	{
		this.format = value;
	}

	internal int GetSpacing()
	{
		return this.spacing;
	}

	internal void SetSpacing(int value)
	{
		this.spacing = value;
	}

	private OutputWriter WriteBound(OutputWriter writer, int bound)
	{
		// A bound equal to BaseNode.Marker is written as '*' instead of a number.
		if (bound == BaseNode.Marker)
		{
			writer.cgvy('*');
		}
		else
		{
			writer.cgwo(bound);
		}
		return writer;
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
		// Writes '(', the start and length joined by '+', a decoded separator and the third bound,
		// then color and thickness each after a decoded label, and finally a space and the format.
		// Spacing is not written.
		writer.cgvy('(');
		this.WriteBound(writer, this.style.Start).cgvy('+');
		this.WriteBound(writer, this.style.Length).cgvz(StringDecoder2.GetString(1579583129));
		this.WriteBound(writer, this.style.alka);
		writer.cgvz(StringDecoder2.GetString(1579581684));
		this.color.__nedb8f75d360c8feb0eb887e6(writer, false);
		writer.cgvz(StringDecoder2.GetString(1579581579));
		this.thickness.__nedb8f75d360c8feb0eb887e6(writer, false);
		writer.cgvy(' ');
		this.format.__nedb8f75d360c8feb0eb887e6(writer, true);
	}

	internal override ResourceBase2 Clone()
	{
		// Each field is copied as is; no new style, color, thickness or format objects are
		// created.
		return new SumElement
		{
			style = this.style,
			color = this.color,
			thickness = this.thickness,
			format = this.format,
			spacing = this.spacing
		};
	}
}

internal sealed class BinaryOperation2 : PathElement
{
	public override int GetSize()
	{
		return 2;
	}

	public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] arguments, ScopeContext context)
	{
		// Both arguments must convert to ITimingValues. If either gives null, the decoded message
		// is thrown, and GetSize reports the two arguments this reads.
		ITimingValues first = arguments[0].__n1b5b28726e7004ba7e36b5cc();
		ITimingValues second = arguments[1].__n1b5b28726e7004ba7e36b5cc();
		if (first == null || second == null)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579523735));
		}
		return (Value2)ExpressionBuilder2.BuildMinimum(first, second);
	}
}

internal static class TwipConverter
{
	public static float TwipsToPoints(int twips)
	{
		// Twenty twips make one point, so 240 twips give 12 points.
		return (float)twips / 20f;
	}
}
