/// <summary>
/// Lays out the elements that follow a style binder. EmitBegin walks Elements from SelectedChild,
/// which is first reset from -1 to 0. Once a FontStyleBinder has been met and run, each later
/// SignatureWidget is queued as a pending hook if the owner is a TextLine2, and otherwise laid out
/// at once by TryLayoutLine. Widgets that come before the first binder are skipped. TryLayoutLine
/// sets the height of the allocator's reserve region. If that region has no children, it runs a
/// handler looked up by name and subtracts the span growth from the owner's height. At layout depth
/// 0, ShrinkChildren subtracts the same amount from every nested LayoutNode6 height, and the span
/// is then reset to keep its earlier gap. Any exception makes it return false.
/// </summary>
internal sealed class FrameLayoutPass : ReportElement
{
	public static void ShrinkChildren(LayoutNode6 element, int correction)
	{
		element.SetHeight(element.GetHeight2() - correction);
		System.Collections.ArrayList arrayList = element.GetChildren();
		for (int i = 0; i < arrayList.Count; i++)
		{
			if (arrayList[i] is LayoutNode6 child)
			{
				ShrinkChildren(child, correction);
			}
		}
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580671839);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 element)
	{
		Painter = element;
	}

	public override void EmitBegin(LayoutNode6 owner)
	{
		if (SelectedChild == -1)
		{
			SelectedChild = 0;
		}
		int num = Elements.Count;
		TextLine2 textLine = owner as TextLine2;
		bool flag = false;
		for (int i = SelectedChild; i < num; i++)
		{
			LayoutNode10 item = (LayoutNode10)Elements[i];
			FontStyleBinder fontBinder = item as FontStyleBinder;
			SignatureWidget widget = null;
			if (fontBinder == null)
			{
				widget = item as SignatureWidget;
			}
			if (fontBinder != null)
			{
				flag = true;
				fontBinder.EmitBegin(owner);
			}
			else if (flag && widget != null)
			{
				if (textLine != null)
				{
					textLine.AddPendingHook(widget);
				}
				else
				{
					TryLayoutLine(owner.GetStyle(), widget, owner);
				}
			}
		}
	}

	public static bool TryLayoutLine(ChildContainer listSet, SignatureWidget markupElement, LayoutNode6 owner)
	{
		try
		{
			SegmentAllocator allocator = listSet.GetAnchor();
			TextRangeProperty range = allocator.GetReserveRegion();
			int num = range.GetSpanLength2() - range.GetSpanLength();
			int num2 = range.GetSpanLength();
			if (owner != null)
			{
				range.SetHeight(owner.GetHeight2() - owner.GetSpanLength() + range.GetSpanLength());
			}
			else
			{
				range.SetHeight(allocator.GetHeight2() + range.GetSpanLength());
			}
			if (range.GetChildren().Count <= 0)
			{
				TagBlockHandler handler = allocator.GetStyle().GetMetadata().FindHandler(StringDecoder2.GetString(1580719442));
				if (handler != null)
				{
					handler.Visit(range, null);
					int num3 = range.GetSpanLength() - num2;
					if (owner != null)
					{
						owner.SetHeight(owner.GetHeight2() - num3);
					}
					if (allocator.GetLayoutDepth() == 0)
					{
						ShrinkChildren(allocator.GetItemsRegion(), num3);
						range.SetSpan(num + range.GetSpanLength());
					}
					num = range.GetSpanLength2() - range.GetSpanLength();
					num2 = range.GetSpanLength();
				}
			}
			if (owner != null)
			{
				owner.SetHeight(owner.GetHeight2() - range.GetSpanLength() + num2);
			}
			if (allocator.GetLayoutDepth() == 0)
			{
				ShrinkChildren(allocator.GetItemsRegion(), range.GetSpanLength() - num2);
				range.SetSpan(num + range.GetSpanLength());
			}
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}
}
