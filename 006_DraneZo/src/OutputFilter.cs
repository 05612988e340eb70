/// <summary>
/// A layout node with one box and at most one child that gathers the child's graphics states.
/// Collect polls the child until it reports dirty, flattens grouped states into one list and adds
/// each state's operand to totalWeight. When built from a page handler, it takes a page from the
/// handler's owner node as its child, collects that page once and feeds the list back to the same
/// page in a second pass.
/// </summary>
internal sealed class OutputFilter: ContentNodeBase, IListOperations, ILayoutNode2, Argument2 {
	public OutputFilter(LayoutBox7 document, ILayoutNode2 parent) {
		box = document;
		parentNode = parent;
	}
	/// <summary>
	/// Uses a new Container3 as box, so IsReady and IsComplete report true; the page is attached
	/// before LayoutPage because Collect reads from child.
	/// </summary>
	public OutputFilter(DocumentPageHandler document, MetadataRule r) {
		parentNode = document;
		box = new Container3();
		try {
			ILayoutNode2 page = document.GetOwnerNode().__n944a6768481f7c90ddde09bf(r);
			AddChild(page);
			LayoutPage(page);
		}
		catch(System.InvalidOperationException ex) {
			throw ex;
		}
	}
	public override void __n700a670e724e2ecba4553b61() {
	}
	private void LayoutPage(ILayoutNode2 page) {
		RenderOptions6 option = new RenderOptions6(2, (RenderOptions6)null);
		option.SetStartFilter(new CandidateSet(false));
		option.SetEndFilter(new CandidateSet(false));
		option.SetDepth(1000000);
		// Zeroed only here, so GetTotalWeight reports the sum gathered by this Collect; Collect
		// itself never resets it.
		totalWeight = 0;
		System.Collections.Generic.List<IGraphicsState2> list = Collect(option, 135);
		// The second pass uses fresh options with flag 256 set and hands the page the whole
		// collected list, from index 0 to its count.
		option = new RenderOptions6(0, (RenderOptions6)null);
		option.SetFlag(256, true);
		option.SetStartFilter(new CandidateSet(false));
		option.SetEndFilter(new CandidateSet(false));
		page.__n9cafc85f3995a260e5d88d6d(new RangeEnumerator2<IGraphicsState2>(list, 0, list.Count), option);
	}
	public override void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> objects, RenderOptions6 option) {
		// The box width is saved before the child's pass with scale 0 and restored afterward, so
		// that pass leaves the width unchanged; box must be a CounterNode or the cast throws.
		int gn = ((CounterNode)box).GetWidth();
		RenderOptions6 o = new RenderOptions6(option);
		o.SetScale(0d);
		child.__n9cafc85f3995a260e5d88d6d(objects, o);
		((CounterNode)box).SetWidth(gn);
	}
	public int GetTotalWeight() {
		return totalWeight;
	}
	public override LayoutBox7 Merge(LayoutBox7 value) {
		return box;
	}
	public override void Apply(LayoutBox7 value) {
		box.OnAttached(value);
	}
	public override void Attach(ILayoutNode2 value) {
		parentNode = value;
	}
	public override ILayoutNode2 GetParent() {
		return parentNode;
	}
	public override bool IsDirty() {
		return dirty;
	}
	public override void SetDirty(bool value) {
		dirty = value;
	}
	public override bool HasChild(int index) {
		return false;
	}
	public override System.Collections.Generic.List<ILayoutNode2> GetChildren() {
		System.Collections.Generic.List<ILayoutNode2> result = new System.Collections.Generic.List<ILayoutNode2>(1);
		result.Add((ILayoutNode2)child);
		return result;
	}
	public override void AddChild(ILayoutNode2 value) {
		if (value == null) {
			return;
		}
		// Null is ignored; otherwise the child gets this node as parent before being stored, and a
		// later call replaces the earlier child. value must also implement IListOperations.
		value.Attach(this);
		child = (IListOperations)value;
	}
	public override void AddChildren(System.Collections.Generic.List<ILayoutNode2> value) {
		if (value == null || value.Count == 0) {
			return;
		}
		
		IQueue<ILayoutNode2> enumer = new ListCursor3<ILayoutNode2>(value);
		while (enumer.MoveNext()) {
			ILayoutNode2 pdfObject = enumer.Next();
			AddChild(pdfObject);
		}
	}
	public override System.Collections.Generic.List<IGraphicsState2> Collect(RenderOptions6 option, int flags) {
		child.__n700a670e724e2ecba4553b61();
		System.Collections.Generic.List<IGraphicsState2> result = new System.Collections.Generic.List<IGraphicsState2>();
		// Loops until the child's IsDirty returns true, so the child's Collect must set its dirty
		// flag at some point; each returned list is drained from the front.
		while (!child.IsDirty()) {
			System.Collections.Generic.List<IGraphicsState2> list = ((ILayoutNode2)child).Collect(option, flags);
			OperandBase element;
			if (list != null) {
				while (list.Count > 0) {
					IGraphicsState2 obj = list[0];
					list.RemoveAt(0);
					// States that answer true here are groups whose inner list is flattened;
					// operands 3 and 5 inside a group plus a lone state with 2 add 10 to
					// totalWeight.
					if (obj.__n3de15cec158c502be49ffd40()) {
						ICursor2<IGraphicsState2> enumer = new ListCursor3<IGraphicsState2>((System.Collections.Generic.List<IGraphicsState2>)obj.__n2483736643e9528f3eb23396());
						while (enumer.MoveNext()) {
							element = (OperandBase)enumer.Next();
							totalWeight += element.GetOperand();
							result.Add((IGraphicsState2)element);
						}
					}
					else {
						element = (OperandBase)obj;
						totalWeight += element.GetOperand();
						result.Add((IGraphicsState2)element);
					}
				}
			}
		}
		// Marking this node dirty makes a caller that loops on IsDirty, as this method does with
		// its child, stop after one call.
		SetDirty(true);
		return result;
	}
	public System.Collections.Generic.List<IGraphicsState2> CopyItems(System.Collections.Generic.List<IGraphicsState2> mergedObjects) {
		return mergedObjects;
	}
	public System.Collections.Generic.List<IGraphicsState2> CopyItems(System.Collections.Generic.List<IGraphicsState2> mergedObjects, int flags) {
		return CopyItems(mergedObjects);
	}
	public string GetLabel(NodeBase6 element) {
		return string.Empty;
	}
	public void ApplyStyle(NodeBase6 element, OffsetCursor stream) {
	}
	public bool __n0695065cbba38b8fcb48b324(System.Collections.Generic.List<IGraphicsState2> toHide) {
		return false;
	}
	public bool __n0695065cbba38b8fcb48b324(System.Collections.Generic.List<IGraphicsState2> toHide, int flags) {
		return __n0695065cbba38b8fcb48b324(toHide);
	}
	public override System.Collections.Generic.List<IGraphicsState2> __n94fd30f6205c22cdea381d34(System.Collections.Generic.List<IGraphicsState2> mergedObjects, int pageWidth) {
		return null;
	}
	public System.Collections.Generic.List<IGraphicsState2> __n94fd30f6205c22cdea381d34(System.Collections.Generic.List<IGraphicsState2> mergedObjects, int pageWidth, int flags) {
		return __n94fd30f6205c22cdea381d34(mergedObjects, pageWidth);
	}
	public override DocumentPageHandler GetPlan() {
		return parentNode.GetPlan();
	}
	public override int __nf78588290f0cefe958850afb() {
		return box.GetWidth();
	}
	public override int GetHeight() {
		return box.GetHeight();
	}
	public override bool IsEmpty() {
		return false;
	}
	public override bool IsComplete() {
		if (IsReady()) {
			return true;
		}
		return box is ItemLayout;
	}
	public override bool IsReady() {
		return box is Container3;
	}
	public override NodeBase6 Resolve(NodeBase6 element) {
		return element;
	}
	private LayoutBox7 box;
	private int totalWeight;
	private ILayoutNode2 parentNode;
	private IListOperations child;
	private bool dirty;
}
