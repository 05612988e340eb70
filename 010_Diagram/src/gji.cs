/*
 * Gathers binary readers and writers for shape and window records, a radial layout for graph
 * components, and a forward-only stream wrapper. BinaryShapeReader2 turns primitive reads into
 * colors, rectangles, matrices and delta-coded point runs. RadialTreeLayout orders each
 * component's nodes by a depth-first walk and places them on a circle whose radius keeps
 * neighbours apart. WindowSettingsLoader copies fixed byte offsets of one window record into a
 * Window, and it must set the window type before the stencil-only steps run. ShapeRecordFactory
 * builds small records per shape and serializes them, grouped by key, into length-prefixed byte
 * blocks. BitmapInfoHeader reads, writes and sizes device-independent bitmap headers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
/// <summary>
/// Builds composite values from the base reader's byte, Int16 and Single primitives. Each method
/// takes bytes in a fixed order, so callers must read values in the same order they were written.
/// </summary>
internal sealed class BinaryShapeReader2 : ExtendedBinaryReader2
{
	internal BinaryShapeReader2(Stream stream) : base(stream)
	{
	}
	internal Color ReadColor()
	{
		// The bytes are stored as blue, green, red, alpha, so they are reordered for FromArgb. For
		// example, bytes 10, 20, 30, 255 give A=255, R=30, G=20, B=10.
		byte blue = base.ReadByte();
		byte green = base.ReadByte();
		byte red = base.ReadByte();
		byte alpha = base.ReadByte();
		return Color.FromArgb(alpha, red, green, blue);
	}
	internal RectangleF ReadRawRectangleF()
	{
		float x = base.ReadSingle();
		float y = base.ReadSingle();
		float width = base.ReadSingle();
		float height = base.ReadSingle();
		return new RectangleF(x, y, width, height);
	}
	internal Rectangle ReadRawRectangle()
	{
		// Each field is a 16-bit signed value widened to int, so the short form covers
		// -32768..32767 and takes 8 bytes instead of the 16 of the float form.
		int x = base.ReadInt16();
		int y = base.ReadInt16();
		int width = base.ReadInt16();
		int height = base.ReadInt16();
		return new Rectangle(x, y, width, height);
	}
	internal PointF ReadRawPointF()
	{
		float x = base.ReadSingle();
		float y = base.ReadSingle();
		return new PointF(x, y);
	}
	internal Point ReadRawPoint()
	{
		int x = base.ReadInt16();
		int y = base.ReadInt16();
		return new Point(x, y);
	}
	internal Point ReadPackedPoint()
	{
		// X and Y are each one packed value, so a point takes 2 to 4 bytes.
		int x = this.ReadPackedValue();
		int y = this.ReadPackedValue();
		return new Point(x, y);
	}

	/// <summary>
	/// Reads an unsigned value of one or two bytes, with bit 7 of the first byte as the
	/// continuation flag. Byte 0x05 gives 5, and bytes 0x81, 0x02 give (1 &lt;&lt; 8) + 2 = 258.
	/// The result is always in 0..32767 and never negative.
	/// </summary>
	private int ReadPackedValue()
	{
		byte first = base.ReadByte();
		bool hasSecond = ((first & 128) >> 7) > 0;
		if (hasSecond)
		{
			byte second = base.ReadByte();
			return (((first & 127) << 8) + (second & 255));
		}
		else
		{
			return (first & 127);
		}
	}
	/// <summary>
	/// useShort picks between the 8-byte Int16 layout and the 16-byte Single layout. Both produce a
	/// RectangleF, so callers handle one type either way.
	/// </summary>
	internal RectangleF ReadRectangleF(bool useShort)
	{
		RectangleF result;
		if (useShort)
		{
			Rectangle rectangle = this.ReadRawRectangle();
			result = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}
		else
		{
			result = this.ReadRawRectangleF();
		}

		return result;
	}
	/// <summary>
	/// In packed mode useShort is ignored. The first point is absolute and each later point adds
	/// its delta to the point before it. Packed values (10,5), (3,0), (0,7) yield (10,5), (13,5),
	/// (13,12). Packed deltas are never negative, so packed coordinates never decrease along the
	/// run. A count of 0 reads nothing and returns an empty array.
	/// </summary>
	internal PointF[] ReadPointArray(bool packed, bool useShort, int count)
	{
		PointF[] points = new PointF[count];
		for (int index = 0; index < count; index++)
		{
			if (packed)
			{
				Point delta = this.ReadPackedPoint();
				if (index == 0)
				{
					points[index] = new PointF(delta.X, delta.Y);
				}
				else
				{
					points[index] = new PointF(points[index - 1].X + delta.X, points[index - 1].Y + delta.Y);
				}
			}
			else
			{
				if (useShort)
				{
					Point point = this.ReadRawPoint();
					points[index] = new PointF(point.X, point.Y);
				}
				else
				{
					points[index] = this.ReadRawPointF();
				}
			}
		}

		return points;
	}
	internal RectangleF[] ReadRectangleArray(bool useShort, int count)
	{
		RectangleF[] rectangles = new RectangleF[count];
		for (int index = 0; index < count; index++)
		{
			if (useShort)
			{
				Rectangle rectangle = this.ReadRawRectangle();
				rectangles[index] = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			}
			else
			{
				rectangles[index] = this.ReadRawRectangleF();
			}
		}

		return rectangles;
	}
	/// <summary>
	/// The six floats are read in the order the System.Drawing Matrix constructor takes them: the
	/// 2x2 linear part row by row, then the dx, dy translation.
	/// </summary>
	internal Matrix ReadMatrix2()
	{
		float m11 = base.ReadSingle();
		float m12 = base.ReadSingle();
		float m21 = base.ReadSingle();
		float m22 = base.ReadSingle();
		float dx = base.ReadSingle();
		float dy = base.ReadSingle();
		return new Matrix(m11, m12, m21, m22, dx, dy);
	}
}
/// <summary>
/// Both constructors pass the same string-table label and the code 16596 to the base, so a parsed
/// instance and a new one carry matching identity values.
/// </summary>
internal sealed class PrimaryBlob : LabeledRecord
{
	public PrimaryBlob(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448436), 16596)
	{
	}
	public PrimaryBlob() : base(StringTable.GetString2(-231448436), 16596)
	{
	}
}
internal sealed class RadialTreeLayout : LayoutEngineBase
{

	public RadialTreeLayout(Aspose.Diagram.AutoLayout.LayoutOptions options) : base(options)
	{
	}
	protected override Aspose.Diagram.RouteStyleValue GetRouteStyle()
	{
		// Connectors in this layout are routed with right-angle segments.
		return Aspose.Diagram.RouteStyleValue.RightAngle;
    }
	/*
	施加辐射布局。  
	*/
	protected override void ArrangeShapes()
	{
		List<LayoutGroup> groups = new List<LayoutGroup>(); // 布局好的连通分量。
		                                 // 在每一个连通分量中，计算每个节点的坐标点，然后进行分量在平面上的排列。  
		for (int index = 0; index < this.graph.ykb().Count; index++)
		{
			// Each entry of ykb() is handled as a separate group of nodes. LayoutComponent writes
			// their vec/ved coordinates before the group is filled and jpw() is called, so the
			// group sees the final positions.
			List<LayoutNode3> nodes = this.graph.ykb()[index];

			this.LayoutComponent(nodes);
			LayoutGroup group = new LayoutGroup();
			group.jpp.AddRange(nodes);

			group.jpw();
			groups.Add(group);
		}

		// Runs only after every component has been positioned on its own, because it needs all
		// groups at once.
		this.ArrangeInRows(groups);
    }
	/*
	布局过程主要算法。  
	辐射布局算法。
	*/
	private void LayoutComponent(List<LayoutNode3> nodes)
	{
		// One node is placed at the origin. Two nodes sit on a horizontal line, centred on the
		// origin, separated by their average vea plus the spacing: vea 40 and 60 with spacing 20
		// give x = -35 and 35. Three or more nodes go around a circle.
		double spacing = this.GetShapeSpacing();
		List<LayoutNode3> ordered = OrderByTraversal(nodes);
		if (ordered.Count == 1)
		{
			ordered[0].vec = 0;
			ordered[0].ved = 0;
			return;
		}
		if (ordered.Count == 2)
		{
			double distance = (ordered[0].vea + ordered[1].vea) / 2 + spacing;
			ordered[0].vec = -distance / 2;
			ordered[1].vec = distance / 2;
			ordered[0].ved = 0;
			ordered[1].ved = 0;
			return;
		}
		// 首先从最大度数节点开始按序统计。  
		double[] weights = new double[ordered.Count];
		double total = 0;
		for (int index = 0; index < ordered.Count; index++)
		{
			// Each node's share of the circle is its ven() size plus the spacing, so larger nodes
			// get wider arcs. The total is the full circumference these shares divide.
			weights[index] = ordered[index].ven() + spacing;
			total += weights[index];
		}
		// When no node has a positive share, dividing by total would be meaningless, so every node
		// collapses to the origin.
		if (total <= 0)
		{
			for (int index = 0; index < ordered.Count; index++)
			{
				ordered[index].vec = ordered[index].ved = 0;
			}
			return;
		}
		double radius = ComputeRadius(ordered, weights, total, spacing);
		double offset = 0;
		for (int index = 0; index < ordered.Count; index++)
		{
			// Angles start at pi/2 and each node sits at the middle of its own arc. With weights
			// 1, 1, 2 (total 4) the centres fall at pi/2 + pi/4, pi/2 + 3pi/4 and pi/2 + 3pi/2.
			// Nodes follow the traversal order, so nodes next to each other in the walk end up
			// next to each other on the circle.
			double angle = 1.5707963267948966 + 2 * Math.PI * (offset + weights[index] / 2) / total;
			ordered[index].vec = radius * Math.Cos(angle);
			ordered[index].ved = radius * Math.Sin(angle);
			offset += weights[index];
		}
	}
	/// <summary>
	/// Starts with the radius whose circumference equals the sum of weights. It then raises the
	/// radius until each adjacent pair, wrapping from last to first, is at least its average ven()
	/// plus spacing apart along the chord. Weights 30, 30, 30, 30 start at 120/2pi ≈ 19.1. The pair
	/// angle is pi/2 and the unit chord is about 1.414, so ven 20 with spacing 10 needs 30/1.414 ≈
	/// 21.2, which becomes the result.
	/// </summary>
	private static double ComputeRadius(List<LayoutNode3> nodes, double[] weights, double total, double spacing)
	{
		double radius = total / (2 * Math.PI);
		for (int index = 0; index < nodes.Count; index++)
		{
			LayoutNode3 current = nodes[index];
			LayoutNode3 next = nodes[(index + 1) % nodes.Count];
			double angle = 2 * Math.PI * (weights[index] + weights[(index + 1) % nodes.Count]) / (2 * total);
			double chord = 2 * Math.Sin(angle / 2);
			// A chord of zero or less would divide by zero or give a negative radius, so that pair
			// is skipped.
			if (chord <= 0)
			{
				continue;
			}
			double distance = (current.ven() + next.ven()) / 2 + spacing;
			radius = Math.Max(radius, distance / chord);
		}

		return radius;
	}
	/// <summary>
	/// Walks depth-first from the best-connected node using an explicit stack. Neighbours are
	/// pushed in reverse, so they are popped in their veg list order. Nodes are keyed by vdz, so a
	/// node already taken is dropped when popped again, and two nodes sharing a vdz are treated as
	/// one. Nodes the walk never reaches are appended afterwards in input order. The list must not
	/// be empty, because FindRootNode indexes nodes[0].
	/// </summary>
	private static List<LayoutNode3> OrderByTraversal(List<LayoutNode3> nodes)
	{
		List<LayoutNode3> result = new List<LayoutNode3>();
		Dictionary<int, bool> visited = new Dictionary<int, bool>();
		List<LayoutNode3> stack = new List<LayoutNode3>(); // 栈
		stack.Add(FindRootNode(nodes));
		while (stack.Count > 0)
		{
			LayoutNode3 node = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			if (visited.ContainsKey(node.vdz))
			{
				continue;
			}
			visited[node.vdz] = true;
			result.Add(node);
			for (int index = node.veg.Count - 1; index >= 0; index--)
			{
				if (visited.ContainsKey(node.veg[index].vdz))
				{
					continue;
				}
				stack.Add(node.veg[index]);
			}
		}
		for (int index = 0; index < nodes.Count; index++)
		{
			if (visited.ContainsKey(nodes[index].vdz))
			{
				continue;
			}
			visited[nodes[index].vdz] = true;
			result.Add(nodes[index]);
		}
		return result;
	}
	/// <summary>
	/// Picks the node with the most veg entries, breaking ties by the smaller vdz. For example, two
	/// nodes with 3 neighbours and vdz 7 and 4 resolve to vdz 4, so the start point does not depend
	/// on list order among equals.
	/// </summary>
	private static LayoutNode3 FindRootNode(List<LayoutNode3> nodes)
	{
		LayoutNode3 root = nodes[0];
		for (int index = 1; index < nodes.Count; index++)
		{
			LayoutNode3 candidate = nodes[index];
			if (candidate.veg.Count > root.veg.Count ||
				(candidate.veg.Count == root.veg.Count && candidate.vdz < root.vdz))
			{
				root = candidate;
			}
		}

		return root;
	}
}
/// <summary>
/// Copies one window record's raw bytes into a Window object field by field, using the offsets in
/// the table below.
/// </summary>
internal sealed class WindowSettingsLoader : ExecutableStep
{
	private Aspose.Diagram.Window window;

