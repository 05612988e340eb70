/*
 * Lays out a responsive node along two axes whose direction follows the style's writing direction
 * and right-to-left setting. Its start and end scales are resolved from style values and
 * fallbacks, and it holds two run arrays and a marker array set from outside. The stroke style
 * decides the leading and trailing break flags.
 */
using System;

internal class ResponsiveLayout : NodeTraversal, ITableData, IContentWriter, IPropertySet, IDisposable
{
	private StyledRun[] primaryItems;

	private StyledRun[] secondaryItems;

	private ElementLayout2[] markers;

	/// <summary>
	/// Each resolved value that is numeric, a percent or a length goes to Front when its metric's
	/// axis is Width, and to Host otherwise.
	/// </summary>
	public ResponsiveLayout(NodeOptions options)
		: base(options)
	{
		if (ResolveForward().IsNumericOrPercent() || ResolveForward().IsLength())
		{
			if (ProxyStartMetric().GetScope() == AnchorFlags.Width)
			{
				Front(ResolveForward());
			}
			else
			{
				Host(ResolveForward());
			}
		}
		if (ResolveReverse().IsNumericOrPercent() || ResolveReverse().IsLength())
		{
			if (ProxyBaseMetric().GetScope() == AnchorFlags.Width)
			{
				Front(ResolveReverse());
			}
			else
			{
				Host(ResolveReverse());
			}
		}
	}

	/// <summary>
	/// An inherit end value counts as 0; a zero is replaced by a non-zero fallback (0 if that is
	/// inherit). A length is resolved against ResolveReverse when that is numeric or percent, and
	/// is 0 otherwise.
	/// </summary>
	public float ProxyEndScale()
	{
		CssValue value = Style().GetEndValue();
		CssValue result = value.IsInherit() ? (CssValue)0 : Style().GetEndValue();
		if (result.IsZeroNumber())
		{
			value = Style().GetEndFallback();
			if (!value.IsZeroNumber())
			{
				result = value.IsInherit() ? (CssValue)0 : Style().GetEndFallback();
			}
		}
		if (result.IsLength())
		{
			if (ResolveReverse().IsNumericOrPercent())
			{
				result = FilterLengthExtensions.ResolveLength(result, ResolveReverse());
			}
			else
			{
				result = (CssValue)0;
			}
		}
		return result.GetFloatValue();
	}

	/// <summary>
	/// Same steps as ProxyEndScale, using the start value, start fallback and ResolveForward.
	/// </summary>
	public float ProxyScale()
	{
		CssValue value = Style().GetStartValue();
		CssValue result = value.IsInherit() ? (CssValue)0 : Style().GetStartValue();
		if (result.IsZeroNumber())
		{
			value = Style().GetStartFallback();
			if (!value.IsZeroNumber())
			{
				result = value.IsInherit() ? (CssValue)0 : Style().GetStartFallback();
			}
		}
		if (result.IsLength())
		{
			if (ResolveForward().IsNumericOrPercent())
			{
				result = FilterLengthExtensions.ResolveLength(result, ResolveForward());
			}
			else
			{
				result = (CssValue)0;
			}
		}
		return result.GetFloatValue();
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.Responsive;
	}

	/// <summary>
	/// Counts the secondary runs and gives 0 when none are set; ProxyIndex does the same for the
	/// primary runs.
	/// </summary>
	public int ProxyOrdinal()
	{
		if (ProxySpans() == null)
		{
			return 0;
		}
		return ProxySpans().Length;
	}

	public int ProxyIndex()
	{
		if (ProxyItems() == null)
		{
			return 0;
		}
		return ProxyItems().Length;
	}

	public StyledRun[] ProxyItems()
	{
		return primaryItems;
	}

	internal void SetPrimaryItems(StyledRun[] items)
	{
		primaryItems = items;
	}

	public StyledRun[] ProxySpans()
	{
		return secondaryItems;
	}

	internal void SetSecondaryItems(StyledRun[] items)
	{
		secondaryItems = items;
	}

	public ElementLayout2[] ProxyRanges()
	{
		return markers;
	}

	internal void SetMarkers(ElementLayout2[] items)
	{
		markers = items;
	}

	/// <summary>
	/// Horizontal text uses the Width axis, ordered by the right-to-left flag. Vertical
	/// left-to-right uses Height forward, and vertical right-to-left uses Height reverse.
	/// </summary>
	public ContextHolder12 ProxyStartMetric()
	{
		AnchorFlags scope = AnchorFlags.Width;
		FlowOrder order = Style().IsRightToLeft() ? FlowOrder.Reverse : FlowOrder.Forward;
		DirectionKind direction = Style().GetDirection();
		if (direction != DirectionKind.VerticalLeftToRight)
		{
			if (direction == DirectionKind.VerticalRightToLeft)
			{
				scope = AnchorFlags.Height;
				order = FlowOrder.Reverse;
			}
		}
		else
		{
			scope = AnchorFlags.Height;
			order = FlowOrder.Forward;
		}
		ContextHolder12 holder = new ContextHolder12();
		holder.SetScope(scope);
		holder.SetBinder(order);
		return holder;
	}

	/// <summary>
	/// The cross axis of ProxyStartMetric: Height for horizontal text, and Width for vertical text
	/// with the same forward or reverse order.
	/// </summary>
	public ContextHolder12 ProxyBaseMetric()
	{
		AnchorFlags scope = AnchorFlags.Height;
		FlowOrder order = Style().IsRightToLeft() ? FlowOrder.Reverse : FlowOrder.Forward;
		DirectionKind direction = Style().GetDirection();
		if (direction != DirectionKind.VerticalLeftToRight)
		{
			if (direction == DirectionKind.VerticalRightToLeft)
			{
				scope = AnchorFlags.Width;
				order = FlowOrder.Reverse;
			}
		}
		else
		{
			scope = AnchorFlags.Width;
			order = FlowOrder.Forward;
		}
		ContextHolder12 holder = new ContextHolder12();
		holder.SetScope(scope);
		holder.SetBinder(order);
		return holder;
	}

	/// <summary>
	/// True for End or Both; ProxyEnabled is true for Start or Both.
	/// </summary>
	internal bool HasTrailingBreak()
	{
		if (Style().GetStrokeStyle() == StrokeStyle.End)
		{
			return true;
		}
		return Style().GetStrokeStyle() == StrokeStyle.Both;
	}

	public bool ProxyEnabled()
	{
		if (Style().GetStrokeStyle() == StrokeStyle.Start)
		{
			return true;
		}
		return Style().GetStrokeStyle() == StrokeStyle.Both;
	}
}
