/*
 * Holds small model types for a document renderer: a text table whose cells hold chains of linked
 * nodes and can be measured in text elements, node and record holders, a viewport-unit length
 * converter, a GDI+ linear gradient fill and a parsed mode setting. Types implementing INodeLink
 * are chained through parent and next references, which TableCell wires up as entries are added,
 * and each hands itself to a visitor through Attach. The converter needs both of its measures
 * before any conversion, because every viewport result is scaled by their point values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Keeps rows in insertion order and does not check a row's cell count against other rows, so rows
/// may differ in length, which ComputeColumnMaxima allows for.
/// </summary>
internal sealed class TextTable : INodeLink
{
	private bool enabled;

	private readonly List<TableRow> rows;

	private INodeLink parent;

	private INodeLink next;

	public TextTable()
	{
		rows = new List<TableRow>();
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public List<TableRow> GetRows()
	{
		return rows;
	}

	/// <summary>
	/// Returns the widest cell per column, in text elements. The list starts with one zero per cell of the first row.
	/// It grows whenever a cell index reaches its length, so every column index seen gets an entry.
	/// </summary>
	public List<int> ComputeColumnMaxima()
	{
		int column;
		List<int> list = new List<int>();
		// The starting size comes from the first row only; an empty table returns an empty list
		// without touching any cell.
		for (int i = 0; i < (GetRows().Count > 0 ? GetRows()[0].GetCells().Count : 0); i++)
		{
			list.Add(0);
		}
		foreach (TableRow item in GetRows())
		{
			for (column = 0; column < item.GetCells().Count; column++)
			{
				int length = item.GetCells()[column].CountTextElements();
				// Columns are visited in increasing order from 0, so appending one zero when the
				// index reaches the list length keeps list[column] valid. Example: the first row
				// has 2 cells and a later row has 3; at column 2 the list grows from 2 to 3
				// entries.
				if (column >= list.Count)
				{
					list.Add(0);
				}
				if (length > list[column])
				{
					list[column] = length;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Measures only the first row, one entry per cell, in text elements; with no rows, indexing
	/// row 0 throws ArgumentOutOfRangeException.
	/// </summary>
	public List<int> GetFirstRowCellWidths()
	{
		int count = GetRows()[0].GetCells().Count;
		List<int> list = new List<int>();
		for (int i = 0; i < count; i++)
		{
			list.Add(0);
		}
		for (int j = 0; j < count; j++)
		{
			TableCell cell = GetRows()[0].GetCells()[j];
			list[j] = cell.CountTextElements();
		}
		return list;
	}

	public TableRow AddRow()
	{
		TableRow row = new TableRow();
		GetRows().Add(row);
		return row;
	}

	[SpecialName]
	public INodeLink GetParent()
	{
		return parent;
	}

	[SpecialName]
	public void SetParent(INodeLink value)
	{
		parent = value;
	}

	[SpecialName]
	public INodeLink GetNext()
	{
		return next;
	}

	[SpecialName]
	public void SetNext(INodeLink value)
	{
		next = value;
	}

	/// <summary>
	/// Passes the table to the visitor's Accept, with the call bound using TextTable as the
	/// argument type.
	/// </summary>
	public void Attach(IDrawableVisitor visitor)
	{
		visitor.Accept(this);
	}

	/// <summary>
	/// Stores the column and row it was created with; they are fixed at construction and not
	/// checked against the cell's place in its row.
	/// </summary>
	internal sealed class TableCell : IEntryCollection
	{
		private readonly int column;

		private readonly int row;

		private readonly List<INodeLink> entries;

		public TableCell(int column, int row)
		{
			this.column = column;
			this.row = row;
			entries = new List<INodeLink>();
		}

		public int GetColumn()
		{
			return column;
		}

		public int GetRow()
		{
			return row;
		}

		[SpecialName]
		public List<INodeLink> GetEntries()
		{
			return entries;
		}

		/// <summary>
		/// Appends at the end and links the previous last entry to the new one: its next becomes
		/// the entry, and the entry's parent becomes that previous entry, so parent here points to
		/// the preceding sibling. The first entry added gets no links.
		/// </summary>
		public void Append3(INodeLink entry)
		{
			if (GetEntries().Count != 0)
			{
				entry.SetParent(GetEntries()[GetEntries().Count - 1]);
				GetEntries()[GetEntries().Count - 1].SetNext(entry);
			}
			GetEntries().Add(entry);
		}

		/// <summary>
		/// Mirror of Append3 at the front: the old first entry's parent becomes the new entry and
		/// the new entry's next becomes the old first. The new entry's own parent is left as it
		/// was.
		/// </summary>
		public void Prepend(INodeLink entry)
		{
			if (GetEntries().Count != 0)
			{
				INodeLink first = GetEntries()[0];
				first.SetParent(entry);
				entry.SetNext(first);
			}
			GetEntries().Insert(0, entry);
		}

		public void Accept(IVisualVisitor visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Counts user-perceived characters, not chars: StringInfo groups a base letter with its
		/// combining marks, and a surrogate pair, into one element, so "e" followed by a combining
		/// acute counts 1 while its Length is 2. Entries that are not TextRun add nothing, so a
		/// cell holding only other nodes measures 0.
		/// </summary>
		public int CountTextElements()
		{
			int count = 0;
			foreach (INodeLink item in GetEntries())
			{
				TextRun run = item as TextRun;
				if (run == null)
				{
					continue;
				}
				TextElementEnumerator textElementEnumerator = StringInfo.GetTextElementEnumerator(run.GetText());
				while (textElementEnumerator.MoveNext())
				{
					count++;
				}
			}
			return count;
		}
	}

	internal sealed class TableRow
	{
		private readonly List<TableCell> cells;

		public TableRow()
		{
			cells = new List<TableCell>();
		}

		public List<TableCell> GetCells()
		{
			return cells;
		}

		/// <summary>
		/// Creates the cell with the given coordinates and appends it; the column argument is
		/// stored, not used as an insert position.
		/// </summary>
		public TableCell AddCell(int column, int row)
		{
			TableCell cell = new TableCell(column, row);
			GetCells().Add(cell);
			return cell;
		}
	}
}

internal sealed partial class FileEntry : INodeLink
{
	private INodeLink parent;

	private INodeLink next;

	private string path;

	private EntryKind kind;

	private int size;

	private int order;

	[SpecialName]
	public INodeLink GetParent()
	{
		return parent;
	}

	[SpecialName]
	public void SetParent(INodeLink value)
	{
		parent = value;
	}

	[SpecialName]
	public INodeLink GetNext()
	{
		return next;
	}

	[SpecialName]
	public void SetNext(INodeLink value)
	{
		next = value;
	}

	public string GetPath()
	{
		return path;
	}

	public void SetPath(string value)
	{
		path = value;
	}

	public EntryKind GetKind()
	{
		return kind;
	}

	public void SetKind(EntryKind value)
	{
		kind = value;
	}

	public int GetSize()
	{
		return size;
	}

	public void SetSize(int value)
	{
		size = value;
	}

	public int GetOrder()
	{
		return order;
	}

	public void SetOrder(int value)
	{
		order = value;
	}

	/// <summary>
	/// Joins a looked-up prefix with the file-name part of the path, dropping directories, so
	/// "a/b/c.txt" gives "c.txt"; a null path makes GetFileName return null, which the
	/// concatenation treats as empty.
	/// </summary>
	public override string ToString()
	{
		string text = StringTable5.Lookup(-844457879);
		return text + Path.GetFileName(GetPath());
	}

	public void Attach(IDrawableVisitor visitor)
	{
		visitor.Accept(this);
	}
}

internal static class DelegateInvoker
{
	public static IDisposable CreateDisposable(DocumentContext context, CreationContext creationContext, byte[] data)
	{
		// The factory is fetched from TypeRegistry on each call, keyed by the delegate type and
		// the short type argument; the method forwards its three arguments and returns what the
		// factory builds.
		Func<DocumentContext, CreationContext, byte[], IDisposable> factory = TypeRegistry<Func<DocumentContext, CreationContext, byte[], IDisposable>>.Get<short>();
		return factory.Invoke(context, creationContext, data);
	}
}

/// <summary>
/// Converts lengths between points and vw, vh, vmin and vmax, treating the source measure as the vw
/// axis and the target measure as the vh axis, both read in points.
/// </summary>
internal sealed class MeasurementConverter : LengthBase
{
	private UnitConverter5 sourceMeasure;

	private UnitConverter5 targetMeasure;

	private CssUnit3 minAxis;

	private CssUnit3 maxAxis;

	/// <summary>
	/// The initializer value is replaced in the constructor by source points divided by target
	/// points.
	/// </summary>
	private readonly double ratio = 1.0;

	public MeasurementConverter(CssUnit3 unit, double value, UnitConverter5 source, UnitConverter5 target)
		: base(unit)
	{
		// The unit is checked first, then source and target, so nothing is stored when any
		// argument is rejected.
		if (!IsSupportedUnit(unit))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844769665), unit));
		}
		if (source == null)
		{
			throw new ApplicationException(StringTable5.Lookup(-844769740));
		}
		if (target == null)
		{
			throw new ApplicationException(StringTable5.Lookup(-844769580));
		}
		SetSourceMeasure(source);
		SetTargetMeasure(target);
		// Example: source 200 pt and target 100 pt give ratio 2, and because the source is larger,
		// vmin maps to vh and vmax to vw; with equal measures the else branch makes vw the min
		// axis. A target of 0 pt gives an infinite or NaN ratio rather than an exception, since
		// this is double division.
		ratio = source.GetValue(CssUnit3.Pt) / target.GetValue(CssUnit3.Pt);
		if (source.GetValue(CssUnit3.Pt) > target.GetValue(CssUnit3.Pt))
		{
			SetMinAxis(CssUnit3.Vh);
			SetMaxAxis(CssUnit3.Vw);
		}
		else
		{
			SetMinAxis(CssUnit3.Vw);
			SetMaxAxis(CssUnit3.Vh);
		}
		// SetValue runs last, after both measures, the ratio and the axes are set.
		SetValue(value);
	}

	internal UnitConverter5 GetSourceMeasure()
	{
		return sourceMeasure;
	}

	internal void SetSourceMeasure(UnitConverter5 value)
	{
		sourceMeasure = value;
	}

	internal UnitConverter5 GetTargetMeasure()
	{
		return targetMeasure;
	}

	internal void SetTargetMeasure(UnitConverter5 value)
	{
		targetMeasure = value;
	}

	private CssUnit3 GetMinAxis()
	{
		return minAxis;
	}

	private void SetMinAxis(CssUnit3 value)
	{
		minAxis = value;
	}

	private CssUnit3 GetMaxAxis()
	{
		return maxAxis;
	}

	private void SetMaxAxis(CssUnit3 value)
	{
		maxAxis = value;
	}

	public static MeasurementConverter CloneConverter(MeasurementConverter other)
	{
		// The copy keeps the unit and both measures but starts at 0.0, not at the other
		// converter's value.
		return new MeasurementConverter(other.GetUnit(), 0.0, other.GetSourceMeasure(), other.GetTargetMeasure());
	}

	[SpecialName]
	protected override int GetBaseMultiplier()
	{
		return 1000;
	}

	[SpecialName]
	protected override CssUnit3 GetBaseUnit()
	{
		return CssUnit3.Pt;
	}

	[SpecialName]
	protected override LengthUnit2 GetBaseReference()
	{
		return LengthUnit2.ViewportRelative;
	}

	public override bool IsSupportedUnit(CssUnit3 unit)
	{
		return unit == CssUnit3.Vh || unit == CssUnit3.Vw || unit == CssUnit3.Vmax || unit == CssUnit3.Vmin || unit == CssUnit3.Pt;
	}

	/// <summary>
	/// Rejects any unsupported unit first and returns the value unchanged when both units match.
	/// Otherwise the first switch converts out of a viewport unit, while Pt breaks out to the
	/// second switch, which converts points into a viewport unit.
	/// </summary>
	protected override double ConvertValue(CssUnit3 from, CssUnit3 to, double value)
	{
		if (!IsSupportedUnit(from) || !IsSupportedUnit(to))
		{
			throw new ArgumentException(StringTable5.Lookup(-844769549));
		}
		if (from == to)
		{
			return value;
		}
		switch (from)
		{
		case CssUnit3.Vw:
			switch (to)
			{
			case CssUnit3.Vh:
				// 1 vw is source/100 pt and 1 vh is target/100 pt, so vw to vh multiplies by
				// source/target. Example: with ratio 2, 10 vw becomes 20 vh.
				return value * ratio;
			case CssUnit3.Vmin:
				if (GetMinAxis() != CssUnit3.Vw)
				{
					return value * GetSourceMeasure().GetValue(CssUnit3.Pt) / GetTargetMeasure().GetValue(CssUnit3.Pt);
				}
				return value;
			case CssUnit3.Vmax:
				if (GetMaxAxis() != CssUnit3.Vw)
				{
					return value * ratio;
				}
				return value;
			default:
				// Here the target is Pt, and the source measure gives the axis length in that
				// unit: 25 vw over a 200 pt source is 25 * 200 / 100 = 50 pt.
				return value * GetSourceMeasure().GetValue(to) / 100.0;
			}
		case CssUnit3.Vh:
			switch (to)
			{
			case CssUnit3.Vw:
				return value / ratio;
			case CssUnit3.Vmin:
				if (GetMinAxis() != CssUnit3.Vh)
				{
					return value / ratio;
				}
				return value;
			case CssUnit3.Vmax:
				if (GetMaxAxis() != CssUnit3.Vh)
				{
					return value / ratio;
				}
				return value;
			default:
				return value * GetTargetMeasure().GetValue(to) / 100.0;
			}
		case CssUnit3.Vmin:
			switch (to)
			{
			case CssUnit3.Vw:
				if (GetMinAxis() != CssUnit3.Vw)
				{
					return value / ratio;
				}
				return value;
			case CssUnit3.Vh:
				if (GetMinAxis() != CssUnit3.Vh)
				{
					return value * ratio;
				}
				return value;
			case CssUnit3.Vmax:
				if (GetMaxAxis() != CssUnit3.Vh)
				{
					return value / ratio;
				}
				return value * ratio;
			default:
				// Uses the source measure for the vmin length unless vh is the min axis, in which
				// case the target measure is used.
				if (GetMinAxis() != CssUnit3.Vh)
				{
					return value * GetSourceMeasure().GetValue(to) / 100.0;
				}
				return value * GetTargetMeasure().GetValue(to) / 100.0;
			}
		case CssUnit3.Vmax:
			switch (to)
			{
			case CssUnit3.Vw:
				if (GetMaxAxis() != CssUnit3.Vw)
				{
					return value / ratio;
				}
				return value;
			case CssUnit3.Vh:
				if (GetMaxAxis() != CssUnit3.Vh)
				{
					return value * ratio;
				}
				return value;
			case CssUnit3.Vmin:
				if (GetMinAxis() != CssUnit3.Vh)
				{
					return value / ratio;
				}
				return value * ratio;
			default:
				if (GetMaxAxis() != CssUnit3.Vh)
				{
					return value * GetSourceMeasure().GetValue(to) / 100.0;
				}
				return value * GetTargetMeasure().GetValue(to) / 100.0;
			}
		case CssUnit3.Pt:
			break;
		default:
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844769650), GetUnit(), null);
		}
		// Point values become percentages of an axis length. Example: 50 pt into vw with a 200 pt
		// source gives 50 * 100 / 200 = 25.
		switch (to)
		{
		case CssUnit3.Vw:
			return value * 100.0 / GetSourceMeasure().GetValue(CssUnit3.Pt);
		case CssUnit3.Vh:
			return value * 100.0 / GetTargetMeasure().GetValue(CssUnit3.Pt);
		case CssUnit3.Vmin:
			// vmin and vmax pick the source or target measure by which axis the constructor stored
			// as min or max.
			if (GetMinAxis() != CssUnit3.Vh)
			{
				return value * 100.0 / GetSourceMeasure().GetValue(CssUnit3.Pt);
			}
			return value * 100.0 / GetTargetMeasure().GetValue(CssUnit3.Pt);
		case CssUnit3.Vmax:
			if (GetMaxAxis() != CssUnit3.Vh)
			{
				return value * 100.0 / GetSourceMeasure().GetValue(CssUnit3.Pt);
			}
			return value * 100.0 / GetTargetMeasure().GetValue(CssUnit3.Pt);
		default:
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844769650), GetUnit(), null);
		}
	}
}

internal sealed class ContainerRecord : IndexedItem2
{
	private RecordHeader header;

	private ushort majorVersion;

	private ushort minorVersion;

	private CodeIndexTable primaryChunk;

	private CodeIndexTable secondaryChunk;

	private int startOffset;

	private int endOffset;

	private List<RecordItem> records = new List<RecordItem>();

	internal ContainerRecord(long offset, int length)
		: base(offset, length)
	{
	}

	public RecordHeader GetHeader()
	{
		return header;
	}

	public ushort GetMajorVersion()
	{
		return majorVersion;
	}

	public ushort GetMinorVersion()
	{
		return minorVersion;
	}

	public CodeIndexTable GetPrimaryChunk()
	{
		return primaryChunk;
	}

	public CodeIndexTable GetSecondaryChunk()
	{
		return secondaryChunk;
	}

	public int GetStartOffset()
	{
		return startOffset;
	}

	public int GetEndOffset()
	{
		return endOffset;
	}

	/// <summary>
	/// Returns a new array on each call, so callers cannot add or remove items in the internal list
	/// through it.
	/// </summary>
	public RecordItem[] GetRecords()
	{
		return records.ToArray();
	}

	[SpecialName]
	internal override string GetDisplayName()
	{
		return StringTable5.Lookup(-844786271);
	}
}

/// <summary>
/// Pairs a Handler3 layout with the master reference it was built from; the bounds constructor has
/// no master, so GetSource returns null for it.
/// </summary>
internal sealed class LayoutContainer
{
	private MasterReference source;

	private Handler3 layout;

	public LayoutContainer(MasterReference source, int index, string name, bool first, bool second)
	{
		this.source = source;
		layout = new Handler3(source, index, name, first, second);
	}

	public LayoutContainer(RectangleF bounds, int index, string name, bool flag)
	{
		source = null;
		layout = new Handler3(bounds, index, name, (string)null, flag);
	}

	public MasterReference GetSource()
	{
		return source;
	}

	public Handler3 GetLayout()
	{
		return layout;
	}
}

internal sealed class NamedCache
{
	private readonly string name;

	private RecordList cache;

	public NamedCache(string name)
	{
		this.name = name;
		cache = new RecordList();
	}

	public string GetName()
	{
		return name;
	}

	public RecordList GetCache()
	{
		return cache;
	}
}

/// <summary>
/// Describes a two-point gradient whose color stops are stored on the ChartLayer passed in rather
/// than on this object, so fills built on the same layer share them.
/// </summary>
internal sealed class LinearGradientFill : ITransformTarget2, IShaderCapable, ITypedObject, IDisposable, Chart
{
	private PointF start;

	private PointF end;

	private ChartLayer layer;

	private Func<string, Color> colorResolver;

	private IMatrix transform;

	public BrushKind Type => BrushKind.LinearGradient;

	public IMatrix TransformMatrix
	{
		get
		{
			return transform;
		}
		set
		{
			transform = value;
		}
	}

	public bool SupportsShader => false;

	internal LinearGradientFill(double x1, double y1, double x2, double y2, ChartLayer layer, Func<string, Color> colorResolver)
	{
		// Coordinates are narrowed to float because GDI+ PointF holds single-precision values.
		start = new PointF((float)x1, (float)y1);
		end = new PointF((float)x2, (float)y2);
		TransformMatrix = new TransformMatrix3();
		this.layer = layer;
		this.colorResolver = colorResolver;
	}

	public void AddStop(double position, string color)
	{
		List<Tuple<Color, float>> stops = layer.GetStops();
		// The color string is resolved to a Color when the stop is added, and the position is
		// narrowed to float.
		stops.Add(new Tuple<Color, float>(colorResolver.Invoke(color), (float)position));
	}

	public void Dispose()
	{
	}

	/// <summary>
	/// Builds a new GDI+ brush on each call, which the caller owns and should dispose. The
	/// Color.Empty end colors do not show, because setting InterpolationColors makes the brush use
	/// the layer's blend; the transform is converted into a GDI+ matrix.
	/// </summary>
	public Brush CreateBrush()
	{
		LinearGradientBrush linearGradientBrush = new LinearGradientBrush(start, end, Color.Empty, Color.Empty);
		linearGradientBrush.InterpolationColors = layer.GetColorBlend();
		linearGradientBrush.Transform = GdiConverters.ConvertToMatrix(TransformMatrix);
		return linearGradientBrush;
	}
}

internal sealed class ModeSetting : ValueBase3
{
	private int mode;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringTable5.Lookup(-844198708);
	}

	public int GetMode()
	{
		return mode;
	}

	public void SetMode(int value)
	{
		mode = value;
	}

	/// <summary>
	/// A value of exactly three characters sets mode 0; otherwise the first two characters and the
	/// last one are dropped and the rest is parsed as an int, so "ab12c" gives Substring(2, 2) =
	/// "12" and mode 12. Strings shorter than three characters make Substring throw, and a
	/// non-numeric middle makes int.Parse throw FormatException. The return value is 0 in both
	/// branches.
	/// </summary>
	public override int ParseValue(string value)
	{
		if (value.Length == 3)
		{
			mode = 0;
		}
		else
		{
			mode = int.Parse(value.Substring(2, value.Length - 1 - 2));
		}
		return 0;
	}

	/// <summary>
	/// Only modes 0 and 1 change the context; any other parsed mode leaves its flag as it was.
	/// </summary>
	public override void ApplyTo(RenderContext2 context)
	{
		if (mode == 0)
		{
			context.SetFlag(true);
		}
		else if (mode == 1)
		{
			context.SetFlag(false);
		}
	}

	public override string ToString()
	{
		// Replaces a looked-up token in a looked-up template with the mode number and puts
		// ValueBase3.Prefix in front.
		return ValueBase3.Prefix + StringTable5.Lookup(-844198702).Replace(StringTable5.Lookup(-844751025), mode.ToString());
	}
}