	private byte[] data;

	private Aspose.Diagram.Diagram diagram;

	public WindowSettingsLoader(Aspose.Diagram.Diagram diagram, Aspose.Diagram.Window window, RecordNode node) : base(window.agih(), node)
	{
		this.diagram = diagram;
		this.window = window;
		// The record bytes are captured once here. Every Load step reads from this array rather
		// than from the node.
		this.data = node.GetReader().oip();
	}

	protected override void Execute2()
	{
		// Must run first: it sets WindowType, which the stencil group steps and the ParentWindow
		// choice test.
		this.LoadViewSettings();
		this.LoadStencilGroup();
		this.LoadStencilGroupPos();
		this.LoadShowRulers();
		this.LoadShowGrid();
		this.LoadShowPageBreaks();
		this.LoadShowGuides();
		this.LoadShowConnectionPoints();
		this.LoadGlueSettings();
		this.LoadSnapSettings();
		this.LoadSnapExtensions();
		this.LoadReservedFirst();
		this.LoadReservedSecond();
		this.LoadDynamicGridEnabled();
		this.LoadTabSplitterPos();
	}
	/* Offsets within a window record:
	 0-1 WindowType
	 6-7 Page(ID) - Drawing only
	 14-15 WindowLeft
	 16-17 WindowTop
	 18-19 WindowWidth
	 20-21 WindowHeight
	 30, 38, 46 ViewScale, ViewCenterX, ViewCenterY - 8 bytes each
	 54 ShowRulers - 0 = ON
	 74 ShowGrid - 0 = ON
	 76 ShowPageBreaks - 0 = ON
	 78 ShowGuides - 0 = ON
	 80 ShowConnectionPoints - 0 = ON
	 82 SnapSettings
	 86 GlueSettings
	 90 SnapExtensions
	 176 TabSplitterPos
	 177 DynamicGridEnabled - 0 = ON

	 Stencil only:
	 205 ParentWindow
	 221 Docking flag
	 223 StencilGroup
	 224 StencilGroupPos
	 227 Document
	 */

