/*
 * Derives marker sizes and offsets for a chart element from the font size reported by its
 * DiagramElement, bory. Every size helper returns 0 when bory has no font. Otherwise it scales
 * aofm() by a fixed factor and applies a floor, and the offsets are returned negated. The
 * constructor wires bory, the source element and two ItemCollection3 instances. The visibility
 * helpers read the collection that GetPoints returns.
 */
using System.Runtime;
using System.Security;
using System.Drawing;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class MarkerLayout : ChartFillFormat
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ChartContext2 source;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool enabled = true;

	internal MarkerLayout(ChartElement element, object data, ElementKind2 kind)
	{
		// bory and source are built from the same element, both cast to ChartContext2.
		bory = new DiagramElement((ChartContext2)(object)element, data, kind);
		source = (ChartContext2)(object)element;
		bosf = (LegendPosition)4;
		// bosa and borz are separate collections: GetLabels returns bosa and GetPoints returns
		// borz.
		bosa = new ItemCollection3(element);
		borz = new ItemCollection3(element);
	}

	/// <summary>
	/// Gets the field that is of type <see cref="ChartContext2"/>
	/// </summary>
	internal ChartContext2 GetSource()
	{
		return source;
	}

	/// <summary>
	/// Gets the field that is of type <see cref="DiagramElement"/>
	/// </summary>
	internal DiagramElement GetSeries()
	{
		return (DiagramElement)(object)bory;
	}

	internal ItemCollection3 GetPoints()
	{
		return (ItemCollection3)(object)borz;
	}

	internal ItemCollection3 GetLabels()
	{
		return (ItemCollection3)(object)bosa;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal int ComputeBaseSize()
	{
		if (bory.Font() != null)
		{
			return DrawingUtils.RoundToInt((double)bory.aofm());
		}
		return 0;
	}

	/// <summary>
	/// A quarter of aofm() with a floor of 3. For example, aofm 20 gives 5, and aofm 8 gives 2,
	/// which is raised to 3.
	/// </summary>
	internal int ComputeQuarterSize()
	{
		int size = 0;
		if (bory.Font() != null)
		{
			size = DrawingUtils.RoundToInt((double)(bory.aofm() * 0.25f));
		}
		else
		{
			return 0;
		}
		if (size < 3)
		{
			return 3;
		}
		return size;
	}

	/// <summary>
	/// A fifth of aofm() with a floor of 2. For example, aofm 20 gives 4, and aofm 5 gives 1, which
	/// is raised to 2.
	/// </summary>
	internal int ComputeFifthSize()
	{
		int size = 0;
		if (bory.Font() != null)
		{
			size = DrawingUtils.RoundToInt((double)(bory.aofm() * 0.2f));
		}
		else
		{
			return 0;
		}
		if (size < 2)
		{
			return 2;
		}
		return size;
	}

	/// <summary>
	/// Reads GetBaseFont().Size rather than Font(). Sizes up to 8 map stepwise to levels 1 through
	/// 6. Above that, the result is 0.465 times aofm() with a floor of 3, so aofm 20 gives about 9.
	/// </summary>
	internal override int CalculateSizeLevel()
	{
		int size = 0;
		float fontSize = bory.GetBaseFont().Size;
		if (fontSize <= 1f)
		{
			return 1;
		}
		if (fontSize <= 3f)
		{
			return 2;
		}
		if (fontSize <= 4f)
		{
			return 3;
		}
		if (fontSize <= 6f)
		{
			return 4;
		}
		if (fontSize <= 7f)
		{
			return 5;
		}
		if (fontSize <= 8f)
		{
			return 6;
		}
		size = DrawingUtils.RoundToInt((double)(bory.aofm() * 0.465f));
		if (size < 3)
		{
			return 3;
		}
		return size;
	}

	/// <summary>
	/// The width is 36 when bosq() is true and 27 otherwise. GetDefaultSize pairs it with aofm() as
	/// the height.
	/// </summary>
	internal override int GetDisplayWidth()
	{
		if (bosq())
		{
			return 36;
		}
		return 27;
	}

	internal System.Drawing.SizeF GetDefaultSize()
	{
		return new System.Drawing.SizeF((float)GetDisplayWidth(), bory.aofm());
	}

	/// <summary>
	/// A quarter of aofm() with a floor of 2, negated. For example, aofm 4 gives 1, which is raised
	/// to 2 and returned as -2.
	/// </summary>
	internal float GetOffsetX()
	{
		float offset = 0f;
		if (bory.Font() != null)
		{
			offset = bory.aofm() * 0.25f;
		}
		else
		{
			return 0f;
		}
		if (offset < 2f)
		{
			offset = 2f;
		}
		return -offset;
	}

	internal float GetOffsetY()
	{
		if (bory.Font() == null)
		{
			return 0f;
		}
		float offset = 0f;
		// For font sizes up to 6 the ratio is 0, giving no offset. Otherwise it is 0.01 + 0.02 ×
		// size, so size 10 gives 0.21, and with aofm 10 the result is -2.1.
		float ratio = 0.01f;
		if (bory.Font().Size <= 6f)
		{
			ratio = 0f;
		}
		else
		{
			ratio += bory.Font().Size * 0.02f;
		}
		if (bory.Font() != null)
		{
			offset = bory.aofm() * ratio;
		}
		else
		{
			return 0f;
		}
		// The offset magnitude is capped at 10 before negation.
		if (offset > 10f)
		{
			offset = 10f;
		}
		return -offset;
	}

	/// <summary>
	/// With no entries in borz, every point of the series counts. Otherwise aumw() is subtracted
	/// from the series' count.
	/// </summary>
	internal int CountVisiblePoints(ChartSeries series)
	{
		if (borz.Count == 0)
		{
			return series.aqfl().Count;
		}
		return series.aqfl().Count - borz.aumw();
	}

	/// <summary>
	/// True only when borz is non-empty and the style at the index exists and reports IsLinked().
	/// </summary>
	internal bool IsPointVisible(int index)
	{
		if (borz.Count == 0)
		{
			return false;
		}
		TextStyleBase style = borz.aumv(index);
		if (style == null || !style.IsLinked())
		{
			return false;
		}
		return true;
	}
}
