/*
 * Groups, for one diagram, a shape's top and bottom bevels, start and end arrow colors, width,
 * height, depth and item list. Width, height and depth are kept as integer units and exposed in
 * points through DateConstants2.EmuPerPoint. Bevels are created lazily, and IsSameAs compares two
 * layouts field by field.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class ShapeLayout
	{
		private object source;
		internal Aspose.Diagram.Diagram Diagram;
		internal string Name;
		private Aspose.Diagram.Bevel topBevel;
		private Aspose.Diagram.Bevel bottomBevel;
		internal ArgbColor StartArrow;
		internal ArgbColor EndArrow;
		internal int WidthUnits;
		internal int HeightUnits;
		private System.Collections.ArrayList items;
		internal int DepthUnits;

		internal ShapeLayout(Aspose.Diagram.Diagram diagram, object source)
		{
			this.Diagram = diagram;
			this.source = source;
		}

		internal Aspose.Diagram.Bevel TopBevel()
		{
			return this.topBevel;
		}

		/// <summary>
		/// Creates the top bevel on first use; TopBevel returns null until then, and IsSameAs
		/// treats a missing bevel as different from a present one.
		/// </summary>
		public Aspose.Diagram.Bevel EnsureTopBevel()
		{
			if (this.topBevel == null)
			{
				this.topBevel = new Aspose.Diagram.Bevel();
			}
			return this.topBevel;
		}

		internal Aspose.Diagram.Bevel BottomBevel()
		{
			return this.bottomBevel;
		}

		internal Aspose.Diagram.Bevel EnsureBottomBevel()
		{
			if (this.bottomBevel == null)
			{
				this.bottomBevel = new Aspose.Diagram.Bevel();
			}
			return this.bottomBevel;
		}

		public double Width()
		{
			return this.WidthUnits / DateConstants2.EmuPerPoint;
		}

		/// <summary>
		/// The value is multiplied by EmuPerPoint and truncated toward zero, so Width may not
		/// return exactly what was set. Height and Depth behave the same way.
		/// </summary>
		public void SetWidth(double value)
		{
			this.WidthUnits = (int)(value * DateConstants2.EmuPerPoint);
		}

		public double Height()
		{
			return this.HeightUnits / DateConstants2.EmuPerPoint;
		}

		public void SetHeight(double value)
		{
			this.HeightUnits = (int)(value * DateConstants2.EmuPerPoint);
		}

		internal System.Collections.ArrayList Items()
		{
			return this.items;
		}

		internal void SetItems(System.Collections.ArrayList value)
		{
			this.items = value;
		}

		internal double Depth()
		{
			return this.DepthUnits / DateConstants2.EmuPerPoint;
		}

		internal void SetDepth(double value)
		{
			this.DepthUnits = (int)(value * DateConstants2.EmuPerPoint);
		}

		/// <summary>
		/// Fields are compared in a fixed order, and the first difference returns false. Nullable
		/// parts must be both null, or both present and equal.
		/// </summary>
		internal bool IsSameAs(ShapeLayout other)
		{
			if (this.DepthUnits != other.DepthUnits)
			{
				return false;
			}
			if (this.items != null || other.items != null)
			{
				if (this.items != null && other.items != null)
				{
					// Only the item counts are compared, not the items themselves.
					if (this.items.Count != other.items.Count)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.WidthUnits != other.WidthUnits)
			{
				return false;
			}
			if (this.HeightUnits != other.HeightUnits)
			{
				return false;
			}
			if (!(this.StartArrow == null) || !(other.StartArrow == null))
			{
				if (this.StartArrow != null && other.StartArrow != null)
				{
					// Arrow colors are compared with ArgbColor.Equals, and bevels further down
					// with their acvl method.
					if (!this.StartArrow.Equals(other.StartArrow))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (!(this.EndArrow == null) || !(other.EndArrow == null))
			{
				if (this.EndArrow != null && other.EndArrow != null)
				{
					if (!this.EndArrow.Equals(other.EndArrow))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.bottomBevel != null || other.bottomBevel != null)
			{
				if (this.bottomBevel != null && other.bottomBevel != null)
				{
					if (!this.bottomBevel.acvl(other.bottomBevel))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.topBevel != null || other.topBevel != null)
			{
				if (this.topBevel != null && other.topBevel != null)
				{
					if (!this.topBevel.acvl(other.topBevel))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			return true;
		}
	}
}
