/*
 * Holds a section's style header and its render-state list. Both start as new objects, and each
 * can be replaced through its setter.
 */
using System.Collections.Generic;

internal sealed class SectionState {
	private RtfHeader styles = new RtfHeader();
	private List<RenderState> items = new List<RenderState>();

	public SectionState() {
	}

	public RtfHeader GetStyles() {
		return styles;
	}

	public void SetStyles(RtfHeader value) {
		styles = value;
	}

	public List<RenderState> GetItems() {
		return items;
	}

	public void SetItems(List<RenderState> value) {
		items = value;
	}
}
