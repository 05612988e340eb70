/*
 * Lays out an element tied to an owner. BuildItems sizes the owner, pads bracketed items with
 * StatusDescriptor entries and sets the owner's x and y. The render override sets priority and
 * order on the first style layer for one base pass. Without an owner, BuildItems returns the base
 * items unchanged.
 */
using System.Collections.Generic;

internal sealed class TabStopLayout : ElementBase6 {
	private StyleSpec style;
	private PositionedElement owner;
	private int offset;
	/// <summary>
	/// Ensures the layer adjustment and the padding box happen only on the first render pass with
	/// an owner.
	/// </summary>
	private bool applied;

	public override void __n700a670e724e2ecba4553b61() {
		style = GetContext().echx();
		base.__n700a670e724e2ecba4553b61();
	}

	public override void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> cursor, RenderOptions6 options) {
		RightSpacingSet = true;
		if (owner != null && !applied) {
			applied = true;
			StyleSpec.StyleLayer layer = style.GetLayer(0);
			// Priority and order hold these values only during the base call below and are reset
			// to 0 after it.
			layer.Priority = style.CountKindTwo(false) + style.SizedKindTwo(false, this) + ((ITimingValues)owner.GetMetrics().cgni).GetSlot() + owner.GetX();
			layer.Order = owner.GetLineWidth() - ((ITimingValues)owner.GetMetrics().cgni).GetSlot() - ((ITimingValues)owner.GetMetrics().cgnj).GetSlot();
			ItemLayout box = new ItemLayout();
			CreateRenderObject(null);
			// offset stays 0 until BuildItems has run with an owner, so no padding box is attached
			// before that.
			if (offset > 0) {
				box.SetHeight(offset);
				AttachRenderObject(box);
				CacheEvents.__n439e4fbd3e5fb3b60b1294a3(box);
			}
			base.__n9cafc85f3995a260e5d88d6d(cursor, options);
			layer.Priority = 0;
			layer.Order = 0;
		} else {
			if (owner != null) {
				LeftSpacingSet = true;
			}
			base.__n9cafc85f3995a260e5d88d6d(cursor, options);
		}
		if (LastChildElement == null || LastChildElement.GetIndex() < 0 || cvcf(LastChildElement)) {
			if (PrimaryStyle != null) {
				CacheWriter.fhte((LayoutBox7)PrimaryStyle, GetContext().echx(), true, false, true, true, this);
			}
		}
	}

	public override List<IGraphicsState2> BuildItems(RenderOptions6 options, int index) {
		List<IGraphicsState2> items = base.BuildItems(options, index);
		if (owner == null) {
			return items;
		}
		int size = owner.ComputeSize();
		// Integer half of the owner size beyond CountKindZero: size 30 and CountKindZero 10 give
		// 10. The result can be negative.
		offset = (size - style.CountKindZero(false)) / 2;
		List<IGraphicsState2> result = new List<IGraphicsState2>();
		foreach (IGraphicsState2 item in items) {
			BracketedNode bracket = item as BracketedNode;
			// Padding goes before bracketed nodes whose gbkv() is true and after those where it is
			// false.
			if (bracket != null && bracket.gbkv()) {
				result.Add(new StatusDescriptor(offset, null, true));
			}
			result.Add(item);
			if (bracket != null && !bracket.gbkv()) {
				result.Add(new StatusDescriptor(offset, null, true));
			}
		}
		items = result;
		int top = -style.SizedKindZero(false, this);
		top -= style.CountKindZero(false);
		top += ((ITimingValues)owner.GetMetrics().cgng).GetSlot();
		// A negative offset adds its magnitude to top. Otherwise top loses size/2 and gains
		// CountKindZero/2.
		if (offset < 0) {
			top -= offset;
		} else {
			top -= size / 2;
			top += style.CountKindZero(false) / 2;
		}
		owner.SetY(top);
		int x;
		switch ((PropertyId)owner.GetContext().echz()) {
		// x is half the gap between cqwq() and the line width for FO_FOLIO_SUFFIX, the whole gap
		// for FO_LEADER, and 0 otherwise.
		case PropertyId.FO_FOLIO_SUFFIX:
			x = (owner.cqwq() - owner.GetLineWidth()) / 2;
			break;
		case PropertyId.FO_LEADER:
			x = owner.cqwq() - owner.GetLineWidth();
			break;
		default:
			x = 0;
			break;
		}
		owner.SetX(x);
		return items;
	}

	internal void AttachOwner(PositionedElement element) {
		owner = element;
	}
}
