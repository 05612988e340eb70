/*
 * A mutable holder for one figure: integer bounds and rotation, a point list, a line style, two
 * int lists and a list of embedded blobs, each behind a pair of same-named get and set methods.
 * The getters return the stored list or object itself, so changes made through them alter the
 * figure. The setters replace the reference without any checks.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
	internal sealed class PathFigure
	{
		private int left;
		private int top;
		private int width;
		private int height;
		private int rotation;
		/// <summary>
		/// points, style and shapes start as new empty objects, so their getters never return null
		/// unless a setter stores null.
		/// </summary>
		private List<PathPoint> points = new List<PathPoint>();
		private LineStyle style = new LineStyle();
		/// <summary>
		/// indices and offsets start as null, unlike the other lists, so callers must set or
		/// null-check them before use.
		/// </summary>
		private List<int> indices;
		private List<int> offsets;
		private List<EmbeddedBlob2> shapes = new List<EmbeddedBlob2>();

		public PathFigure()
		{}

		public int Left()
		{
			return this.left;
		}

		public void Left(int value)
		{
			this.left = value;
		}

		public int Top()
		{
			return this.top;
		}

		public void Top(int value)
		{
			this.top = value;
		}

		public int Width()
		{
			return this.width;
		}

		public void Width(int value)
		{
			this.width = value;
		}

		public int Height()
		{
			return this.height;
		}

		public void Height(int value)
		{
			this.height = value;
		}

		public int Rotation()
		{
			return this.rotation;
		}

		public void Rotation(int value)
		{
			this.rotation = value;
		}

		public List<PathPoint> Points()
		{
			return this.points;
		}

		public void Points(List<PathPoint> value)
		{
			this.points = value;
		}

		public LineStyle Style()
		{
			return this.style;
		}

		public void Style(LineStyle value)
		{
			this.style = value;
		}

		public List<int> Indices()
		{
			return this.indices;
		}

		public void Indices(List<int> value)
		{
			this.indices = value;
		}

		public List<int> Offsets()
		{
			return this.offsets;
		}

		public void Offsets(List<int> value)
		{
			this.offsets = value;
		}

		public List<EmbeddedBlob2> Shapes()
		{
			return this.shapes;
		}

		public void Shapes(List<EmbeddedBlob2> value)
		{
			this.shapes = value;
		}
	}
}
