/*
 * Describes a destination that shows a page at a given left and top position and zoom, stored as a
 * destination array whose entries 2, 3 and 4 hold left, top and zoom; each getter reads its entry
 * and falls back to 0.0 if reading it throws.
 */
using System;
namespace DraneZo.InteractiveFeatures
{
	public sealed class XYZExplicitDestination : ExplicitDestination
	{
		public double Left
		{
			get
			{
				try
				{
					// Index 2 comes after the page entry at 0 and the type name at 1.
					return this.GetDestinationArray()[2].imethod_24().imethod_41();
				}
				catch (Exception)
				{
					return 0.0;
				}
			}
		}
		public double Top
		{
			get
			{
				try
				{
					return this.GetDestinationArray()[3].imethod_24().imethod_41();
				}
				catch (Exception)
				{
					return 0.0;
				}
			}
		}
		public double Zoom
		{
			get
			{
				try
				{
					return this.GetDestinationArray()[4].imethod_24().imethod_41();
				}
				catch (Exception)
				{
					return 0.0;
				}
			}
		}
		public XYZExplicitDestination(Page page, double left, double top, double zoom) : base(page, ExplicitDestinationType.XYZ, new double[]
		{
			left,
			top,
			zoom
		})
		{
		}
		[Obsolete("Use constructor without Document argument.")]
		public XYZExplicitDestination(Document document, int pageNumber, double left, double top, double zoom) : this(pageNumber, left, top, zoom)
		{
		}
		/// <summary>
		/// The base constructor stores the page number zero-based, so page 3 is written as 2.
		/// </summary>
		public XYZExplicitDestination(int pageNumber, double left, double top, double zoom) : base(pageNumber, ExplicitDestinationType.XYZ, new double[]
		{
			left,
			top,
			zoom
		})
		{
		}
		internal XYZExplicitDestination(PdfModel.IPdfArray target) : base(target)
		{
		}
		public override string ToString()
		{
			// The invariant culture keeps '.' as the decimal separator whatever the thread culture
			// is.
			return string.Format(base.Culture, "{0} XYZ {1} {2} {3}", new object[]
			{
				this.PageNumber,
				this.Left,
				this.Top,
				this.Zoom
			});
		}
	}
}
