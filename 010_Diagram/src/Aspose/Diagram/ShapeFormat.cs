/*
 * Holds a shape's formatting: fill, pin, angle, visibility, alignment, margins and several plain
 * double settings, each behind a getter/setter overload pair. Construction creates a nested
 * context node linked to the given parent, then a LayoutBox built on that node. Pin, angle and
 * margin values are stored as integers and converted to and from doubles through UnitConverter4 on
 * every access, while the other doubles are stored unchanged.
 */
using System.Drawing;
namespace Aspose.Diagram
{
	internal sealed class ShapeFormat
	{
		/// <summary>
		/// Context node that remembers which ShapeFormat created it and takes its name from that
		/// format.
		/// </summary>
		internal sealed class ShapeFormatNode : ParentContext
		{
			private ShapeFormat owner;
			/// <summary>
			/// format.NodeName() is called before this constructor body runs, which works because
			/// it returns a constant and reads no instance state.
			/// </summary>
			internal ShapeFormatNode(ShapeFormat format, ParentContext parent) : base(format.NodeName(), parent)
			{
				this.owner = format;
			}
			/// <summary>
			/// Passes a null parent to the base context.
			/// </summary>
			internal ShapeFormatNode(ShapeFormat format) : this(format, null)
			{
			}
		}
		private ParentContext node;
		private LayoutBox format;
		private Color fillColor;
		private int fillPattern;
		internal int Angle;
		internal int PinX;
		internal int PinY;
		/// <summary>
		/// Only Visible has an initializer, defaulting to true; the other fields start at zero or
		/// default values.
		/// </summary>
		internal bool Visible = true;
		internal RectangleAlignmentType Alignment;
		private int marginLeft;
		private int marginTop;
		private double padding;
		private double indent;
		private double lineWeight;
		private double opacity;
		private double scale;
		private double rotation;
		private int mode;
		public ShapeFormat(ParentContext e)
		{
			this.node = new ShapeFormat.ShapeFormatNode(this, e);
			// Must run after node is assigned, since Node() returns that field and the LayoutBox
			// would otherwise receive null.
			this.format = new LayoutBox(this.Node());
		}
		public LayoutBox Format()
		{
			return this.format;
		}
		public void Format(LayoutBox e)
		{
			this.format = e;
		}
		public Color FillColor()
		{
			return this.fillColor;
		}
		public void FillColor(Color e)
		{
			this.fillColor = e;
		}
		public int FillPattern()
		{
			return this.fillPattern;
		}
		public void FillPattern(int e)
		{
			this.fillPattern = e;
		}
		/// <summary>
		/// Reads through the UnitConverter4.fuu overload taking an int; the setter below uses the
		/// overload taking a double.
		/// </summary>
		public double PinX2()
		{
			return UnitConverter4.fuu(this.PinX);
		}
		public void PinX2(double e)
		{
			this.PinX = UnitConverter4.fuu(e);
		}
		public double PinY2()
		{
			return UnitConverter4.fuu(this.PinY);
		}
		public void PinY2(double e)
		{
			this.PinY = UnitConverter4.fuu(e);
		}
		/// <summary>
		/// Reading uses fva and writing uses fuv, unlike the pin accessors; the margin accessors
		/// use this same pair.
		/// </summary>
		public double Angle2()
		{
			return UnitConverter4.fva(this.Angle);
		}
		public void Angle2(double e)
		{
			this.Angle = UnitConverter4.fuv(e);
		}
		internal bool Visible2()
		{
			return this.Visible;
		}
		internal void Visible2(bool e)
		{
			this.Visible = e;
		}
		internal RectangleAlignmentType Alignment2()
		{
			return this.Alignment;
		}
		internal void Alignment2(RectangleAlignmentType e)
		{
			this.Alignment = e;
		}
		internal double MarginLeft2()
		{
			return UnitConverter4.fva(this.marginLeft);
		}
		internal void MarginLeft2(double e)
		{
			this.marginLeft = UnitConverter4.fuv(e);
		}
		internal double MarginTop()
		{
			return UnitConverter4.fva(this.marginTop);
		}
		internal void MarginTop(double e)
		{
			this.marginTop = UnitConverter4.fuv(e);
		}
		internal double Padding()
		{
			return this.padding;
		}
		internal void Padding(double e)
		{
			this.padding = e;
		}
		internal double Indent()
		{
			return this.indent;
		}
		internal void Indent(double e)
		{
			this.indent = e;
		}
		internal double LineWeight()
		{
			return this.lineWeight;
		}
		internal void LineWeight(double e)
		{
			this.lineWeight = e;
		}
		internal double Opacity()
		{
			return this.opacity;
		}
		internal void Opacity(double e)
		{
			this.opacity = e;
		}
		internal double Scale()
		{
			return this.scale;
		}
		internal void Scale(double e)
		{
			this.scale = e;
		}
		internal double Rotation()
		{
			return this.rotation;
		}
		internal void Rotation(double e)
		{
			this.rotation = e;
		}
		internal int Mode()
		{
			return this.mode;
		}
		internal void Mode(int e)
		{
			this.mode = e;
		}
		/// <summary>
		/// Always reports writable, and none of the setters here check it.
		/// </summary>
		internal bool IsReadOnly()
		{
			return false;
		}
		internal ParentContext Node()
		{
			return this.node;
		}
		internal string NodeName()
		{
			return "Please_set_a_Page_instance_for_all_Shapes_instances.";
		}
	}
}