	protected void LoadViewSettings()
	{
		// The conditional binds looser than |, so only non-drawing windows get the combined
		// Active, AnchorMerged and Visible state, while drawing windows get Maximized.
		this.window.WindowType = (Aspose.Diagram.WindowTypeValue)BinaryConverter.ReadInt16(this.data, 0);
		this.window.WindowState = (Aspose.Diagram.WindowStateValue)((
			this.window.WindowType == Aspose.Diagram.WindowTypeValue.Drawing) ?
			Aspose.Diagram.WindowStateValue.Maximized : Aspose.Diagram.WindowStateValue.Active |
			Aspose.Diagram.WindowStateValue.AnchorMerged | Aspose.Diagram.WindowStateValue.Visible);
		// The stencil trailer is read only when the record is longer than 227 bytes. The Document
		// name's encoding depends on whether the diagram's Version equals one string-table value.
		// A docking byte of 68 at offset 221 then replaces the state set just above.
		if (this.window.WindowType == Aspose.Diagram.WindowTypeValue.Stencil && this.data.Length > 201 + 26)
		{
			if (this.diagram.Version == StringTable.GetString2(-231422036))
			{
				this.window.Document = BinaryConverter.ReadNullTerminatedString(this.data, 201 + 26);
			}
			else
			{
				this.window.Document = BinaryConverter.ReadUnicodeStringFrom(this.data, 201 + 26);
			}

			if (this.data[201 + 20] == 68)
			{
				this.window.WindowState = Aspose.Diagram.WindowStateValue.DockedLeft | Aspose.Diagram.WindowStateValue.AnchorMerged;
			}
		}

		this.window.WindowLeft = (int)BinaryConverter.ReadInt16(this.data, 14); // 2 bytes
		this.window.WindowTop = (int)BinaryConverter.ReadInt16(this.data, 16); // 2 bytes
		this.LoadWindowWidth();
		this.window.WindowHeight = (int)BinaryConverter.ReadInt16(this.data, 20); // 2 bytes
		// Drawing and sheet windows belong to a page. Every other type belongs to the application.
		this.window.ContainerType = (this.window.WindowType == Aspose.Diagram.WindowTypeValue.Drawing || this.window.WindowType == Aspose.Diagram.WindowTypeValue.Sheet) ? Aspose.Diagram.ContainerTypeValue.Page : Aspose.Diagram.ContainerTypeValue.Application;
		// Only stencil windows take ParentWindow from byte 205. Other types keep whatever value
		// the window already had.
		this.window.ParentWindow = (this.window.WindowType == Aspose.Diagram.WindowTypeValue.Stencil) ? (int)this.data[201 + 4] : this.window.ParentWindow;
		if (this.window.WindowType == Aspose.Diagram.WindowTypeValue.Drawing && this.window.ContainerType == Aspose.Diagram.ContainerTypeValue.Page)
		{
			// The page is looked up by the 16-bit page ID stored at offset 6 of the record.
			this.window.Page = this.diagram.Pages.GetPage((int)BinaryConverter.ReadInt16(this.data, 6));
		}

		this.window.ViewScale = BinaryConverter.ReadDoubleValue(this.data, 30); // 8 bytes
		this.window.ViewCenterX = BinaryConverter.ReadDoubleValue(this.data, 38); // 8 bytes
		this.window.ViewCenterY = BinaryConverter.ReadDoubleValue(this.data, 46); // 8 bytes			
	}
    private void LoadStencilGroup()
    {
	    if (this.window.WindowType != Aspose.Diagram.WindowTypeValue.Stencil)
	    {
		    return;
	    }

	    // Byte 223 is stored as its decimal text, so a byte of 3 becomes "3".
	    this.window.StencilGroup = this.data[201 + 22].ToString();
    }
    private void LoadStencilGroupPos()
    {
	    if (this.window.WindowType != Aspose.Diagram.WindowTypeValue.Stencil)
	    {
		    return;
	    }

	    this.window.StencilGroupPos = (int)this.data[201 + 23];
    }
    private void LoadShowRulers()
    {
	    // Flags are inverted in the record: 0 means on, and any nonzero byte maps to False. The
	    // grid, page break, guide, connection point and dynamic grid flags below follow the same
	    // rule.
	    this.window.ShowRulers = (Aspose.Diagram.BOOL)((this.data[54] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadShowGrid()
    {
	    this.window.ShowGrid =
		    (Aspose.Diagram.BOOL)((this.data[74] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadShowPageBreaks()
    {
	    this.window.ShowPageBreaks =
		    (Aspose.Diagram.BOOL)((this.data[76] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadShowGuides()
    {
	    this.window.ShowGuides = (Aspose.Diagram.BOOL)((this.data[78] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadShowConnectionPoints()
    {
	    this.window.ShowConnectionPoints =
		    (Aspose.Diagram.BOOL)((this.data[80] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadGlueSettings()
    {
	    this.window.GlueSettings = (Aspose.Diagram.GlueSettingsValue)BinaryConverter.ReadInt32(this.data, 86);
    }
    private void LoadSnapSettings()
    {
	    // The mask 0xFFFFFFBF clears bit 6 of the stored settings and keeps every other bit. A raw
	    // value of 69 becomes 5.
	    this.window.SnapSettings = (Aspose.Diagram.SnapSettingsValue)((int)(BinaryConverter.ReadInt32(this.data, 82) & 4294967231L));
    }
    private void LoadSnapExtensions()
    {
	    this.window.SnapExtensions = (Aspose.Diagram.SnapExtensionsValue)BinaryConverter.ReadInt32(this.data, 90);
    }
    private void LoadReservedFirst()
    {
    }
    private void LoadReservedSecond()
    {
    }
    private void LoadDynamicGridEnabled()
    {
	    this.window.DynamicGridEnabled = (Aspose.Diagram.BOOL)((this.data[177] == 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
    }
    private void LoadTabSplitterPos()
    {
	    this.window.TabSplitterPos = DiagramValueConverter.NormalizeSignedByte(this.data[176]);
    }
    private void LoadWindowWidth()
    {
	    // If bit 7 of byte 19 is set, the width is byte 18 on its own (0..255). Bytes 0x20, 0x80
	    // give a width of 32. Otherwise the two bytes are read as one 16-bit value.
	    if ((this.data[8 + 11] & 128) > 0)
	    {
		    this.window.WindowWidth = (int)(this.data[8 + 10] & 255);
		    return;
	    }

	    this.window.WindowWidth = (int)BinaryConverter.ReadInt16(this.data, 18); // 2 bytes
    }
}
/// <summary>
/// Holds a fixed code and name. There are no setters, and the empty default is replaced by whatever
/// name the constructor receives, null included.
/// </summary>
internal sealed class IdNamePair
{
	private string name = string.Empty;

	private int code;

	public IdNamePair(int code, string name)
	{
		this.code = code;
		this.name = name;
	}
	public string GetName()
	{
		return this.name;
	}
	public int GetCode()
	{
		return this.code;
	}
}
internal sealed class SecondaryBlob : LabeledRecord
{
	/// <summary>
	/// Follows the same pattern as PrimaryBlob with its own label and code 16532, so both
	/// constructors agree on identity.
	/// </summary>
	public SecondaryBlob(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231434198), 16532)
	{
	}
	public SecondaryBlob() : base(StringTable.GetString2(-231434198), 16532)
	{
	}
}
/// <summary>
/// A forward-only Stream that forwards reads, writes and flushes to Core. Once closed, the checked
/// members throw ObjectDisposedException, and seeking, length and SetLength are never supported.
/// </summary>
internal sealed class EncodedStreamWrapper : Stream, System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

	internal GzipCore Core;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

	private bool disposed = false;

	public EncodedStreamWrapper(Stream stream, CompressionMode4 mode) : this(stream, mode, CompressionLevel.Default, false)
	{
	}

	public EncodedStreamWrapper(Stream stream, CompressionMode4 mode, CompressionLevel level) : this(stream, mode, level, false)
	{
	}

	public EncodedStreamWrapper(Stream stream, CompressionMode4 mode, bool leaveOpen) : this(stream, mode, CompressionLevel.Default, leaveOpen)
	{
	}

	public EncodedStreamWrapper(Stream stream, CompressionMode4 mode, CompressionLevel level, bool leaveOpen)
	{
		// Every overload ends here. The defaults are CompressionLevel.Default and leaveOpen false,
		// which lets Core close the inner stream.
		this.Core = new GzipCore(stream, mode, level, ByteCount.Write, leaveOpen);
	}

	public CompressionOptions GetOptions()
	{
		return this.Core.rhn;
	}
	public void SetOptions(CompressionOptions options)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		this.Core.rhn = options;
	}
	/// <summary>
	///  Specifies the size of the internal buffer used when reading or writing the stream.
	/// </summary>
	public int GetBlockSize()
	{
		return this.Core.rht;
	}

	/// <summary>
	/// The block size can change only while Core.rhs is still null, and it must be at least 128.
	/// Smaller values and late changes throw ReaderException.
	/// </summary>
	public void SetBlockSize(int size)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		if (this.Core.rhs != null)
		{
			throw new ReaderException(StringTable.GetString2(-231386555));
		}

		if (size < 128)
		{
			throw new ReaderException(System.String.Format(StringTable.GetString2(-231308505), size));
		}

		this.Core.rht = size;
	}
	public ProgressCallback GetProgressCallback()
	{
		return this.Core.rhw;
	}

	public void SetProgressCallback(ProgressCallback callback)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		this.Core.rhw = callback;
	}

	public long GetWriteOffset()
	{
		return this.Core.rhl.mtk;
	}

	public long GetReadOffset()
	{
		return this.Core.rhl.mto;
	}
	/// <summary>
	/// Close and IDisposable.Dispose both route to DisposeCore(true) and suppress finalization, so
	/// either one fully shuts the stream.
	/// </summary>
	public override void Close()
	{
		this.DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Repeated calls return at once, so Core is closed at most once. With disposing false, Core is
	/// left alone and only the flag is set.
	/// </summary>
	protected void DisposeCore(bool disposing)
	{
		if (this.disposed)
		{
			return;
		}

		if (disposing && this.Core != null)
		{
			this.Core.Close();
		}

		this.disposed = true;
	}
	/// <summary>
	///  Returns true if the stream can be read from.
	/// </summary>
	public override bool CanRead
	{
		get
		{
			if (this.disposed)
			{
				throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
			}

			return this.Core.rhv.CanRead;
		}
	}
	/// <summary>
	///  Returns false, indicating that this stream cannot seek.
	/// </summary>
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	///  Returns true if the stream can be written to.
	/// </summary>
	public override bool CanWrite
	{
		get
		{
			if (this.disposed)
			{
				throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
			}

			return this.Core.rhv.CanWrite;
		}
	}
	public override void Flush()
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		this.Core.Flush();
	}
	public override long Length
	{
		get
		{
			throw new System.NotSupportedException();
		}
	}
	/// <summary>
	///  Returns the position in the underlying stream.
	/// </summary>
	public override long Position
	{
		// Does not check the disposed flag. The offset reported depends on Core's current mode,
		// and the result is 0 when Core is in neither mode.
		get
		{
			if (this.Core.rhm == GzipCore.PositionMode.Write)
			{
				return this.Core.rhl.mto;
			}

			if (this.Core.rhm == GzipCore.PositionMode.Read)
			{
				return this.Core.rhl.mtk;
			}

			return 0;
		}

		set
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	///  Read data from the stream into a buffer.
	/// </summary>
	public override int Read(byte[] buffer, int offset, int count)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		return this.Core.Read(buffer, offset, count);
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		throw new System.NotSupportedException();
	}
	public override void SetLength(long value)
	{
		throw new System.NotSupportedException();
	}
	/// <summary>
	///  Write a buffer to the underlying stream.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringTable.GetString2(-231386503));
		}

		this.Core.Write(buffer, offset, count);
	}

	public static byte[] EncodeText(string text)
	{
		// These static helpers do whole-buffer conversions through Core's static routines, passing
		// this type. No wrapper instance is created.
		return GzipCore.rid(text, typeof(EncodedStreamWrapper));
	}

	public static byte[] EncodeBytes(byte[] bytes)
	{
		return GzipCore.rik(bytes, typeof(EncodedStreamWrapper));
	}

	public static string DecodeText(byte[] bytes)
	{
		return GzipCore.rid(bytes, typeof(EncodedStreamWrapper));
	}

	public static byte[] DecodeBytes(byte[] bytes)
	{
		return GzipCore.rie(bytes, typeof(EncodedStreamWrapper));
	}

	void System.IDisposable.Dispose()
	{
		this.DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}
}
/// <summary>
/// A mutable holder. The lists start empty, the height starts at 40, the sequence at 0 and the
/// label at null. Setters store the given list reference as is.
/// </summary>
internal sealed class SheetPartData
{
	private List<NamedFlag> items;

	private string label;

	private List<DrawingSettings> links;

	private int sequence;

	private int height;

	public SheetPartData()
	{
		this.items = new List<NamedFlag>();
		this.links = new List<DrawingSettings>();
		this.height = 40;
	}
	public List<NamedFlag> GetItems()
	{
		return this.items;
	}

	public void SetItems(List<NamedFlag> value)
	{
		this.items = value;
	}
	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}
	public List<DrawingSettings> GetLinks()
	{
		return this.links;
	}

	public void SetLinks(List<DrawingSettings> value)
	{
		this.links = value;
	}
	public int GetSequence()
	{
		return this.sequence;
	}

	public void SetSequence(int value)
	{
		this.sequence = value;
	}
	public int GetHeight()
	{
		return this.height;
	}

	public void SetHeight(int value)
	{
		this.height = value;
	}
}
internal abstract class TypedValueNode : TypedNodeBase
{
	/// <summary>
	/// Starts null until SetValueType is called. Subclasses supply reading, writing and matching of
	/// the value itself.
	/// </summary>
	private System.Type valueType;
	public abstract object GetValue4();
	public abstract void SetValue2(object value);
	public abstract bool MatchesNode(TypedValueNode other);

	public TypedValueNode(int id) : base(id)
	{
	}

	public System.Type GetValueType()
	{
		return this.valueType;
	}

	public void SetValueType(System.Type value)
	{
		this.valueType = value;
	}
}
internal abstract class GeometryNodeBase : WrappedBrushBase
{
	/// <summary>
	/// The X, Y and segment arrays are set separately, and nothing here keeps their lengths equal.
	/// </summary>
	private float[] xCoords;

	private float[] yCoords;

	private UnitValue[] segments;

	protected GeometryNodeBase(FillKind kind) : base(kind)
	{
	}
	public UnitValue[] GetSegments()
	{
		return this.segments;
	}

	public void SetSegments(UnitValue[] value)
	{
		this.segments = value;
	}
	public float[] GetYCoords()
	{
		return this.yCoords;
	}

	public void SetYCoords(float[] value)
	{
		this.yCoords = value;
	}
	public float[] GetXCoords()
	{
		return this.xCoords;
	}

	public void SetXCoords(float[] value)
	{
		this.xCoords = value;
	}
}
internal sealed class LinkTarget
{
	internal string Heading = null;

	internal string Alias;

	internal string Label;

	internal string Path;

	internal string Kind;

	internal int Index;

	internal byte[] Data = null;

	/// <summary>
	/// The parameterless form marks Index as -1. The four-argument constructor leaves Index at 0.
	/// </summary>
	internal LinkTarget()
	{
		this.Alias = null;
		this.Label = null;
		this.Path = null;
		this.Kind = null;
		this.Index = -1;
	}

	internal LinkTarget(string alias, string label, string path, string kind)
	{
		this.Alias = alias;
		this.Label = label;
		// When kind equals one string-table value, a path that starts with an ASCII letter, a
		// colon and a slash or backslash, and is longer than 3 characters, gets a fixed prefix.
		// "C:\a.vsd" qualifies, while "C:\" is too short and "1:\x" is not a letter.
		if (kind != null && kind.Equals(StringTable.GetString2(-231352080)) && path != null && path.Length > 3 && path[1] == ':')
		{
			if (path[2] == '/' || path[2] == '\\')
			{
				if ((path[0] >= 'a' && path[0] <= 'z') || (path[0] >= 'A' && path[0] <= 'Z'))
				{
					path = StringTable.GetString2(-231467852) + path;
				}
			}
		}

		this.Path = path;
		this.Kind = kind;
	}

	/// <summary>
	/// The flag is ignored, so this returns the Index field as set.
	/// </summary>
	internal int GetIndex(bool unused)
	{
		return this.Index;
	}
}
internal sealed class ShapeList4 : Aspose.Diagram.Collection<BlockSegment>
{
	public ShapeList4()
	{
	}

	/// <summary>
	/// Returns the zero-based position of the appended shape, which is Count - 1 after the add.
	/// </summary>
	public int AddShape(BlockSegment shape)
	{
		this.InnerList.Add(shape);
		int index = InnerList.Count - 1;
		return index;
	}
	public void RemoveShape(BlockSegment shape)
	{
		this.InnerList.Remove(shape);
	}

	internal int FindIndexOfKind(VisioSectionType kind)
	{
		return FindIndexOfKindFrom(0, kind);
	}

	/// <summary>
	/// Linear scan from start. It returns -1 when no later item has the kind, including when start
	/// is at or past the end.
	/// </summary>
	internal int FindIndexOfKindFrom(int start, VisioSectionType kind)
	{
		for (int index = start; index < this.InnerList.Count; index++)
		{
			if (this[index].GetChunkObject() == kind)
			{
				return index;
			}
		}

		return -1;
	}

	internal BlockSegment FindShapeOfKind(VisioSectionType kind)
	{
		foreach (BlockSegment shape in this.InnerList)
		{
			if (shape.GetChunkObject() == kind)
			{
				return shape;
			}
		}

		return null;
	}

	internal ShapeList4 SelectShapesOfKind(VisioSectionType kind)
	{
		ShapeList4 result = new ShapeList4();
		foreach (BlockSegment shape in this.InnerList)
		{
			if (shape.GetChunkObject() == kind)
			{
				result.AddShape(shape);
			}
		}

		return result;
	}

	/// <summary>
	/// A shape is added once for each matching entry in kinds, so a kind listed twice adds its
	/// shapes twice.
	/// </summary>
	internal ShapeList4 SelectShapesOfKinds(VisioSectionType[] kinds)
	{
		ShapeList4 result = new ShapeList4();
		foreach (BlockSegment shape in this.InnerList)
		{
			foreach (VisioSectionType kind in kinds)
			{
				if (shape.GetChunkObject() == kind)
				{
					result.AddShape(shape);
				}
			}
		}

		return result;
	}
}
/// <summary>
/// Field layout of the 40-byte BITMAPINFOHEADER from the Windows bitmap format. HeaderSize defaults
/// to 40.
/// </summary>
internal sealed class BitmapInfoHeader
{
	internal int HeaderSize = 40;

	internal int Width;

	internal int Height;

	internal ushort Planes;

	internal ushort BitCount;

	internal uint Compression;

	internal uint ImageSize;

	internal int XPelsPerMeter;

	internal int YPelsPerMeter;

	internal uint ColorsUsed;

	internal uint ColorsImportant;

	internal BitmapInfoHeader()
	{
	}

	internal void ReadFrom(System.IO.BinaryReader reader)
	{
		this.HeaderSize = reader.ReadInt32();
		switch (this.HeaderSize)
		{
			// A 12-byte core header holds 16-bit width, height, planes and bit count. HeaderSize
			// is rewritten to 40 so WriteTo emits the full layout, and the missing fields keep
			// their defaults.
			case 12:
				this.HeaderSize = 40;
				this.Width = reader.ReadUInt16();
				this.Height = reader.ReadUInt16();
				this.Planes = reader.ReadUInt16();
				this.BitCount = reader.ReadUInt16();
				return;
			case 40:
			// Any size other than 12 is read with the 40-byte field order, and the stored
			// HeaderSize is kept as read.
			default:
				this.Width = reader.ReadInt32();
				this.Height = reader.ReadInt32();
				this.Planes = reader.ReadUInt16();
				this.BitCount = reader.ReadUInt16();
				this.Compression = reader.ReadUInt32();
				this.ImageSize = reader.ReadUInt32();
				this.XPelsPerMeter = reader.ReadInt32();
				this.YPelsPerMeter = reader.ReadInt32();
				this.ColorsUsed = reader.ReadUInt32();
				this.ColorsImportant = reader.ReadUInt32();
				return;
		}
	}

	internal void WriteTo(System.IO.BinaryWriter writer)
	{
		// Writes 4+4+4+2+2+6*4 = 40 bytes. Casts between signed and unsigned types keep the bit
		// patterns.
		writer.Write(this.HeaderSize);
		writer.Write(this.Width);
		writer.Write(this.Height);
		writer.Write((short)this.Planes);
		writer.Write((short)this.BitCount);
		writer.Write((int)this.Compression);
		writer.Write((int)this.ImageSize);
		writer.Write(this.XPelsPerMeter);
		writer.Write(this.YPelsPerMeter);
		writer.Write((int)this.ColorsUsed);
		writer.Write((int)this.ColorsImportant);
	}
	/// <summary>
	/// Returns the byte size of the table that follows the header. For 32-bit images with
	/// compression 3 it is 12 bytes of three masks, and 24-bit and other 32-bit images have none.
	/// Otherwise it is ColorsUsed entries, or 2^BitCount when ColorsUsed is 0, at 4 bytes each:
	/// 8-bit with ColorsUsed 0 gives 256*4 = 1024.
	/// </summary>
	internal int GetPaletteSize()
	{
		if (this.BitCount == 32)
		{
			if (this.Compression == 3)
			{
				return 12;
			}

			return 0;
		}
		else
		{
			if (this.BitCount == 24)
			{
				return 0;
			}
			else
			{
				int colorCount = (this.ColorsUsed != 0) ? (int)((int)this.ColorsUsed) : 1 << (int)this.BitCount;
				return colorCount * 4;
			}
		}
	}
}
internal sealed class ShapeRecordFactory
{
	public ShapeRecordFactory()
	{
	}

	/// <summary>
	/// Each factory stores the shape ID in Left and a fixed kind code in Top. Some also set a
	/// parent or child index, which the serializers below write in place of Top.
	/// </summary>
	public static LayoutMetrics2 CreateMoveToRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(1);
		return record;
	}

	public static LayoutMetrics2 CreateLineToRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(4);
		return record;
	}

	public static LayoutMetrics2 CreateArcToRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(5);
		return record;
	}

	public static LayoutMetrics2 CreateTextRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2(); record.SetLeft((int)shape.ID);
		record.SetTop(17);
		return record;
	}

	public static LayoutMetrics2 CreateRelMoveToRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(2);
		return record;
	}

	public static LayoutMetrics2 CreateRelLineToRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(3);
		return record;
	}

	public static LayoutMetrics2 CreateInfiniteLineRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(12);
		return record;
	}

	public static LayoutMetrics2 CreateEllipticalArcRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(11);
		return record;
	}

	public static LayoutMetrics2 CreateSplineStartRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(22);
		return record;
	}

