/*
 * Chart-area drawing object. The constructor casts the element to ChartContext2 and installs
 * concrete painter, effect, surface and formatter objects built from it, and the typed getters
 * cast those base properties back. OnInitialize adjusts the layout option for 3-D surface charts,
 * and the offset pair is plain state kept for callers.
 */
using System.Collections;

namespace Aspose.Cells
{
	internal sealed class ChartBuilder : DrawingObject
	{
		private double offsetX;

		private double offsetY;

		internal ArrayList Entries = new ArrayList();

		internal ArrayList Series = new ArrayList();

		internal ArrayList Overlays = new ArrayList();

		internal ChartBuilder(ChartElement element)
			: base(element)
		{
			ChartContext2 context = (ChartContext2)element;
			Painter = new AreaDefaults(context);
			Effects = new ElementRenderer(element);
			Surface = new RenderContext3(context, this);
			Formatter = new ChartLabel(context, this, ElementKind2.ChartArea);
		}

		/// <summary>
		/// Margin, and Angle in the next overload, are assigned only after the one-argument
		/// constructor has built all the helper objects.
		/// </summary>
		internal ChartBuilder(ChartElement element, double margin)
			: this(element)
		{
			Margin = margin;
		}

		internal ChartBuilder(ChartElement element, double margin, double angle)
			: this(element)
		{
			Margin = margin;
			Angle = angle;
		}

		internal override void OnInitialize()
		{
			// For a Surface3D owner chart, any layout option other than Custom is forced to
			// Automatic. A null Sheet or owner skips the check.
			if (Sheet != null && Sheet.GetOwner() != null && Sheet.GetOwner().GetChartType() == ChartType2.Surface3D && Effects.GetLayoutOption() != ChartLayoutOption.Custom)
			{
				Effects.SetLayoutOption(ChartLayoutOption.Automatic);
			}
		}

		/// <summary>
		/// Casts Sheet, so a Sheet of another type throws InvalidCastException.
		/// </summary>
		internal EntryCollection9 GetChart()
		{
			return (EntryCollection9)Sheet;
		}

		internal void SetChart(EntryCollection9 chart)
		{
			Sheet = chart;
		}

		internal ChartContext2 GetOwner()
		{
			return (ChartContext2)Drawing;
		}

		internal AreaDefaults GetFormat()
		{
			return (AreaDefaults)Painter;
		}

		public override LineFormatBase GetRenderer()
		{
			return Painter;
		}

		internal ElementRenderer GetLayout()
		{
			return (ElementRenderer)Effects;
		}

		public override LineStyle GetEffects()
		{
			return Effects;
		}

		internal RenderContext3 GetAxis()
		{
			return (RenderContext3)Surface;
		}

		public override EffectStyle GetSurface()
		{
			return Surface;
		}

		internal ChartLabel GetLabelSet()
		{
			return (ChartLabel)Formatter;
		}

		public override ChartLabelBase GetFormatter()
		{
			return Formatter;
		}

		internal double GetOffsetX2()
		{
			return offsetX;
		}

		internal void SetOffsetX(double value)
		{
			offsetX = value;
		}

		internal double GetOffsetY2()
		{
			return offsetY;
		}

		internal void SetOffsetY(double value)
		{
			offsetY = value;
		}
	}
}
