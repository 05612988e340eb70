/*
 * Keeps a tree of layout nodes that collect child items and text segments. Each add call walks
 * down the ChildNode chain, so new content lands in the deepest open nested node. AddNode opens a
 * new node below that deepest one, and CommitChildNode appends the current ChildNode to this
 * node's Children. RefreshIndices sorts Children into Pages and Blocks, and GetPages and GetBlocks
 * call it before they return. ToMarkup joins the children's markup and then one record per
 * segment. SetMember, GetMember and InvokeMember let script code reach the same fields and methods
 * by hash.
 */
using System;

internal sealed class LayoutNode : ScriptObject {
public LayoutNode Parent;
public NodeList<object> Segments;
public NodeList<object> Blocks;
public NodeList<object> Pages;
public ITextBuffer Children;
public LayoutNode ChildNode;
public Asset Source;
public LayoutNode(Asset source) {
Initialize(this, source);
}
/// <summary>
/// Starts every list empty and both links null. Children also gets a NodeList, held through its
/// ITextBuffer field.
/// </summary>
protected static void Initialize(LayoutNode node, Asset source) {
node.Pages=new NodeList<object>();
node.Blocks=new NodeList<object>();
node.Children=new NodeList<object>();
node.Segments=new NodeList<object>();
node.Source=source;
node.ChildNode=null;
node.Parent=null;
}
public NodeList<object> GetPages() {
{
// Refreshes before returning so Pages reflects Children, but only the first fill takes effect (see
// RefreshIndices).
this.RefreshIndices();
return(this).Pages;
}
}
public NodeList<object> GetSegments() {
{
return Segments;
}
}
public void AddChild(object item) {
// With a chain A->B->C, A.AddChild(x) passes through B to C, which has no ChildNode and appends x
// to its own Children.
if(ChildNode == null) {
// The append is a dynamic call on Children by name and hash, and its result is discarded.
Runtime2.Ignore(Runtime2.CallMethod(Children, StringTable3.Get(561678044), 1247875546, new object[] {item}));
} else {
ChildNode.AddChild(item);
}
}
public void AddSegment(Segment2 segment) {
if(ChildNode == null) {
// Owner is set at every level before delegating, so the last write, made by the node that stores
// the segment, is the one that remains.
segment.Owner=this;
Segments.Push(segment);
} else {
segment.Owner=ChildNode;
ChildNode.AddSegment(segment);
}
}
public void AddNode(Asset source) {
if(ChildNode == null) {
// Only the deepest node gets the new child. Parent links it back so the chain can be walked
// upward.
ChildNode=new LayoutNode(source);
ChildNode.Parent=this;
} else {
ChildNode.AddNode(source);
}
}
public void CommitChildNode() {
// Adds ChildNode to Children but leaves ChildNode set, so later adds still go down into it.
Runtime2.Ignore(Runtime2.CallMethod(Children, StringTable3.Get(561678044), 1247875546, new object[] {ChildNode} ));
}
public void RefreshIndices() {
// Runs only while both lists are empty. Once either has an entry, items added to Children later
// are not sorted.
if((Blocks).Length>0 || (Pages).Length>0) {
} else {
object item;
int position=0;
// The length is looked up dynamically on Children on every pass.
ITextBuffer children=Children; while(position<((int)Runtime2.GetField(children, StringTable3.Get(561396962), 520590566, true))) {
int index;
object current=children[position];
// Index is the position in Children, not in the target list. For Children [Page, Asset, Page], the
// pages get Index 0 and 2 and the block gets 1. Other item types, including nested LayoutNodes,
// are skipped.
int previous=position++; index=previous;item=current;if (item is Page2) { ((Page2)item).Index=index; Pages.Push(item); } else if (  item is Asset) { ((Asset)item).Index=index; Blocks.Push(item); }}
}
}
public NodeList<object> GetBlocks() {
{
this.RefreshIndices();
return(this).Blocks;
}
}
public string ToMarkup() {
string result=string.Empty;
result=Runtime2.Concat(result, StringTable3.Get(560290327));
// Children are visited in order, and nested LayoutNodes recurse, so the output follows the tree.
// Items of other types add nothing.
Segment2 segment;object item;int childIndex=0;int segmentIndex;double x;double y;ITextBuffer children=Children; while(childIndex < (int)Runtime2.GetField(children, StringTable3.Get(561396962), 520590566, true)) { item=children[childIndex]; childIndex++;
if((item) is Page2)
{
result=Runtime2.Concat(result, ((Page2)item).ToMarkup());
}
else if((item) is Asset)
{
result=Runtime2.Concat(result, ((Asset)item).ToMarkup());
}
else if((item) is LayoutNode)
{
result=Runtime2.Concat(result, ((LayoutNode)item).ToMarkup());
}
}
result=Runtime2.Concat(result, StringTable3.Get(560290503));
result=Runtime2.Concat(result, StringTable3.Get(560290515));
segmentIndex=0; var segments=Segments;while(segmentIndex<segments.Length){ segment=(Segment2)segments[segmentIndex];++segmentIndex;
x=0;
y=0;
// A zero or positive delta picks the End coordinate and a negative one picks Start. For example,
// DeltaY 2 uses EndY and DeltaY -1 uses StartY.
if(segment.DeltaY>=0)
{
y=segment.EndY;
}
else
{
y=segment.StartY;
}
if(segment.DeltaX>=0)
{
x=segment.EndX;
}
else
{
x=segment.StartX;
}
// Each record is x, y, text, DeltaX and DeltaY, joined by one repeated separator between fixed
// opening and closing strings.
result=Runtime2.Concat(result, Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(Runtime2.Concat(StringTable3.Get(560290492), Runtime2.Stringify(x)), StringTable3.Get(561274767)), Runtime2.Stringify(y)), StringTable3.Get(561274767)), segment.Text), StringTable3.Get(561274767)), Runtime2.Stringify(segment.DeltaX)), StringTable3.Get(561274767)), Runtime2.Stringify(segment.DeltaY)), StringTable3.Get(560290447)));
}
result=Runtime2.Concat(result, StringTable3.Get(560290462));
return result;
}
public void ResetPages() {
// Sentinel.Instance is created on first use and reused as the argument to Reset.
Pages.Reset(((Sentinel.Instance)== null) ? (((Sentinel.Instance)=new Sentinel())) : Sentinel.Instance);
}
public override object SetMember(string name, int hash, object value, bool handleProperties) {
switch(hash) {
// List fields are rebuilt from the incoming buffer, and other fields are cast directly, so a value
// of the wrong type throws. Unmatched hashes go to the base class.
case 2060351139: Pages=(NodeList<object>)NodeList<object>.FromBuffer<object>((ITextBuffer)value); return value;
case 1029114670: Blocks=(NodeList<object>)NodeList<object>.FromBuffer<object>((ITextBuffer)value); return value;
case 2123518136: Segments=(NodeList<object>)NodeList<object>.FromBuffer<object>((ITextBuffer)value); return value;
case 408789822: ChildNode=(LayoutNode)value; return value;
case 63190583: Children=(ITextBuffer)value; return value;
case 571636042: Parent=(LayoutNode)value; return value;
case 891632584: Source=(Asset)value; return value;
}
return base.SetMember(name, hash, value, handleProperties);
}
public override object GetMember(string name, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
switch(hash) {
// Most method hashes return a MemberInfo bound to this node. The three getter hashes call the
// getter at once, so reading pages or blocks refreshes the indices.
case 918963578: return new MemberInfo(this, StringTable3.Get(560290566), 918963578);
case 337445660: return new MemberInfo(this, StringTable3.Get(560290358), 337445660);
case 2060351139: return Pages;
case 1029114670: return Blocks;
case 2123518136: return Segments;
case 408789822: return ChildNode;
case 63190583: return Children;
case 571636042: return Parent;
case 891632584: return Source;
case 480335491: return GetPages();
case 598619297: return new MemberInfo(this, StringTable3.Get(560290790), 598619297);
case 858178776: return GetSegments();
case 1843321499: return new MemberInfo(this, StringTable3.Get(560290583), 1843321499);
case 1350859534: return GetBlocks();
case 2028229477: return new MemberInfo(this, StringTable3.Get(560290661), 2028229477);
case 1537251059: return new MemberInfo(this, StringTable3.Get(560290619), 1537251059);
case 1577396826: return new MemberInfo(this, StringTable3.Get(560290801), 1577396826);
case 1223912842: return new MemberInfo(this, StringTable3.Get(560290625), 1223912842);
case 1911659351: return new MemberInfo(this, StringTable3.Get(560290605), 1911659351);
case 338548581: return new MemberInfo(this, StringTable3.Get(560290673), 338548581);
}
return base.GetMember(name, hash, throwErrors, isCheck, handleProperties);
}
public override object InvokeMember(string name, int hash, object[] args) {
switch(hash) {
// Arguments are read by position and cast, so a missing argument or a wrong type throws.
case 1843321499: AddChild(args[0]); return null;
case 918963578: AddSegment((Segment2)args[0]); return null;
case 337445660: return ToMarkup();
case 1537251059: AddNode((Asset)args[0]); return null;
case 1911659351: CommitChildNode(); return null;
case 1223912842: RefreshIndices(); return null;
case 338548581: return GetBlocks();
case 2028229477: ResetPages(); return null;
case 1577396826: return GetPages();
case 598619297: return GetSegments();
}
return base.InvokeMember(name, hash, args);
}
public override void GetFieldNames(NodeList<string> names) {
// Pushes this class's names before the base class adds its own.
names.Push(StringTable3.Get(560290781));
names.Push(StringTable3.Get(560290732));
names.Push(StringTable3.Get(561142982));
names.Push(StringTable3.Get(560290745));
names.Push(StringTable3.Get(560290697));
names.Push(StringTable3.Get(561142897));
names.Push(StringTable3.Get(561105801));
names.Push(StringTable3.Get(560290717));
names.Push(StringTable3.Get(560290704));
names.Push(StringTable3.Get(560290912));
base.GetFieldNames(names);
}
}
