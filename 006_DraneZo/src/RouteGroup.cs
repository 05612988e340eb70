/*
 * Groups word boxes into one band and tracks its bounds, its neighbours and an ordered list of
 * chart-node stops. FromSegment seeds a group from one word, and ExtendWith then grows Left and
 * XMin and tightens Top and Bottom as more words join. AddStop, InsertStopAt and InsertStop place
 * nodes in Stops, and UpdateExtremes tracks the highest-Top and lowest-Bottom nodes. MergeInto and
 * TransferTo move words, stops and bounds into another group and then splice that group into the
 * PreviousGroup/NextGroup chain. The final overrides read, write and invoke fields and methods by
 * integer key.
 */
using System;
internal sealed class RouteGroup : PdfDictionaryHolder
{
public bool IsAnchored;
public bool IsLocked;
public GridLayout3 RouteSettings;
public Command ParentTrack;
/// <summary>
/// Gap to the group above, set in FromSegment as that group's Bottom minus this Top: a previous
/// Bottom of 100 and a Top of 88 give 12. ComputeExtraSpan adds all or half of it.
/// </summary>
public double LeadDistance;
/// <summary>
/// Added twice by ComputeExtraSpan, once for each side of the band.
/// </summary>
public int Padding;
public RouteGroup PreviousGroup;
public RouteGroup NextGroup;
public int Weight;
public bool IsStartLocked;
public bool HasSpan;
public bool IsCollapsed;
/// <summary>
/// Each entry is cast to ChartNode on read; InsertStop links neighbours through Parent and Child.
/// </summary>
public DynamicArray<object> Stops;
public int Rank;
public bool IsForced;
/// <summary>
/// Only UpdateExtremes, Initialize and SetMember write the two extremes, so a stop removed from
/// Stops can still be held here.
/// </summary>
public ChartNode LatestStop;
public ChartNode EarliestStop;
public bool IsDirty;
/// <summary>
/// Lowest bottom seen so far, pulled down further by a synthetic word's owner Bottom.
/// </summary>
public double MinimumTime;
public int Level;
/// <summary>
/// Passes Handle3.None to the base and then resets all state through Initialize.
/// </summary>
public RouteGroup(GridLayout3 layout)
:base(Handle3.None){Initialize(this,layout);}
/// <summary>
/// Static so that a derived constructor can run the same reset. Stops must be non-null before any
/// stop method runs. Rank, LeadDistance, MinimumTime and IsForced are not touched here.
/// </summary>
protected static void Initialize(RouteGroup group,GridLayout3 layout){
group.Level=0;PdfDictionaryHolder.InitializeCollection(group);group.RouteSettings=layout;group.ParentTrack=null;group.Padding=0;group.IsCollapsed=false;group.IsAnchored=false;group.PreviousGroup=null;
group.NextGroup=null;group.IsLocked=false;group.Stops=new DynamicArray<object>();group.IsStartLocked=false;group.HasSpan=false;group.LatestStop=null;group.EarliestStop=null;group.Weight=0;
group.IsDirty=false;
}
public static RouteGroup FromSegment(WordBox word,GridLayout3 layout){
RouteGroup group=new RouteGroup(layout);
// A blank word with a zero count index pulls Bottom down by at most Cluster.Tolerance: Top 50,
// Bottom 30 and a tolerance of 5 give a Bottom of 45.
group.Top=word.Top;if(word.IsBlank()&&word.GetCountIndex().GetValue()==0){group.Bottom=Math.Max(word.Top-Cluster.Tolerance,word.Bottom);}else{group.Bottom=word.Bottom;}
// The last entry of layout.Groups is read as the group directly above; with no groups yet,
// LeadDistance is zero.
group.Left=word.Left;group.XMin=word.XMin;group.MinimumTime=group.Bottom;if(word.IsSynthetic){group.MinimumTime=Math.Min(group.Bottom,word.Owner.Bottom);}if(layout.Groups.Count==0){group.LeadDistance=0;}else{group.LeadDistance=((RouteGroup)layout.Groups[layout.Groups.Count-1]).Bottom-group.Top;}
// IsStartLocked needs a synthetic word whose owner is neither leading nor trailing, while HasSpan
// is set for any synthetic word.
if(word.IsSynthetic&&!word.Owner.IsLeading&&!word.Owner.IsTrailing){group.IsStartLocked=true;}if(word.IsSynthetic){group.HasSpan=true;}group.Items.Add(word);word.SetIndex(unchecked(layout.Groups.Count-1));
return group;
}
/// <summary>
/// True only for a stop with exactly one item, a styled first node and no Child. TryInsertBefore
/// merges such a stop instead of inserting it.
/// </summary>
public static bool IsTerminalStop(ChartNode node){
return node.Items.Count==1&&node.GetFirstNode().HasStyle()&&node.Child==null;
}
/// <summary>
/// The upper value comes from LowerAnchor if present, else Top, and the lower value from
/// UpperAnchor if present, else Bottom. With no anchors, Top 80 and Bottom 60 give a slack of 20.
/// </summary>
public double GetSlack(){double upper;if(HasLowerAnchor()){upper=LowerAnchor.MaxValue;}else{upper=Top;}
return upper-(HasUpperAnchor()?UpperAnchor.MaxValue:Bottom);
}
public double GetMinimumTime(){
return MinimumTime;
}
public void SetForced(bool forced){
IsForced=forced;
}
/// <summary>
/// A forced group always reports segments. An unforced group does so only while it has no stops.
/// </summary>
public bool HasSegments(){
return IsForced||GetStops().Count==0;
}
/// <summary>
/// Skips group-head nodes made by InsertStop and returns null when every stop is a head or the list
/// is empty.
/// </summary>
public ChartNode FirstRealStop(){
int index=0;DynamicArray<object> stops=GetStops();while(index<stops.Count){ChartNode node=(ChartNode)stops[index];index++;if(!node.IsGroupHead){return node;}
}return null;
}
/// <summary>
/// Builds a group-head stop that spans the group's Top and Bottom and sits horizontally at the mean
/// of the arc's angles. The neighbours are read before InsertStopAt shifts the list. Inserting at 2
/// into four stops makes old [1] the Parent and old [2] the Child, and old [2] moves to index 3.
/// </summary>
public ChartNode InsertStop(ArcSegment arc,int index){
ChartNode node=new ChartNode();node.IsGroupHead=true;node.Position=index;node.Top=Top;node.Bottom=Bottom;node.Left=PixelMath.Average(arc.StartAngle,arc.EndAngle);node.XMin=node.Left;node.SlotB=node.Position;node.SlotA=0;
if(index>0){node.Parent=(ChartNode)GetStops()[unchecked(index-1)];((ChartNode)GetStops()[unchecked(index-1)]).Child=node;}
if(index<GetStops().Count){node.Child=(ChartNode)GetStops()[index];((ChartNode)GetStops()[index]).Parent=node;}InsertStopAt(index,node);
return node;
}
/// <summary>
/// Left only shrinks and XMin only grows. A blank word with a zero count index widens the band but
/// leaves Top and Bottom unchanged.
/// </summary>
public void ExtendWith(WordBox word){
Left=Math.Min(Left,word.Left);XMin=Math.Max(XMin,word.XMin);if(!word.IsBlank()||word.GetCountIndex().GetValue()!=0){
Top=Math.Max(Top,word.Top);Bottom=Math.Min(Bottom,word.Bottom);
}if(word.IsSynthetic){MinimumTime=Math.Min(Bottom,word.Owner.Bottom);}else{MinimumTime=Math.Min(Bottom,MinimumTime);}
}
/// <summary>
/// Appends every word to target without checking for duplicates; this group keeps its own items.
/// </summary>
public void CopySegmentsTo(RouteGroup target){
int index=0;DynamicArray<object> items=Items;while(index<items.Count){WordBox word=(WordBox)items[index];index++;target.Items.Add(word);}
}
/// <summary>
/// Stops are paired by position, so target needs at least as many stops as this group. When both
/// stops of a pair have Bars, they are concatenated, pruned and re-solved with mode and strategy.
/// When only the source has Bars, target adopts that node's Bars and Entries as they are. Bounds
/// and chain links are copied last.
/// </summary>
public void MergeInto(RouteGroup target,int mode,Strategy strategy){
CopySegmentsTo(target);ChartNode targetNode=null;ChartNode sourceNode;int index=0;
DynamicArray<object> stops=GetStops();while(index<stops.Count){int current=index++;sourceNode=(ChartNode)stops[current];
targetNode=(ChartNode)target.GetStops()[current];targetNode.MergeInto(sourceNode,new OptionalValue<bool>(false,true));
if(targetNode.Bars!=null&&sourceNode.Bars!=null){targetNode.Bars.Concat(sourceNode.Bars);targetNode.RemoveEmptyNodes();RunLayoutSolver.Solve(targetNode,mode,strategy);}
if(sourceNode.Bars!=null&&targetNode.Bars==null){targetNode.Bars=sourceNode.Bars;targetNode.Entries=sourceNode.Entries;}
}CopyBoundsTo(target);
}
/// <summary>
/// Takes the union of the two bounds and hands this group's successor to target. For A→B→C, calling
/// B.CopyBoundsTo(A) leaves A.NextGroup as C and C.PreviousGroup as A.
/// </summary>
public void CopyBoundsTo(RouteGroup target){
target.Top=Math.Max(target.Top,Top);target.Bottom=Math.Min(target.Bottom,Bottom);target.Left=Math.Min(target.Left,Left);target.XMin=Math.Max(target.XMin,XMin);target.NextGroup=NextGroup;
if(target.NextGroup!=null){target.NextGroup.PreviousGroup=target;}
}
/// <summary>
/// Target's anchors are cleared before any stops move. Stops move only when attachStops is true.
/// </summary>
public void TransferTo(RouteGroup target,bool attachStops){
CopySegmentsTo(target);target.UpperAnchor=null;target.LowerAnchor=null;if(attachStops){AttachStops(target);}CopyBoundsTo(target);
}
/// <summary>
/// Each stop gets three chances in order: merge into a separated target stop, insert before the
/// first target stop to its right, or append at the end.
/// </summary>
public void AttachStops(RouteGroup target){
int index=0;DynamicArray<object> stops=GetStops();while(index<stops.Count){ChartNode node=(ChartNode)stops[index];index++;bool attached=false;
attached=TryAttachToSegment(target,node);if(!attached){attached=TryInsertBefore(target,node);}if(!attached){AddStopAtEnd(target,node);}
}
}
public bool TryAttachToSegment(RouteGroup target,ChartNode node){
int index=0;DynamicArray<object> stops=target.GetStops();while(index<stops.Count){ChartNode candidate=(ChartNode)stops[index];index++;
// The first candidate that the node is separated from absorbs the node. Extremes are then
// re-evaluated against the candidate, not against the absorbed node.
if(node.IsSeparatedFrom(candidate)){candidate.MergeInto(node,new OptionalValue<bool>(false,true));UpdateExtremes(candidate);return true;}}
return false;
}
public bool PrecedingIsPassable(ChartNode node){
return node.Parent!=null&&node.Parent.GetFirstNode().HasStyle();
}
public bool TryInsertBefore(RouteGroup target,ChartNode node){
int position=0;int index=0;DynamicArray<object> stops=target.GetStops();
// Position counts the candidates skipped, so the node lands at the index of the first stop whose
// Left exceeds the node's XMin. A terminal stop is merged into that stop instead of being
// inserted.
while(index<stops.Count){ChartNode candidate=(ChartNode)stops[index];index++;if(candidate.Left>node.XMin){if(!IsTerminalStop(node)){target.InsertStopAt(position,node);}else{candidate.MergeInto(node,new OptionalValue<bool>(false,true));UpdateExtremes(candidate);}
node.SetLayout(target);return true;}position++;}
// Returns false when no target stop lies to the right, which sends AttachStops on to AddStopAtEnd.
return false;
}
public void AddStopAtEnd(RouteGroup target,ChartNode node){
target.AddStop(node);
}
/// <summary>
/// Only the first stop is consulted; with no stops this returns false.
/// </summary>
public override bool HasUpperSpacer(){
return GetStops().Count!=0&&((ChartNode)GetStops()[0]).HasUpperSpacer();
}
/// <summary>
/// Same rule as HasUpperSpacer, but for the lower spacer.
/// </summary>
public override bool HasLowerSpacer(){
return GetStops().Count!=0&&((ChartNode)GetStops()[0]).HasLowerSpacer();
}
public bool IsFirstGroup(){
return PreviousGroup==null;
}
public bool IsLastGroup(){
return NextGroup==null;
}
/// <summary>
/// Compares by reference, so ParentTrack must be set before this is called.
/// </summary>
public bool IsParentsHead(){
return ParentTrack.GetHead()==this;
}
public bool IsParentsTail(){
return ParentTrack.GetTail()==this;
}
/// <summary>
/// Unlike GetFirstBounds, this has no empty check, so the group must have at least one stop.
/// </summary>
public ChartNode GetFirstStop(){
return (ChartNode)GetStops()[0];
}
public ChartNode GetLastStop(){
return (ChartNode)GetStops()[unchecked(GetStops().Count-1)];
}
public WordBox GetFirstSegment(){
return (WordBox)Items[0];
}
public WordBox GetLastSegment(){
return (WordBox)Items[unchecked(Items.Count-1)];
}
public DisplaySettings GetFirstBounds(){
// An empty group yields null, not an index error.
if(Stops.Count<=0){return null;}
return ((ChartNode)Stops[0]).StartBounds;
}
public DisplaySettings GetLastBounds(){
if(Stops.Count<=0){return null;}
return GetLastStop().EndBounds;
}
/// <summary>
/// Sets the stop's layout and updates the extremes before appending, then returns the new index
/// from Stops.Add.
/// </summary>
public int AddStop(ChartNode node){
node.SetLayout(this);UpdateExtremes(node);int index=Stops.Add(node);
return index;
}
public void UpdateExtremes(ChartNode node){
// Comparisons are strict, so on ties the earlier stop is kept. A node with Top 40 replaces a
// LatestStop with Top 35 but not one with Top 40.
if(LatestStop==null){LatestStop=node;}else{if(node.Top>LatestStop.Top){LatestStop=node;}}if(EarliestStop==null){EarliestStop=node;}else{if(node.Bottom<EarliestStop.Bottom){EarliestStop=node;}}
}
public void InsertStopAt(int index,ChartNode node){
// Level is set to the insertion index only for this node. Stops shifted to later indices keep
// their old Level.
node.SetLayout(this);node.Level=index;UpdateExtremes(node);Stops.Insert(index,node);
}
public int GetRank(){
return Rank;
}
public int SetRank(int rank){
Rank=rank;return rank;
}
/// <summary>
/// Counts stops that are not group heads, the same rule FirstRealStop uses.
/// </summary>
public int CountRealStops(){
int count=0;int index=0;DynamicArray<object> stops=Stops;
while(index<stops.Count){ChartNode node=(ChartNode)stops[index];index++;if(!node.IsGroupHead){count++;}}
return count;
}
public DynamicArray<object> GetStops(){
return Stops;
}
public bool CanPrecede(WordBox word){
if(word==null){return false;}
double height=Height();if(height>word.Height()){return false;}
Height();word.Height();
return false;
}
public bool HasMoreStopsThan(int count){
return Stops.Count>count;
}
/// <summary>
/// Measures a run of stops from start whose gaps to the next stop stay within 5 percent of a
/// reference gap. The run ends at any stop that fails the checks on the next lines, at the last
/// stop, or at a gap above six line heights. The first gap sets the reference; each later matching
/// gap adds one, and a nonzero count gets one more at the end. Gaps of 10, 10.2 and 10.3 give a
/// count of 2 and then a result of 3, while a single pair returns 0.
/// </summary>
public int CountMergeableRun(int start){
ChartNode node=null;double gap;int count;ChartNode next=null;gap=0;int index;double reference=0;count=0;int position;bool keepReference=true;
position=start;int total=GetStops().Count;while(position<total){index=position++;node=(ChartNode)GetStops()[index];
if(node.HasLowerSpacer()||!node.GetCountIndex().IsRegular()||node.HasOpenNode()||node.HasSingleNodeFlag()||node.IsGroupHead||index>=GetStops().Count-1){break;}
next=(ChartNode)GetStops()[index+1];if(!next.GetCountIndex().IsContinuation()){break;}gap=node.CombinedHeight(next);
// Once a last node that starts a line is seen, its scaled average width is added to the gap. From
// then on the reference follows each accepted gap instead of staying at the first.
if(node.GetLastNode().GetIsFirstInLine()){gap+=SegmentLayout.ScaleByRatio(node.GetLastNode().GetAverageWidth());keepReference=false;}
next.GetFirstNode().GetIsFirstInLine();if(gap>node.GetLineHeight()*6){break;}
if(index==start){reference=gap;}else{if(!PixelMath.IsWithinPercent(reference,gap,5)){break;}++count;if(!keepReference){reference=gap;}}}
if(count>0){++count;}
return count;
}
/// <summary>
/// Concatenates the text of each stop, or the text of each word when there are no stops, with each
/// piece followed by the same decoded separator. Unless textOnly is true, labelled Left, XMin, Top
/// and Bottom values are appended.
/// </summary>
public string BuildKey(OptionalValue<bool> textOnly){
string key=string.Empty;int stopIndex;
DynamicArray<object> stops;int wordIndex;DynamicArray<object> words;if(Stops.Count!=0){stopIndex=0;stops=Stops;while(stopIndex<stops.Count){ChartNode node=(ChartNode)stops[stopIndex];stopIndex++;
key=StringOps.Concat(key,StringOps.Concat(node.GetContentText(),StringDecoder2.GetString(1580589739)));}}
else{wordIndex=0;words=Items;while(wordIndex<words.Count){WordBox word=(WordBox)words[wordIndex];wordIndex++;
key=StringOps.Concat(key,StringOps.Concat(word.GetText(),StringDecoder2.GetString(1580589739)));}}
if(textOnly.HasValue&&StringOps.AreEqual(textOnly.ValueOrNull(),true)){return key;}
key=StringOps.Concat(key,StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579441268),StringOps.ToText(Left)),StringDecoder2.GetString(1579441167)),StringOps.ToText(XMin)),StringDecoder2.GetString(1579441158)),StringOps.ToText(Top)),StringDecoder2.GetString(1579441177)),StringOps.ToText(Bottom)));
return key;
}
/// <summary>
/// Joins the content text of at most the first three stops, with no separator between them.
/// </summary>
public string BuildShortKey(){string key=string.Empty;int remaining=3;int index=0;
DynamicArray<object> stops=Stops;while(index<stops.Count){ChartNode node=(ChartNode)stops[index];index++;key=StringOps.Concat(key,node.GetContentText());
--remaining;if(remaining==0){break;}}
return key;
}
/// <summary>
/// Extra height is added only when the group has stops and is not forced. Before a group above that
/// has stops, it is all of LeadDistance when that group's EarliestStop fill identity is 6,
/// otherwise half. The group below contributes according to its LatestStop identity, and the last
/// group adds half of LeadDistance. Height 20.4, extra 6 and Padding 2 give floor(26.4) + 4 + 1 =
/// 31.
/// </summary>
public int ComputeExtraSpan(){
double extra=0;if(!HasSegments()){if(ReferenceEquals(LatestStop.FillStyle,ProviderRegistry3.FourthProvider)&&!HasLowerAnchor()&&!IsFirstGroup()&&!PreviousGroup.HasSegments()){
if(PreviousGroup.EarliestStop.FillStyle.Identity==6){extra+=LeadDistance;}else{extra+=LeadDistance/2;}}if(ReferenceEquals(EarliestStop.FillStyle,ProviderRegistry3.FourthProvider)){if(!IsLastGroup()){if(!HasUpperAnchor()&&!NextGroup.HasSegments()){
switch(NextGroup.LatestStop.FillStyle.Identity){case 3:extra+=NextGroup.LeadDistance/2;break;case 5:extra+=LeadDistance;break;default:break;}}}else{if(!HasUpperAnchor()){extra+=LeadDistance/2;}}}}
// Used only when no lead-based extra applied: an anchored group then takes the Floor of its first
// stop's first entry.
if(extra==0&&IsAnchored&&GetFirstStop().Entries.Count>0){extra=GetFirstStop().GetFirstEntry().Floor;}
return((int)Math.Floor(Height()+extra))+Padding*2+1;
}
/// <summary>
/// Numeric writes by key. Two keys set Rank, one directly and one through SetRank. Each write
/// returns the value it was given, and unknown keys go to the base.
/// </summary>
public override double GetDoubleWithFlag(string name,int key,double value,bool flag){
switch(key){case 1108154633:Level=(int)value;return value;case 1433132226:MinimumTime=value;return value;case 116883706:Rank=(int)value;
return value;case 1414047962:SetRank((int)value);return value;case 1853678556:Weight=(int)value;return value;case 1895036183:Padding=(int)value;
return value;case 269704935:LeadDistance=value;return value;default:return base.GetDoubleWithFlag(name,key,value,flag);}
}
/// <summary>
/// Untyped writes by key, with each value converted to the field's type. Replacing Stops here
/// leaves LatestStop and EarliestStop as they were.
/// </summary>
public override object SetMember(string name,int key,object value,bool flag){switch(key){
case 1108154633:Level=StringOps.ToInt(value);return value;case 1433132226:MinimumTime=(double)StringOps.ToNumber(value);return value;case 343239919:IsDirty=StringOps.ToBool(value);return value;
case 492145229:EarliestStop=(ChartNode)value;return value;case 807357111:LatestStop=(ChartNode)value;return value;case 207609411:IsForced=StringOps.ToBool(value);return value;case 116883706:
Rank=StringOps.ToInt(value);return value;case 1136675985:Stops=(DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);return value;case 2024628727:IsCollapsed=StringOps.ToBool(value);
return value;case 1414047962:SetRank(StringOps.ToInt(value));return value;case 594748865:HasSpan=StringOps.ToBool(value);return value;case 658500337:IsStartLocked=StringOps.ToBool(value);
return value;case 1853678556:Weight=StringOps.ToInt(value);return value;case 173134521:NextGroup=(RouteGroup)value;return value;case 1781384696:PreviousGroup=(RouteGroup)value;return value;
case 1895036183:Padding=StringOps.ToInt(value);return value;case 269704935:LeadDistance=(double)StringOps.ToNumber(value);return value;case 891511447:ParentTrack=(Command)value;return value;
case 859090836:RouteSettings=(GridLayout3)value;return value;case 1504773667:IsLocked=StringOps.ToBool(value);return value;case 1608599866:IsAnchored=StringOps.ToBool(value);return value;
default:return base.SetMember(name,key,value,flag);}
}
/// <summary>
/// Fields and computed results come back directly. A method key returns a TargetMethodBinding that
/// carries the same key, which Invoke later dispatches on.
/// </summary>
public override object GetFlags(string name,int key,bool first,bool second,bool computed){
switch(key){
case 74831868:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441755),74831868);
case 79389676:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441776),79389676);
case 85512599:return new TargetMethodBinding(this,StringDecoder2.GetString(1579447042),85512599);
case 92683961:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441699),92683961);
case 145030822:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441883),145030822);case 116883706:return Rank;
case 150258088:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441407),150258088);case 207609411:return IsForced;
case 173134521:return NextGroup;case 272147634:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441214),272147634);
case 446109896:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441298),446109896);case 269634495:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442055),269634495);case 221081545:
return new TargetMethodBinding(this,StringDecoder2.GetString(1579441714),221081545);case 426287638:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441826),426287638);case 458969515:return new TargetMethodBinding(this,StringDecoder2.GetString(1579440465),458969515);
case 343239919:return IsDirty;case 442400210:return GetFirstStop();case 269704935:return LeadDistance;
case 946786476:return new TargetMethodBinding(this,StringDecoder2.GetString(1580888417),946786476);
case 1108154633:return Level;case 564590581:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441314),564590581);case 665330043:return new TargetMethodBinding(this,StringDecoder2.GetString(1580460913),665330043);
case 807394259:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442147),807394259);case 688045771:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442099),688045771);case 942568103:return new TargetMethodBinding(this,StringDecoder2.GetString(1579440504),942568103);
case 492145229:return EarliestStop;case 807357111:return LatestStop;case 479498718:return GetSlack();case 594748865:
return HasSpan;case 658500337:return IsStartLocked;case 783808312:return GetLastStop();case 829544700:return IsParentsTail();
case 914215542:return IsParentsHead();case 580039540:return IsFirstGroup();case 891511447:return ParentTrack;
case 859090836:return RouteSettings;
case 1351559943:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441171),1351559943);case 1489507425:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441354),1489507425);case 1320687343:
return new TargetMethodBinding(this,StringDecoder2.GetString(1579441288),1320687343);case 1689260029:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441987),1689260029);case 1514342641:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442029),1514342641);
case 1584086945:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442047),1584086945);case 2113561699:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441949),2113561699);case 1430088946:
return new TargetMethodBinding(this,StringDecoder2.GetString(1579441939),1430088946);case 1872585865:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441982),1872585865);case 1546167535:return new TargetMethodBinding(this,StringDecoder2.GetString(1579439443),1546167535);
case 1913691991:return new TargetMethodBinding(this,StringDecoder2.GetString(1579448475),1913691991);case 1674685249:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442122),1674685249);case 1539461545:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442135),1539461545);
case 1451697975:return new TargetMethodBinding(this,StringDecoder2.GetString(1579442090),1451697975);case 2078415748:return new TargetMethodBinding(this,StringDecoder2.GetString(1579447120),2078415748);case 1777436310:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441764),1777436310);
case 1204790228:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441687),1204790228);case 2126449235:return new TargetMethodBinding(this,StringDecoder2.GetString(1579438930),2126449235);case 1366683430:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441916),1366683430);
case 1836460274:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441797),1836460274);case 1717602485:return new TargetMethodBinding(this,StringDecoder2.GetString(1579441809),1717602485);case 1605068346:return new TargetMethodBinding(this,StringDecoder2.GetString(1579425480),1605068346);
case 1779985734:return new TargetMethodBinding(this,StringDecoder2.GetString(1579440455),1779985734);case 2143383778:return GetMinimumTime();case 1433132226:
return MinimumTime;case 1136675985:return Stops;case 2024628727:return IsCollapsed;case 1414047962:return GetRank();
case 1853678556:return Weight;case 1781384696:return PreviousGroup;case 1468643430:return GetLastSegment();case 1805685760:
return GetFirstSegment();case 1374173870:return IsLastGroup();case 1895036183:return Padding;case 1504773667:
return computed?HasSegments():IsLocked;case 1608599866:return IsAnchored;case 1458420849:return GetStops();
default:return base.GetFlags(name,key,first,second,computed);}
}
/// <summary>
/// Same keys as GetFlags, limited to numeric members, with slack and minimum time computed on each
/// read.
/// </summary>
public override double GetNumberWithFlags(string name,int key,bool first,bool second){
switch(key){case 116883706:return Rank;case 269704935:return LeadDistance;
case 1108154633:return Level;case 479498718:return GetSlack();
case 2143383778:return GetMinimumTime();case 1433132226:return MinimumTime;case 1414047962:
return GetRank();case 1853678556:return Weight;case 1895036183:return Padding;
default:return base.GetNumberWithFlags(name,key,first,second);}
}
/// <summary>
/// Arguments are cast by position. Void methods return null, and two keys hand the call on to
/// StringOps.InvokeDynamic.
/// </summary>
public override object Invoke(string name,int key,object[] args){
switch(key){
case 74831868:AddStopAtEnd((RouteGroup)args[0],(ChartNode)args[1]);return null;
case 79389676:return PrecedingIsPassable((ChartNode)args[0]);
case 85512599:return StringOps.InvokeDynamic(this,name,args);
case 92683961:AttachStops((RouteGroup)args[0]);return null;
case 145030822:MergeInto((RouteGroup)args[0],StringOps.ToInt(args[1]),(Strategy)args[2]);return null;
case 150258088:return HasMoreStopsThan(StringOps.ToInt(args[0]));case 221081545:CopyBoundsTo((RouteGroup)args[0]);
return null;case 272147634:return BuildShortKey();case 269634495:
return IsParentsHead();case 426287638:return FirstRealStop();
case 946786476:return BuildKey(OptionalValue<object>.FromObjectAs<bool>(args.Length!=0?args[0]:null));
case 1320687343:return CanPrecede((WordBox)args[0]);case 446109896:return GetStops();case 564590581:
return CountRealStops();case 665330043:InsertStopAt(StringOps.ToInt(args[0]),(ChartNode)args[1]);return null;case 807394259:
return IsParentsTail();case 688045771:return IsFirstGroup();case 1204790228:return TryAttachToSegment((RouteGroup)args[0],(ChartNode)args[1]);
case 458969515:return GetMinimumTime();case 942568103:return GetSlack();
case 2078415748:return StringOps.InvokeDynamic(this,name,args);case 1351559943:
return ComputeExtraSpan();case 1489507425:return CountMergeableRun(StringOps.ToInt(args[0]));case 1689260029:return SetRank(StringOps.ToInt(args[0]));
case 1514342641:return GetRank();case 1584086945:UpdateExtremes((ChartNode)args[0]);return null;case 2113561699:return AddStop((ChartNode)args[0]);
case 1430088946:return GetLastBounds();case 1872585865:return GetFirstBounds();case 1546167535:return GetLastSegment();
case 1913691991:return GetFirstSegment();case 1674685249:return GetLastStop();case 1539461545:return GetFirstStop();
case 1451697975:return IsLastGroup();case 1777436310:return TryInsertBefore((RouteGroup)args[0],(ChartNode)args[1]);case 2126449235:TransferTo((RouteGroup)args[0],StringOps.ToBool(args[1]));return null;
case 1366683430:CopySegmentsTo((RouteGroup)args[0]);return null;case 1836460274:ExtendWith((WordBox)args[0]);return null;
case 1717602485:return InsertStop((ArcSegment)args[0],StringOps.ToInt(args[1]));case 1605068346:return HasSegments();case 1779985734:SetForced(StringOps.ToBool(args[0]));
return null;default:return base.Invoke(name,key,args);}
}
/// <summary>
/// Appends this class's member names and then lets the base add its own.
/// </summary>
public override void SetHandler(DynamicArray<string> names){
names.Add(StringDecoder2.GetString(1579440387));names.Add(StringDecoder2.GetString(1579440427));names.Add(StringDecoder2.GetString(1579440438));names.Add(StringDecoder2.GetString(1579440605));
names.Add(StringDecoder2.GetString(1579440637));names.Add(StringDecoder2.GetString(1579440524));names.Add(StringDecoder2.GetString(1579425111));names.Add(StringDecoder2.GetString(1579440514));names.Add(StringDecoder2.GetString(1580460925));
names.Add(StringDecoder2.GetString(1579440528));names.Add(StringDecoder2.GetString(1579440569));names.Add(StringDecoder2.GetString(1579440196));names.Add(StringDecoder2.GetString(1579440218));names.Add(StringDecoder2.GetString(1579444693));
names.Add(StringDecoder2.GetString(1579440235));names.Add(StringDecoder2.GetString(1579440250));names.Add(StringDecoder2.GetString(1579440139));names.Add(StringDecoder2.GetString(1579439643));names.Add(StringDecoder2.GetString(1579448944));
names.Add(StringDecoder2.GetString(1579440152));names.Add(StringDecoder2.GetString(1579440169));names.Add(StringDecoder2.GetString(1579440185));names.Add(StringDecoder2.GetString(1579440321));names.Add(StringDecoder2.GetString(1579440360));
names.Add(StringDecoder2.GetString(1579440373));names.Add(StringDecoder2.GetString(1579440257));names.Add(StringDecoder2.GetString(1579449730));names.Add(StringDecoder2.GetString(1579439902));names.Add(StringDecoder2.GetString(1579440274));
names.Add(StringDecoder2.GetString(1579424177));names.Add(StringDecoder2.GetString(1579439779));names.Add(StringDecoder2.GetString(1579440319));base.SetHandler(names);
}
}
