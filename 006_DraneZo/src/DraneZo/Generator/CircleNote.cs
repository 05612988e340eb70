using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents a circle.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class CircleNote : Annotation
	{
		/// <summary>
		/// Border style
		/// </summary>
		private GraphInfo borderStyle;

		/// <summary>
		/// Fill color.
		/// </summary>
		private Color fillColor;

		/// <summary>
		/// Constructor
		/// </summary>
		public CircleNote()
		{
			// BorderStyle and FillColor start null. Nothing here supplies defaults for them.
			this.AnnotationType = AnnotationType.Circle;
		}


		/// <summary>
		/// Gets/sets border style.
		/// </summary>
		public GraphInfo BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}


		/// <summary>
		/// Gets/sets fill color.
		/// </summary>
		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

	}
}
