/*
 * Lays out children left to right into lines that wrap at the remaining width. Each child is
 * positioned from the right edge only after the children after it are done. ApplyLayout adds the
 * line heights into accumulatedHeight.
 */
using System;
using System.Drawing;

internal sealed class RowLayout : FlowLayoutBlock2 {
	internal override void ApplyLayout() {
		LineY = 0f;
		LineHeight = 0f;
		CursorX = 0f;
		LayoutChildren(0, 0f, 0f);
		accumulatedHeight = LineY + LineHeight;
		if (spacing != null) {
			accumulatedHeight += spacing.bgza();
		}
		AccumulateMargins();
	}

	private void LayoutChildren(int index, float offsetX, float offsetY) {
		if (index >= children.Count) {
			return;
		}
		LayoutBox9 child = children[index];
		LayoutContainer2 container = child as LayoutContainer2;
		if (container != null) {
			container.ApplyLayout();
		}
		float cursor = CursorX;
		SizeF size = child.GetEffectiveSize();
		// A child that overflows wraps to a new line unless it is the first on its line.
		if (cursor + size.Width > RemainingWidth() && CursorX != 0f) {
			LineY += LineHeight;
			offsetY += LineHeight;
			LineHeight = 0f;
			CursorX = 0f;
			offsetX = 0f;
		} else {
			CursorX = CursorX + child.GetEffectiveSize().Width;
			accumulatedWidth = Math.Max(CursorX, accumulatedWidth);
			LineHeight = Math.Max(LineHeight, child.GetEffectiveSize().Height);
		}
		int next = index + 1;
		LayoutChildren(next, offsetX + child.GetEffectiveSize().Width, offsetY);
		// Positioning runs after the recursion returns, with x measured back from the right. Width
		// 100, offsetX 30 and child width 20 give 50 before spacing.
		float right = ComputeSize().Width - offsetX;
		// This checks spacing for null just as ApplyLayout does.
		child.SetPosition(new PointF(right - child.GetEffectiveSize().Width + (spacing != null ? spacing.bgyy() : 0f), offsetY + (spacing != null ? spacing.bgza() : 0f)));
	}
}
