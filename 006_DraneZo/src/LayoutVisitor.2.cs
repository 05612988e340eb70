/// <summary>
/// Abstract base for layout visitors that form a chain through a parent link and share one
/// LayoutState. CanContain defers to the parent and is false at the root. AlignToBaseline stores an
/// anchored position in the state, and CreateDefaultRun builds a paragraph holding a single empty
/// run.
/// </summary>
internal abstract class LayoutVisitor {
	protected readonly LayoutVisitor parent;
	protected readonly LayoutState state;

	internal LayoutVisitor(LayoutVisitor a, LayoutState b) {
		parent = a;
		state = b;
	}

	internal static void AlignToBaseline(LayoutItem3 a, LayoutState b) {
		// Returns without changing anything when the item, its owner or the state is missing.
		if (a == null || a.GetOwner() == null || b == null) return;

		LayoutItem3 c = a.GetOwner();

		// The item's bottom-right corner is mapped through its owner using the state's Y offset,
		// and only the resulting Y is kept.
		System.Drawing.PointF e = c.GetAnchoredPoint(new System.Drawing.PointF(a.GetBounds2().Right, a.GetBounds2().Bottom), b.GetOffsetY());
		b.SetScale(e.Y);
	}

	internal virtual bool CanContain(LayoutItem3 a) {
		bool b = false;
		if (parent != null) b = parent.CanContain(a);
		return b;
	}

	internal static ContentNode CreateDefaultRun() {
		ParagraphBlock a = new ParagraphBlock(new AttributeSet(), null);

		AttributeSet b = new AttributeSet();
		b.dtcc(PropertyKey.FontSize, 1F);
		b.dtcc(PropertyKey.Superscript, ScriptLevel.Regular);

		a.AddChild(new gna(string.Empty, b, (ActionReader)null));

		return a;
	}
}
