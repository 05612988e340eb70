/*
 * Keeps the line and arrow-end settings for one stroke as plain fields, each behind a pair of
 * same-named methods: one returns the field and one overwrites it. The setters do not check or
 * convert their values. A new instance starts with thickness 1, size 10, Medium begin and end
 * arrow sizes and an empty colour; every other field starts at zero. IsDefault decides from these
 * fields whether the settings count as unset.
 */
namespace Aspose.Diagram
{
	internal sealed class ArrowEndSpec
	{
		private float thickness = 1f;
		private double scale;
		private int headIndex;
		private int tailIndex;
		private int lineType;
		/// <summary>
		/// Color.Empty has R, G and B all zero, so a freshly built instance counts as default.
		/// </summary>
		private System.Drawing.Color color = System.Drawing.Color.Empty;
		private System.Drawing.Drawing2D.LineJoin join;
		private float size = 10f;
		private float miterLimit;
		private System.Drawing.Drawing2D.DashCap cap;
		private ArrowSizeValue beginArrowSize = ArrowSizeValue.Medium;
		private ArrowSizeValue endArrowSize = ArrowSizeValue.Medium;
		private float dashLength;

		public ArrowEndSpec()
		{}

		public double Scale()
		{
			return this.scale;
		}

		public void Scale(double value)
		{
			this.scale = value;
		}

		public int LineType()
		{
			return this.lineType;
		}

		public void LineType(int value)
		{
			this.lineType = value;
		}

		public float Thickness()
		{
			return this.thickness;
		}

		public void Thickness(float value)
		{
			this.thickness = value;
		}

		public int HeadIndex()
		{
			return this.headIndex;
		}

		public void HeadIndex(int value)
		{
			this.headIndex = value;
		}

		public int TailIndex()
		{
			return this.tailIndex;
		}

		public void TailIndex(int value)
		{
			this.tailIndex = value;
		}

		public ArrowSizeValue BeginArrowSize()
		{
			return this.beginArrowSize;
		}

		public void BeginArrowSize(ArrowSizeValue value)
		{
			this.beginArrowSize = value;
		}

		public ArrowSizeValue EndArrowSize()
		{
			return this.endArrowSize;
		}

		public void EndArrowSize(ArrowSizeValue value)
		{
			this.endArrowSize = value;
		}

		public System.Drawing.Drawing2D.LineJoin Join()
		{
			return this.join;
		}

		public void Join(System.Drawing.Drawing2D.LineJoin value)
		{
			this.join = value;
		}

		public System.Drawing.Color Color()
		{
			return this.color;
		}

		public void Color(System.Drawing.Color value)
		{
			this.color = value;
		}

		public float Size()
		{
			return this.size;
		}

		public void Size(float value)
		{
			this.size = value;
		}

		public float MiterLimit()
		{
			return this.miterLimit;
		}

		public void MiterLimit(float value)
		{
			this.miterLimit = value;
		}

		public System.Drawing.Drawing2D.DashCap Cap()
		{
			return this.cap;
		}

		public void Cap(System.Drawing.Drawing2D.DashCap value)
		{
			this.cap = value;
		}

		public float DashLength()
		{
			return this.dashLength;
		}

		public void DashLength(float value)
		{
			this.dashLength = value;
		}

		/// <summary>
		/// Returns true if any one test matches: lineType is int.MinValue, thickness equals the
		/// float constant, the colour is empty, or R, G and B are all zero whatever the alpha. So
		/// even an opaque black colour counts as default. After Color(Color.Red), with lineType 0
		/// and thickness 1, the result is false.
		/// </summary>
		public bool IsDefault()
		{
			return this.lineType == int.MinValue || this.thickness == -2.1474836E+09F ||
				   this.color.IsEmpty ||
				   (this.color.R == 0 && this.color.G == 0 && this.color.B == 0);
		}
	}
}
