/*
 * Groups page items into a nested tree of layout rows, walks lists backwards, turns jump
 * descriptions into actions, and builds output objects from a host's collected items.
 * TreeLayoutBuilder stores the region passed to BuildTree and runs its neighbour searches against
 * it while FillTree recurses, flipping the direction flag at each level; FinalizeTree then
 * rebuilds every row bottom-up. SlideShowHost keeps Items as input and rebuilds Session from them
 * in PrepareSession. CreateElement and CreateLinkByKind read Session, so the public entry points
 * call PrepareSession first. SetMember, GetFlags and Invoke route integer member ids to these
 * fields and methods and fall back to the base class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TreeLayoutBuilder{
	/// <summary>
	/// Replaced by BuildTree with the caller's page box. The searches in FindBestCandidate and
	/// BuildCandidateSide query this field, so BuildTree must run before them for the results to
	/// reflect that page.
	/// </summary>
	private RegionLayout region;
	internal TreeLayoutBuilder(){
		region=new RegionLayout();
	}
	/// <summary>
	/// Returns null for a null page box. Otherwise it fills a root row (flag false) from the
	/// region's whole unsorted selection, drops empty groups, then finalizes the child rows
	/// bottom-up.
	/// </summary>
	internal LayoutRow BuildTree(RegionLayout page_box){
		if(page_box==null) return null;
		region=page_box;
		 LayoutRow elements=new LayoutRow(false);
		FillTree(elements, region.GetSelection(SortKey.None, false), false);
		elements.PruneEmptyGroups();
		FinalizeTree(elements);
		return elements;
	}
	internal void FillTree(LayoutRow elements, SortedItems list, bool flag){
		if(list==null) return;
		// With structure detection off, the tree stays one level deep and every item goes straight
		// into the given row.
		if(!TextMeasureContext.GetCurrent().GetLayoutEngine().IsStructureDetectionEnabled()) {
			foreach(GridCursor item in list) {
				elements.AddElement(item.GetCurrent());
			}
			return;
		}
		foreach(GridCursor lineitem in list) {
			LayoutRow element=null;
			SortedItems templist=FindBestCandidate(lineitem, list, flag);
			// An item stays a direct child when no neighbours group with it, or when it is a
			// marked ShapeSequence; clearing the cursor then empties its slot in the list.
			if(templist.IsEmpty() || lineitem.GetCurrent() is ShapeSequence && ((ShapeSequence)lineitem.GetCurrent()).IsMarked()) {
				elements.AddElement(lineitem.GetCurrent());
				lineitem.ClearCurrent();
			}
 			else  {
				// The nested row takes the opposite flag, so the levels alternate between the two
				// search directions that BuildCandidateSide chooses from.
				element=new LayoutRow(!flag);
				FillTree(element, templist, !flag);
				elements.AddElement(element);
			}
			// Once its group is built, the item itself joins that nested row, unless it is
			// anchored.
			if(element != null && !lineitem.GetCurrent().IsAnchored()) {
				element.AddElement(lineitem.GetCurrent());
				lineitem.ClearCurrent();
			}
		}
	}
	/// <summary>
	/// Works post-order: child rows are finalized before this row's own children are rebuilt, so
	/// ReplaceChildren only ever sees finalized subrows.
	/// </summary>
	internal void FinalizeTree(LayoutRow element){
		if(element==null) return;
		foreach(GridCursor item in element) {
			if(!(item.GetCurrent() is LayoutRow)) continue;
			((TreeLayoutBuilder)this).FinalizeTree((LayoutRow)item.GetCurrent());
		}
		((TreeLayoutBuilder)this).ReplaceChildren(element);
	}
	internal void ReplaceChildren(LayoutRow element){
		if(element==null) return;
		// Every child must be a PathNode2; a child of any other type makes the cast throw
		// InvalidCastException.
		List<PathNode2> list=new System.Collections.Generic.List<PathNode2>();
		foreach(GridCursor item in element) {
			list.Add((PathNode2)item.GetCurrent());
			item.ClearCurrent();
		}
		// The cursors are cleared before PruneEmptyGroups runs, and the nodes collected above are
		// then added back in the order they were read.
		element.PruneEmptyGroups();
		element.AddElements(list);
	}
	/// <summary>
	/// When flag is true or the first candidate is empty, that candidate is returned unchanged.
	/// Otherwise the group grows. The union of its bounds and the item's bounds selects
	/// intersecting region items, limited to lineList. The result replaces the group only if it is
	/// strictly larger than the group and strictly smaller than lineList. Example: lineList has 10
	/// items and the candidate has 3. The first pass finds 6, which is kept; the second finds 6
	/// again, which is not larger, so the loop ends with 6.
	/// </summary>
	internal SortedItems FindBestCandidate(GridCursor elementLine, SortedItems lineList, bool flag){
		SortedItems tempList=((TreeLayoutBuilder)this).BuildCandidate(elementLine, lineList, flag);
		if(flag||tempList.IsEmpty()) return tempList;
		bool changed;
		do {
			changed=false;
			 RectangleF elementRect=tempList.GetUnionBounds();
			elementRect=RectangleF.Union(elementRect, elementLine.GetCurrent().GetBounds2());
			 SortedItems tmpLineList=region.SelectIntersecting(elementRect);
			// A null selection ends growth and keeps the current group.
			if(tmpLineList==null) break;
			tmpLineList.RetainOnly(lineList);
			// A result as large as lineList is rejected, so the group never becomes the whole list
			// it was drawn from. Because each accepted result is strictly larger, the loop runs at
			// most as many times as lineList has items.
			if(tempList.ItemCount() < tmpLineList.ItemCount() && tmpLineList.ItemCount() < lineList.ItemCount()) {
				changed=true;
				tempList=tmpLineList;
			}
		}
 while(changed);
		return tempList;
	}
	/// <summary>
	/// Merges the results for both sides (k 0 and 1) and passes the inverse flag. FillTree's false
	/// flag therefore leads to the horizontal FindNearestRight/FindNearestLeft search.
	/// </summary>
	internal SortedItems BuildCandidate(GridCursor item, SortedItems lineList, bool flag){
		 SortedItems tempList=new SortedItems();
		for(int i=0;i < 2;i++) {
			tempList.TryAdd(((TreeLayoutBuilder)this).BuildCandidateSide(item, lineList, !flag, i));
		}
		return tempList;
	}
	/// <summary>
	/// Lists with fewer than two items are left alone. flag1 true sorts by Left for k 0 and Right
	/// for k 1; false sorts by Bottom for k 0 and Top for k 1. The second argument is true only for
	/// k 0.
	/// </summary>
	internal void ApplyAlignment(SortedItems list, bool flag1, int k){
		if(list==null||list.ItemCount() < 2)        return;
		bool flag = (k == 0);
		SortKey place=flag1?(k==0?SortKey.Left:SortKey.Right):(k==0?SortKey.Bottom:SortKey.Top);
		list.EnsureSorted(place,flag);
	}
	internal SortedItems BuildCandidateSide(GridCursor item, SortedItems lineList, bool flag, int k){
		if(lineList==null||item==null) return null;
		SortedItems list;
		// Flag true searches sideways across the full region width: to the right for k 0 and to
		// the left for k 1.
		if(flag) {
			 RectangleF rect = region.GetBounds2();
			if(k==0)
				list=region.FindNearestRight(item, 0, rect.Width);
			else
				list=region.FindNearestLeft(item, 0, rect.Width);
		}
 else {
			 // Otherwise the search distance is the vertical gap from the bottom of lineList's
			 // union bounds to the item's bottom (k 0) or top (k 1). Example: a union bottom of
			 // 300 and an item bottom of 260 give 40.
			 RectangleF rect=lineList.GetUnionBounds();
			if(k==0)
				list=region.ExtendPrevious(item, Math.Abs(rect.Bottom - item.GetCurrent().GetBounds2().Bottom), 0);
			else
				list=region.ExtendNextInRow(item, Math.Abs(item.GetCurrent().GetBounds2().Top - rect.Bottom), 0);
		}
		// FilterOverlapping returns the entries that are not separated from the item, so removing
		// them keeps only separated neighbours. RetainOnly then drops anything outside lineList.
		list.Remove(TreeLayoutBuilder.FilterOverlapping(item, flag, list));
		list.RetainOnly(lineList);
		if(!list.IsEmpty())      ((TreeLayoutBuilder)this).ApplyAlignment(list, flag, k);
		return list;
	}
	/// <summary>
	/// Collects the entries of list that are not separated from item, testing horizontally when
	/// flag is true and vertically otherwise. A null list gives null.
	/// </summary>
	internal static SortedItems FilterOverlapping(GridCursor item, bool flag, SortedItems list){
		if(list == null)      return null;
		 SortedItems ret = new SortedItems();
		foreach(GridCursor i in list) {
			bool flag1=flag?LayoutMath.IsHorizontallySeparated(i.GetCurrent(), item.GetCurrent()):LayoutMath.IsVerticallySeparated(i.GetCurrent(), item.GetCurrent());
			if(!flag1)        ret.Append(i);
		}
		return ret;
	}
}
/// <summary>
/// Walks an IList from its last element to its first. position starts at Count, and each MoveNext
/// decrements it before Current reads items[position]. For three items Current yields indices 2, 1
/// and 0, and the fourth MoveNext returns false.
/// </summary>
internal sealed class ListEnumerator<T0>:System.Collections.Generic.IEnumerator<T0>{
	private System.Collections.Generic.IList<T0> items;
	private int position;
	public ListEnumerator(System.Collections.Generic.IList<T0> list){
		items=list;
		position=list.Count;
	}
	public void Dispose(){
		items=null;
	}
	public bool MoveNext(){
		if(position > 0) {
			position--;
			return true;
		}
		return false;
	}
	public void Reset() {
		position = items.Count;
	}
	public T0 Current {
		get {
			return this.items[this.position];
		}
	}
	/// <summary>
	/// Equals the number of elements still to come after the current one. It is Count before the
	/// first MoveNext and 0 on the last element.
	/// </summary>
	internal int GetRemaining(){
		return this.position;
	}
	object System.Collections.IEnumerator.Current {
		get {
			return this.Current;
		}
	}
}
internal abstract class SlideJumpAction{
	[SkipPort(true)]
	public abstract void Execute(PdfWriter2 parser);
	/// <summary>
	/// NodeJump entries are mapped by whether the destination is named; all other kinds are mapped
	/// by page-jump kind. EndShow and LastPage share one result, and any jump kind without a case
	/// returns null.
	/// </summary>
	public static SlideJumpAction FromJump(ElementKey jumpData) {
		if(jumpData.GetKind() == JumpTargetKind.NodeJump) {
			if(!jumpData.IsNamedDestination())        return new ConfigEntryWriter(jumpData.GetDestinationName());
			return new ResourceReference6(jumpData.GetDestinationName());
		}
 else {
			switch(jumpData.GetJump()) {
				case PageJumpKind.NoJump:
				return new ResourceReference6(jumpData.GetDestinationName());
				case PageJumpKind.PageNum:
				// Adds one to the stored page number, so 4 becomes 5.
				return new IndexBinding(jumpData.GetPageNumber() + 1);
				case PageJumpKind.NextPage:
				return StyleBuilder2.CreateNormal();
				case PageJumpKind.PreviousPage:
				return StyleBuilder2.CreateBold();
				case PageJumpKind.FirstPage:
				return StyleBuilder2.CreateItalic();
				case PageJumpKind.EndShow:
				case PageJumpKind.LastPage:
				return StyleBuilder2.CreateUnderline();
				case PageJumpKind.LastSlideViewed:
				return StyleBuilder2.CreateStrike();
			}
		}
		return null;
	}
	public static SlideJumpAction FromText(string title){
		return new ConfigEntryWriter(title);
	}
}
internal sealed class SlideShowHost:DynamicMemberBase, IAnnotationBuilder{
	public   static bool isCompact=false;
	public   static bool isHidden=false;
	public   static string lookupLabel;
	public   static string lookupSuffix;
	/// <summary>
	/// Input list filled by AddItem and AddFromCanvas. BuildSummary casts every entry to
	/// ContentPainter2.
	/// </summary>
	public DynamicArray<object> Items;
	/// <summary>
	/// The constructor does not set this field. CreateElement, CreateLinkByKind, GetItemCount and
	/// GetItemAt all read it, so PrepareSession or a SetMember assignment must come first.
	/// </summary>
	public ComponentState Session;
	static SlideShowHost(){
		SlideShowHost.lookupLabel=StringDecoder2.DecodeString(1579421503);
		SlideShowHost.lookupSuffix=StringDecoder2.DecodeString(1579607493);
	}
	public SlideShowHost(){
		InitializeItems(this);
	}
	protected static void InitializeItems(SlideShowHost srfieldActionPair){
		srfieldActionPair.Items=new DynamicArray<object>();
	}
	public SlideShowHost GetSelf(){
		return this;
	}
	public void AddFromCanvas(IGraphicsCanvas2 par){
		((SlideShowHost)this).AddItem(par.GetTransform());
	}
	public void AddItem(ContentPainter2 child){
		int num=((SlideShowHost)this).Items.Add(child);
	}
	public ByteBuffer CreateNode(RenderOptions7 elt){
		((SlideShowHost)this).PrepareSession(elt);
		return ((SlideShowHost)this).CreateElement(elt) ;
	}
	public ByteBuffer CreateNodeFromEntry(IResourceSource elt){
		((SlideShowHost)this).PrepareSession(elt.GetResource());
		return ((SlideShowHost)this).CreateElement(elt.GetResource()) ;
	}
	/// <summary>
	/// Builds a fresh session, then walks it with a TreeVisitor that writes into the supplied
	/// builder.
	/// </summary>
	public void AttachHandler(RenderOptions7 child, IDocumentBuilder inIndex){
		((SlideShowHost)this).PrepareSession(child);
		TreeVisitor visitor=new TreeVisitor();
		visitor.SetSink(inIndex);
		visitor.VisitModule(((SlideShowHost)this).Session, false);
	}
	/// <summary>
	/// Each call replaces Session with a new object populated from the current Items, so state from
	/// an earlier session does not carry over.
	/// </summary>
	public void PrepareSession(RenderOptions7 par){
		((SlideShowHost)this).Session = new ComponentState();
		LayoutBuilder2.Populate(((SlideShowHost)this).Items, par, ((SlideShowHost)this).Session);
	}
	public void InitializeFromEntry(IResourceSource par){
		((SlideShowHost)this).PrepareSession(par.GetResource());
	}
	/// <summary>
	/// Joins the path strings of all Items, in order, between a decoded prefix and a decoded
	/// suffix.
	/// </summary>
	public string BuildSummary(){
		string str = StringDecoder2.DecodeString(1579421642);
		for(int num=0;num < ((SlideShowHost)this).Items.Count;num++) {
			str=StringOps.Concat(str, ((ContentPainter2)((SlideShowHost)this).Items[num]).ToPathString());
		}
		return StringOps.Concat(str, StringDecoder2.DecodeString(1579421571));
	}
	/// <summary>
	/// Uses the current Session without rebuilding it. Codes 0 to 3 begin a group first when
	/// grouped is set. Codes 1 and 2 share one writer that also carries locked and grouped. For
	/// codes 1, 2, 3 and 5, animated sets isEnabled or IsOpen. Codes outside 0 to 7 return null.
	/// </summary>
	public ByteBuffer CreateElement(RenderOptions7 elementXML){
		switch(elementXML.kind.Code){
			case 0:
			 ReportService frmTexBox=new ReportService();
			if(elementXML.grouped) {
				((SlideShowHost)this).Session.BeginGroup();
			}
			frmTexBox.VisitModule(((SlideShowHost)this).Session, true);
			return (ByteBuffer)frmTexBox.CreateResult();
			case 1:
			case 2:
			 ScriptContext4 formcheck=new ScriptContext4((string)null, (ByteBuffer)null, (ItemCollection22)null, new OptionalValue<bool>(elementXML.locked, true), new OptionalValue<bool>(elementXML.grouped, true), elementXML.kind);
			((ScriptContext4)formcheck).isEnabled=elementXML.animated;
			if(elementXML.grouped)              ((SlideShowHost)this).Session.BeginGroup();
			((ScriptContext4)formcheck).VisitModule(((SlideShowHost)this).Session, true);
			return (ByteBuffer)formcheck.CreateResult();
			case 3:
			 ExportWriter combox=new ExportWriter((string)null, (ByteBuffer)null, (ItemCollection22)null);
			((ExportWriter)combox).IsOpen=elementXML.animated;
			if(elementXML.grouped)              ((SlideShowHost)this).Session.BeginGroup();
			((ExportWriter)combox).VisitModule(((SlideShowHost)this).Session, true);
			return (ByteBuffer)combox.ExportStream();
			case 4:
			 DynamicProxy submitbtn=new DynamicProxy();
			submitbtn.VisitModule(((SlideShowHost)this).Session, false);
			return (ByteBuffer)submitbtn.BuildResult();
			case 5:
			 PackageDocument acro=new PackageDocument((string)null, (ByteBuffer)null, (ItemCollection22)null);
			((PackageDocument)acro).isEnabled=elementXML.animated;
			((PackageDocument)acro).VisitModule(((SlideShowHost)this).Session, false);
			return (ByteBuffer)acro.OpenPart(elementXML);
			case 6:
			 ScriptHost2 button=new ScriptHost2();
			button.VisitModule(((SlideShowHost)this).Session, false);
			return (ByteBuffer)button.RunRequest();
			case 7:
			 DefaultProcessor crosbtn=new DefaultProcessor();
			crosbtn.VisitModule(((SlideShowHost)this).Session, false);
			return (ByteBuffer)crosbtn.CreateResult();
		}
		return null;
	}
	public ItemCollection22 CreateLink(RenderOptions7 elementXML){
		((SlideShowHost)this).PrepareSession(elementXML);
		return((SlideShowHost)this).CreateLinkByKind(elementXML);
	}
	/// <summary>
	/// Supports only codes 1, 2, 3 and 5. Any other code throws, with a message built from the
	/// kind's description and a decoded suffix.
	/// </summary>
	public ItemCollection22 CreateLinkByKind(RenderOptions7 elementXML){
		switch(elementXML.kind.Code){
			default:
			throw (Exception)WrappedException.Unwrap(StringOps.Concat(TextEscaper.DescribeValue(elementXML.kind), StringDecoder2.DecodeString(1579421584)));
			case 1:
			case 2:
			 ScriptContext4 formcheck=new ScriptContext4((string)null, (ByteBuffer)null, (ItemCollection22)null, new OptionalValue<bool>(elementXML.locked, true), new OptionalValue<bool>(elementXML.grouped, true), elementXML.kind);
			if(elementXML.grouped)       ((SlideShowHost)this).Session.BeginGroup();
			((ScriptContext4)formcheck).VisitModule(((SlideShowHost)this).Session, true);
			return (ItemCollection22)formcheck.BuildReport();
			case 3:
			 ExportWriter combox=new ExportWriter((string)null, (ByteBuffer)null, (ItemCollection22)null);
			if(elementXML.grouped)      ((SlideShowHost)this).Session.BeginGroup();
			((ExportWriter)combox).VisitModule(((SlideShowHost)this).Session, true);
			return (ItemCollection22)combox.BuildDocument();
			case 5:
			 PackageDocument acro=new PackageDocument((string)null, (ByteBuffer)null, (ItemCollection22)null);
			((PackageDocument)acro).VisitModule(((SlideShowHost)this).Session, false);
			return (ItemCollection22)acro.BuildPart(elementXML);
		}
	}
	/// <summary>
	/// Counts the layers of the current Session, not the entries in Items.
	/// </summary>
	public int GetItemCount(){
		return ((SlideShowHost)this).Session.GetLayers().Count;
	}
	public GridLayout3 GetItemAt(int i){
		return (GridLayout3)((SlideShowHost)this).Session.GetLayers()[i];
	}
	/// <summary>
	/// Id 454225691 assigns Session, and id 998765274 assigns Items after resolving the value
	/// through DynamicArray; other ids go to the base class.
	/// </summary>
	public override object SetMember(string P_0, int P_1, object value, bool P_3){
		switch(P_1) {
			case 454225691:
			((SlideShowHost)this).Session=(ComponentState)value;
			return value;
			case 998765274:
			((SlideShowHost)this).Items=(DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		}
		return base.SetMember(P_0, P_1, value, P_3);
	}
	/// <summary>
	/// Returns the Session or Items value for their ids and a method binding for each callable id;
	/// unknown ids go to the base class.
	/// </summary>
	public override object GetFlags(string P_0, int P_1, bool P_2, bool P_3, bool P_4){
		switch(P_1) {
			case 110042384:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579420005), 110042384);
			case 184219809:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421383), 184219809);
			case 366303277:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421201), 366303277);
			case 375999422:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421266), 375999422);
			case 454225691:
			return ((SlideShowHost)this).Session;
			case 616100957:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421299), 616100957);
			case 765148024:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421242), 765148024);
			case 909907721:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579419904), 909907721);
			case 998765274:
			return ((SlideShowHost)this).Items;
			case 1336892456:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579419996), 1336892456);
			case 1754505387:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421333), 1754505387);
			case 1825894513:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421372), 1825894513);
			case 1872254895:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421422), 1872254895);
			case 2066601130:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421327), 2066601130);
			case 2138690185:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579420027), 2138690185);
			case 2141338528:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579421261), 2141338528);
		}
		return base.GetFlags(P_0, P_1, P_2, P_3, P_4);
	}
	/// <summary>
	/// Dispatches callable ids to the matching method, reading and casting arguments by position
	/// from P_2; void methods return null. The index for GetItemAt passes through
	/// StringOps.ToInt32.
	/// </summary>
	public override object Invoke(string P_0, int P_1, object[] P_2){
		switch(P_1) {
			case 110042384:
			((SlideShowHost)this).AddItem((ContentPainter2)P_2[0]);
			return null;
			case 184219809:
			return ((SlideShowHost)this).BuildSummary();
			case 366303277:
			return ((SlideShowHost)this).CreateLink((RenderOptions7)P_2[0]);
			case 375999422:
			return ((SlideShowHost)this).GetItemCount();
			case 616100957:
			return ((SlideShowHost)this).CreateLinkByKind((RenderOptions7)P_2[0]);
			case 765148024:
			return ((SlideShowHost)this).CreateElement((RenderOptions7)P_2[0]);
			case 909907721:
			return ((SlideShowHost)this).GetSelf();
			case 1336892456:
			return ((SlideShowHost)this).CreateNode((RenderOptions7)P_2[0]);
			case 1754505387:
			((SlideShowHost)this).AttachHandler((RenderOptions7)P_2[0], (IDocumentBuilder)P_2[1]);
			return null;
			case 1825894513:
			return ((SlideShowHost)this).CreateNodeFromEntry((IResourceSource)P_2[0]);
			case 1872254895:
			((SlideShowHost)this).InitializeFromEntry((IResourceSource)P_2[0]);
			return null;
			case 2066601130:
			((SlideShowHost)this).PrepareSession((RenderOptions7)P_2[0]);
			return null;
			case 2138690185:
			((SlideShowHost)this).AddFromCanvas((IGraphicsCanvas2)P_2[0]);
			return null;
			case 2141338528:
			return ((SlideShowHost)this).GetItemAt(StringOps.ToInt32(P_2[0]));
		}
		return base.Invoke(P_0, P_1, P_2);
	}
	/// <summary>
	/// Appends two decoded entries before the base class adds its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> sInfo){
		sInfo.Add(StringDecoder2.DecodeString(1580720089));
		sInfo.Add(StringDecoder2.DecodeString(1579419944));
		base.SetHandler(sInfo);
	}
}
