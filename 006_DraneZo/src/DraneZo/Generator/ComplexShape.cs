/*
 * Groups other Shape objects into one closed shape with a single GraphInfo style. The
 * parameterless constructor applies a one-unit unfilled black line, and the Graph constructor
 * copies the graph's style; both start with an empty ArrayList. InternalClone clones the style,
 * then clones each child through that child's own InternalClone, so nested groups are copied
 * recursively.
 */
using System;
using System.Collections;


namespace DraneZo.Generator
{
	/// <summary>
	/// Represents complex shape.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class ComplexShape : ClosedShape
	{
		/// <summary>
		/// Shapes
		/// </summary>
		private IList shapes;


		/// <summary>
		/// Constructor.
		/// </summary>
		public ComplexShape()
		{
			shapes = new ArrayList();
			this.GraphInfo.DashLengthInBlack = 0F;
			this.GraphInfo.DashLengthInWhite = 0F;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1.0F;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public ComplexShape(Graph graph)
		{
			shapes = new ArrayList();
            this.GraphInfo.AssignFrom(graph.GraphInfo, false);
		}


		/// <summary>
		/// Gets/sets Shapes.
		/// </summary>
		public IList Shapes
		{
			get { return shapes; }
			// Replaces the whole child collection; InternalClone enumerates whatever list is set
			// here.
			set { shapes = value; }
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		internal override object InternalClone()
		{
			ComplexShape cs = new ComplexShape();
			cs.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			// Each entry is cast to Shape, so the list must hold only Shape objects for cloning to
			// succeed.
			foreach (Shape shape in this.shapes)
			{
				cs.Shapes.Add(shape.InternalClone());
			}

			return cs;
		}
	}
}