	public static LayoutMetrics2 CreateNurbsRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(15);
		return record;
	}

	public static LayoutMetrics2 CreateSplineKnotRecord(Aspose.Diagram.Shape shape)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(23);
		return record;
	}

	public static LayoutMetrics2 CreateControlRecord(Aspose.Diagram.Shape shape, Aspose.Diagram.Control control)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(9);
		record.SetChildIndex(control.addj);
		return record;
	}

	public static LayoutMetrics2 CreateIndexedCellRecord(Aspose.Diagram.Shape shape, int offset, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		// The kind code here is 10 plus the caller's offset, and it is the only factory that also
		// marks the record as not visible.
		record.SetTop(10 + offset);
		record.SetParentIndex(index);
		record.SetIsVisible(false);
		return record;
	}

	public static LayoutMetrics2 CreateLineToValueRecord(Aspose.Diagram.Shape shape, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(4);
		record.SetParentIndex(index);
		return record;
	}

	public static LayoutMetrics2 CreateRelLineToValueRecord(Aspose.Diagram.Shape shape, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(3);
		record.SetParentIndex(index);
		return record;
	}

	public static LayoutMetrics2 CreateUserDataRecord(Aspose.Diagram.Shape shape, Aspose.Diagram.User user)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(242);
		record.SetChildIndex(user.agcw);
		return record;
	}

	public static LayoutMetrics2 CreatePropertyRecord(Aspose.Diagram.Shape shape, Aspose.Diagram.Prop prop)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(243);
		record.SetChildIndex(prop.aewx);
		return record;
	}

	public static LayoutMetrics2 CreateActionRecord(Aspose.Diagram.Shape shape, Aspose.Diagram.Act act)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(240);
		record.SetChildIndex(act.acrt);
		return record;
	}

	public static LayoutMetrics2 CreateHyperlinkRecord(Aspose.Diagram.Shape shape, Aspose.Diagram.Hyperlink hyperlink)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(244);
		record.SetChildIndex(hyperlink.aeay);
		return record;
	}

	public static LayoutMetrics2 CreateSegmentRecord(Aspose.Diagram.Shape shape, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(6);
		record.SetParentIndex(index);
		return record;
	}

	public static LayoutMetrics2 CreateGeometryRecord(Aspose.Diagram.Shape shape, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(7);
		record.SetParentIndex(index);
		return record;
	}

	public static LayoutMetrics2 CreateStyleRecord(Aspose.Diagram.Shape shape, int index)
	{
		LayoutMetrics2 record = new LayoutMetrics2();
		record.SetLeft((int)shape.ID);
		record.SetTop(8);
		record.SetParentIndex(index);
		return record;
	}

	/// <summary>
	/// Returns null for null input. Records are bucketed by GetBottom and keep input order inside a
	/// bucket, but blocks come out in Hashtable key order, not in input order.
	/// </summary>
	public static System.Collections.ArrayList BuildRecordGroups(System.Collections.ArrayList records)
	{
		System.Collections.ArrayList result = null;
		if (records != null)
		{
			result = new System.Collections.ArrayList();
			System.Collections.Hashtable groups = new System.Collections.Hashtable();
			foreach (LayoutMetrics2 record in records)
			{
				if (groups.ContainsKey(record.GetBottom()))
				{
					System.Collections.ArrayList group = (System.Collections.ArrayList)groups[record.GetBottom()];
					group.Add(record);
				}
				else
				{
					System.Collections.ArrayList group = new System.Collections.ArrayList();
					group.Add(record);
					groups.Add(record.GetBottom(), group);
				}
			}

			foreach (int key in groups.Keys)
			{
				result.Add(BuildGroupBytes(key, (System.Collections.ArrayList)groups[key]));
			}
		}

		return result;
	}

	private static byte[] BuildGroupBytes(int subtype, System.Collections.ArrayList records)
	{
		// One locked record is enough to switch the whole group to the 16-byte-per-record layout.
		if (HasLockedRecord(records))
		{
			return BuildExtendedGroup(subtype, records);
		}

		return BuildShortGroup(subtype, records);
	}

	private static bool HasLockedRecord(System.Collections.ArrayList records)
	{
		bool found = false;
		foreach (LayoutMetrics2 record in records)
		{
			if (record.GetIsLocked())
			{
				found = true;
				break;
			}
		}

		return found;
	}

	private static byte[] BuildShortGroup(int subtype, System.Collections.ArrayList records)
	{
		int position;
		byte[] bytes;
		// Each record takes 10 bytes: a 4-byte shape ID, then a 4-byte value and 2 single bytes.
		// Two records give 6 + 20 = 26 bytes, and the length written at offset 0 includes its own
		// 4 bytes.
		int length = (6 + (records.Count * 10)); // 6 = 4(length) + 1(type) + 1(subtype)
		bytes = new byte[length];
		System.Array.Copy(System.BitConverter.GetBytes(length), 0, bytes, 0, 4); // length
		bytes[4] = 3;
		bytes[5] = (byte)subtype;
		position = 6;
		foreach (LayoutMetrics2 record in records)
		{
			System.Array.Copy(System.BitConverter.GetBytes(record.GetLeft()), 0, bytes, position, 4); // shape id
			position = position + 4;
			// With no indices, Top is written as 4 bytes followed by a literal 1 and Right.
			// Otherwise the index takes those 4 bytes and Top drops to one byte, with the parent
			// index chosen over the child index. BitConverter writes in machine byte order.
			if (record.GetParentIndex() == -1 && record.GetChildIndex() == -1)
			{
				System.Array.Copy(System.BitConverter.GetBytes(record.GetTop()), 0, bytes, position, 4);
				position = position + 4;
				bytes[position++] = 1;
				bytes[position++] = (byte)record.GetRight();
			}
			else
			{
				if (record.GetParentIndex() != -1)
				{
					System.Array.Copy(System.BitConverter.GetBytes(record.GetParentIndex()), 0, bytes, position, 4);
				}
				else
				{
					System.Array.Copy(System.BitConverter.GetBytes(record.GetChildIndex()), 0, bytes, position, 4);
				}

				position = position + 4;
				bytes[position++] = (byte)record.GetTop();
				bytes[position++] = (byte)record.GetRight();
			}
		}

		return bytes;
	}

	private static byte[] BuildExtendedGroup(int subtype, System.Collections.ArrayList records)
	{
		int position;
		byte[] bytes;
		// 16 bytes per record: the same 10 as the short form, plus the ZOrder byte, one byte left
		// zero, and -1 as 4 bytes. Two records give 6 + 32 = 38.
		int length = (6 + (records.Count * 16)); // 6 = 4(length) + 1(type) + 1(subtype)
		bytes = new byte[length];
		System.Array.Copy(System.BitConverter.GetBytes(length), 0, bytes, 0, 4); // length
		bytes[4] = 5;
		bytes[5] = (byte)subtype;
		position = 6;
		foreach (LayoutMetrics2 record in records)
		{
			System.Array.Copy(System.BitConverter.GetBytes(record.GetLeft()), 0, bytes, position, 4); // shape id
			position = position + 4;
			if (record.GetParentIndex() == -1 && record.GetChildIndex() == -1)
			{
				System.Array.Copy(System.BitConverter.GetBytes(record.GetTop()), 0, bytes, position, 4);
				position = position + 4;
				bytes[position++] = 1;
				bytes[position++] = (byte)record.GetRight();
			}
			else
			{
				if (record.GetParentIndex() != -1)
				{
					System.Array.Copy(System.BitConverter.GetBytes(record.GetParentIndex()), 0, bytes, position, 4);
				}
				else
				{
					System.Array.Copy(System.BitConverter.GetBytes(record.GetChildIndex()), 0, bytes, position, 4);
				}

				position = position + 4;
				bytes[position++] = (byte)record.GetTop();
				bytes[position++] = (byte)record.GetRight();
			}

			bytes[position++] = (byte)record.GetZOrder();

			position++;
			System.Array.Copy(System.BitConverter.GetBytes(-1), 0, bytes, position, 4);
			position = position + 4;
		}

		return bytes;
	}
}
internal sealed class InvalidStreamException : TextNodeBase
{
	/// <summary>
	/// Passes 0, a string-table label and the code 16403 to the base, so every instance is built
	/// identically.
	/// </summary>
	public InvalidStreamException() : base(0, StringTable.GetString2(-231448207), 16403)
	{
	}
}
