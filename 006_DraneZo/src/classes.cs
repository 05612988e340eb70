/*
 * Fits chart nodes against nearby candidates and builds document-tree nodes from parsed text
 * content. For a chart node, ResetAndSolve clears the node's four edges, then asks the layout's
 * TrajectoryMerger for candidates on each side and stores the chosen one in a DisplaySettings
 * edge. The order of these steps matters: the later searches read edges and layout bounds that the
 * earlier steps set. ResolveRowConflicts and ApplyGroups then lift edges that all stops agree on
 * up to commands and groups, and settle clashes between adjacent rows. The smaller classes cover
 * dynamic display text, a labelled target parsed from a map, element conversion and a bookmark
 * record.
 */
using System;

#region classes
#region LayoutSolver
internal sealed class LayoutSolver : DynamicMemberBase
{
/// <summary>
/// Vertical margin, in the same units as YMin, kept clear at both ends of the search band in
/// SolveLeftEdge. It is public, static and writable, so a change affects every later solve.
/// </summary>
public static int Padding;
static LayoutSolver()
{
Padding = 4;
}
public LayoutSolver()
{
Setup(this);
}
protected static void Setup(LayoutSolver solver)
{
}
/// <summary>
/// Looks for a right-side candidate in a horizontal strip from one node-width left of XMin up to
/// the next interval's XMax, or defaultRight when there is no next interval. The vertical band is
/// CenterY ± Height/3; for CenterY 50 and Height 30 that is 60 down to 40.
/// </summary>
public static DynamicArray<object> SolveRightEdge(ChartNode node, IntervalNode next, TrajectoryMerger merger, double defaultRight)
{
double right = 0d;
if(next == null)
{
right = defaultRight;
}
else
{
right = next.XMax;
}
double left = node.XMin - node.GetWidth();
DynamicArray<object> found = merger.CollectNearby(left, right, node.CenterY() + node.Height() / 3d, node.CenterY() - node.Height() / 3d);
// RightEdge is created only when something is found, so it stays null after ResetAndSolve
// otherwise. SolveLeftEdge checks that null.
if(found.Count > 0)
{
node.RightEdge = new DisplaySettings();
object nearest = TrajectoryMerger.FindMinimum(found);
StringOps.Discard(StringOps.InvokeMember(nearest, StringDecoder2.GetString(1579382183), 764073791, true));
node.RightEdge.MinValue = StringOps.GetMemberValue(nearest, StringDecoder2.GetString(1581166661), 847852583, true);
node.RightEdge.LoadFrom(nearest);
}
return found;
}
/// <summary>
/// Gives the top of the vertical search for SolveLeftEdge: the caller's default for the first
/// group, otherwise the previous group's YMax.
/// </summary>
public static double ResolveOffset(ChartNode node, double defaultTop)
{
if(node.GetLayout().IsFirstGroup())
{
return defaultTop;
}
return node.GetLayout().PreviousGroup.YMax;
}
/// <summary>
/// True when the candidate's member value is within 1 of the value read from the left-edge source
/// of the upper group's first stop. It is false whenever that stop has no upper spacer.
/// </summary>
public static bool IsBlockedLeft(Command command, object candidate)
{
if(!command.GetUpperGroup().GetFirstStop().HasUpperSpacer())
{
return false;
}
double edge = StringOps.GetMemberValue(command.GetUpperGroup().GetFirstStop().LeftEdge.Source, StringDecoder2.GetString(1581168514), 437082891, true);
return PixelMath.AreApproximatelyEqual(edge, StringOps.GetMemberValue(candidate, StringDecoder2.GetString(1581168514), 437082891, true), new OptionalValue<double>(1d, true));
}
/// <summary>
/// Same one-unit comparison as IsBlockedLeft, but against the lower group's first stop. The stop's
/// value comes from a different member than the candidate's.
/// </summary>
public static bool IsBlockedRight(Command command, object candidate)
{
if(!command.GetLowerGroup().GetFirstStop().HasUpperSpacer())
{
return false;
}
double edge = StringOps.GetMemberValue(command.GetLowerGroup().GetFirstStop().LeftEdge.Source, StringDecoder2.GetString(1581218582), 4202101, true);
return PixelMath.AreApproximatelyEqual(edge, StringOps.GetMemberValue(candidate, StringDecoder2.GetString(1581168514), 437082891, true), new OptionalValue<double>(1d, true));
}
/// <summary>
/// Decides whether a node's lower anchor should be dropped in favour of the previous command. The
/// first test passes when the candidate lines up with the previous command's stop but not with this
/// command's stop. The second test passes when the previous command's last upper stop anchors to
/// the same value and that value is nearer the previous group. With YMax 100, value 90 and current
/// YMin 70, the distances are 10 &lt; 20, so it returns true.
/// </summary>
public static bool CanShiftLeft(ChartNode node)
{
Command command = node.GetCommand();
if(command != null)
{
if(!command.IsFirst() && node.GetLayout().IsParentsHead())
{
Command previous = command.PreviousCommand;
object source = node.LowerEdge.Source;
if(IsBlockedLeft(previous, source))
{
if(!IsBlockedRight(command, source))
{
return true;
}
}
if(previous.GetUpperGroup().GetLastStop().HasUpperAnchor() && previous.GetUpperGroup().GetLastStop().UpperEdge.MaxValue == StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) && previous.GetUpperGroup().YMax - StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) < StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) - command.GetLowerGroup().YMin)
{
return true;
}
}
}
return false;
}
/// <summary>
/// Only acts on nodes that already hold a lower anchor, so it must run after LowerEdge has been
/// set.
/// </summary>
public static void TryMoveLeft(ChartNode node)
{
if(!node.HasLowerAnchor())
{
return;
}
if(CanShiftLeft(node))
{
node.GetCommand().DropLowerAnchor();
}
}
public static void TryMoveRight(ChartNode node)
{
if(!node.HasUpperAnchor())
{
return;
}
if(CanShiftRight(node))
{
node.GetCommand().DropUpperAnchor();
}
}
/// <summary>
/// Mirror of CanShiftLeft toward the next command. The distance test is reversed: it returns true
/// when the value sits nearer the next command's lower group than this command's upper group.
/// </summary>
public static bool CanShiftRight(ChartNode node)
{
Command command = node.GetCommand();
if(command != null)
{
if(!command.IsLast() && node.GetLayout().IsParentsHead())
{
Command next = command.NextCommand;
object source = node.UpperEdge.Source;
if(!IsBlockedLeft(command, source))
{
if(IsBlockedRight(next, source))
{
return true;
}
}
if(next.GetLowerGroup().GetFirstStop().HasLowerAnchor() && next.GetLowerGroup().GetFirstStop().LowerEdge.MaxValue == StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) && command.GetUpperGroup().YMax - StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetMemberValue(source, StringDecoder2.GetString(1581218582), 4202101, true) - next.GetLowerGroup().YMin)
{
return true;
}
}
}
return false;
}
/// <summary>
/// Picks the lower candidate inside the vertical band between the resolved top and the node's YMin,
/// each pulled in by Padding. With top 100, YMin 20 and Padding 4, the band runs from 104 to 16.
/// </summary>
public static void SolveLeftEdge(ChartNode node, TrajectoryMerger merger, double defaultTop)
{
double top = ResolveOffset(node, defaultTop);
DynamicArray<object> found = null;
// When both side edges exist, the horizontal range is narrowed to 1 unit inside them. Otherwise it
// falls back to the node's own XMax and XMin.
if(node.LeftEdge != null && node.RightEdge != null)
{
found = merger.CollectInRange(node.LeftEdge.MinValue + 1d, node.RightEdge.MinValue - 1d, top + Padding, node.YMin - Padding, true);
}
else
{
found = merger.CollectInRange(node.XMax, node.XMin, top + Padding, node.YMin - Padding, true);
}
if(found.Count > 0)
{
object first = TrajectoryMerger.FindFirstWithinLimit(node, found);
node.LowerEdge = new DisplaySettings();
StringOps.Discard(StringOps.InvokeMember(first, StringDecoder2.GetString(1579382183), 764073791, true));
node.LowerEdge.MaxValue = StringOps.GetMemberValue(first, StringDecoder2.GetString(1581168514), 437082891, true);
node.LowerEdge.LoadFrom(first);
// The layout's YMin is raised toward the anchor only for a node whose own and previous node's
// spacers are both present, and whose right span is shorter than its height. With YMin 30,
// Threshold 5 and MaxValue 28, the result is max(25, 28) = 28.
if(node.HasUpperSpacer() && node.HasLowerSpacer() && node.Previous != null && node.GetRightSpan() < node.Height() && node.Previous.HasUpperSpacer() && node.Previous.HasLowerSpacer())
{
double bottom = System.Math.Max(node.GetLayout().YMin - node.LowerEdge.Threshold, node.LowerEdge.MaxValue);
node.GetLayout().YMin = bottom;
}
TryMoveLeft(node);
}
}
/// <summary>
/// Upper limit for SolveConstrained. It is the next group's YMin inside the layout, or the next
/// command's YMin after the last group. It is 0 when there is no command or the command is the last
/// one.
/// </summary>
public static double ComputeMaxBound(ChartNode node)
{
if(!node.GetLayout().IsLastGroup())
{
return node.GetLayout().NextGroup.YMin;
}
if(node.GetCommand() == null)
{
return 0d;
}
if(node.GetCommand().IsLast())
{
return 0d;
}
return node.GetCommand().NextCommand.YMin;
}
/// <summary>
/// Reports a conflict only when the parent holds an upper anchor whose MaxValue differs from the
/// candidate's member value.
/// </summary>
public static bool HasConflict(ChartNode node, object candidate)
{
if(node.Parent == null)
{
return false;
}
if(!node.Parent.HasUpperAnchor())
{
return false;
}
return !(node.Parent.UpperEdge.MaxValue == StringOps.GetMemberValue(candidate, StringDecoder2.GetString(1581218582), 4202101, true));
}
/// <summary>
/// Picks the upper candidate between CenterY and ComputeMaxBound. When both spacers are present,
/// the horizontal range is kept 2 units inside the side edges.
/// </summary>
public static void SolveConstrained(ChartNode node, TrajectoryMerger merger)
{
double limit = ComputeMaxBound(node);
DynamicArray<object> found = null;
if(node.HasUpperSpacer() && node.HasLowerSpacer())
{
found = merger.CollectInRange(node.LeftEdge.MinValue + 2d, node.RightEdge.MinValue - 2d, node.CenterY(), limit, true);
}
else
{
found = merger.CollectInRange(node.XMax, node.XMin, node.CenterY(), limit, true);
}
if(found.Count > 0)
{
node.UpperEdge = new DisplaySettings();
object best = TrajectoryMerger.FindMaximumAlt(found);
// If the best candidate disagrees with the parent's anchor, the candidate matching the parent's
// value is chosen instead. This happens only when their gap is smaller than the height of the
// first node, or of this node when there is no first node.
if(HasConflict(node, best))
{
object aligned = TrajectoryMerger.FindByValue(found, node.Parent.UpperEdge.MaxValue);
if(aligned != null)
{
if(node.GetFirstNode() != null && StringOps.GetMemberValue(best, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetMemberValue(aligned, StringDecoder2.GetString(1581218582), 4202101, true) < node.GetFirstNode().Height() || node.GetFirstNode() == null && StringOps.GetMemberValue(best, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetMemberValue(aligned, StringDecoder2.GetString(1581218582), 4202101, true) < node.Height())
{
best = aligned;
}
}
}
StringOps.Discard(StringOps.InvokeMember(best, StringDecoder2.GetString(1579382183), 764073791, true));
node.UpperEdge.MaxValue = StringOps.GetMemberValue(best, StringDecoder2.GetString(1581168514), 437082891, true);
node.UpperEdge.LoadFrom(best);
// Lowers the layout's YMax toward the anchor, never above the current YMax. With YMax 120,
// Threshold 5 and MaxValue 110, the result is 110.
if(node.HasUpperSpacer() && node.HasLowerSpacer() && node.GetLowerSpan() < node.Height() && node.Partner != null && node.Partner.HasUpperSpacer() && node.Partner.HasLowerSpacer())
{
double top = System.Math.Min(node.GetLayout().YMax, System.Math.Min(node.GetLayout().YMax + node.UpperEdge.Threshold, node.UpperEdge.MaxValue));
node.GetLayout().YMax = top;
}
TryMoveRight(node);
}
}
/// <summary>
/// Left-side counterpart of SolveRightEdge. The strip starts at 0 without a parent, otherwise one
/// node-width left of the parent's XMin, and ends at the node's XMax. It keeps the candidate
/// returned by FindMaximum.
/// </summary>
public static DynamicArray<object> SolveLeftmost(ChartNode node, IntervalNode parent, TrajectoryMerger merger)
{
double left = 0d;
if(parent == null)
{
left = 0d;
}
else
{
left = parent.XMin - node.GetWidth();
}
DynamicArray<object> found = merger.CollectNearby(left, node.XMax, node.CenterY() + node.Height() / 3d, node.CenterY() - node.Height() / 3d);
if(found.Count > 0)
{
node.LeftEdge = new DisplaySettings();
object farthest = TrajectoryMerger.FindMaximum(found);
StringOps.Discard(StringOps.InvokeMember(farthest, StringDecoder2.GetString(1579382183), 764073791, true));
node.LeftEdge.MinValue = StringOps.GetMemberValue(farthest, StringDecoder2.GetString(1581166661), 847852583, true);
node.LeftEdge.LoadFrom(farthest);
}
return found;
}
/// <summary>
/// Gives the command a lower edge only if every stop of its lower group is lower-anchored to the
/// same MaxValue. The label is taken from the first stop. For an empty stop list the loop never
/// runs and the edge is still created with value 0 and a null label.
/// </summary>
public static void MergeLeftRanges(Command command)
{
int index;
ChartNode stop;
bool allAnchored = true;
double value = 0d;
string label = null;
index = 0;
DynamicArray<object> stops = command.GetLowerGroup().GetStops();
while(index < stops.Count)
{
ChartNode current = (ChartNode)stops[index];
int position = index++;
stop = current;
if(!stop.HasLowerAnchor())
{
allAnchored = false;
break;
}
if(position == 0)
{
value = stop.LowerEdge.MaxValue;
label = stop.LowerEdge.Label;
}
else if(value != stop.LowerEdge.MaxValue)
{
allAnchored = false;
break;
}
}
if(allAnchored)
{
command.LowerEdge = new DisplaySettings();
command.LowerEdge.MaxValue = value;
command.LowerEdge.Label = label;
}
}
/// <summary>
/// Same rule as MergeLeftRanges, applied to upper anchors of the upper group.
/// </summary>
public static void MergeRightRanges(Command command)
{
int index;
ChartNode stop;
bool allAnchored = true;
double value = 0d;
string label = null;
index = 0;
DynamicArray<object> stops = command.GetUpperGroup().GetStops();
while(index < stops.Count)
{
ChartNode current = (ChartNode)stops[index];
int position = index++;
stop = current;
if(!stop.HasUpperAnchor())
{
allAnchored = false;
break;
}
if(position == 0)
{
value = stop.UpperEdge.MaxValue;
label = stop.UpperEdge.Label;
}
else if(value != stop.UpperEdge.MaxValue)
{
allAnchored = false;
break;
}
}
if(allAnchored)
{
command.UpperEdge = new DisplaySettings();
command.UpperEdge.MaxValue = value;
command.UpperEdge.Label = label;
}
}
public static void MergeRanges(Command command)
{
// Commands without items keep whatever edges they already had.
if(command.Items.Count == 0)
{
return;
}
MergeLeftRanges(command);
MergeRightRanges(command);
}
/// <summary>
/// Walks the rows in order and merges each one's ranges before comparing it with the previous row.
/// When the previous row's upper anchor and this row's lower anchor share a value, the anchor on
/// the farther side is dropped. With previous YMax 100, value 80 and current YMin 70, 20 &gt; 10,
/// so the previous row loses its upper anchor.
/// </summary>
public static void ResolveRowConflicts(GridLayout3 grid)
{
Command previous = null;
int index = 0;
DynamicArray<object> rows = grid.Rows;
while(index < rows.Count)
{
Command current = (Command)rows[index];
index++;
MergeRanges(current);
if(previous != null && previous.HasUpperAnchor() && current.HasLowerAnchor() && previous.UpperEdge.MaxValue == current.LowerEdge.MaxValue)
{
double value = current.LowerEdge.MaxValue;
if(previous.GetUpperGroup().YMax - value > value - current.GetLowerGroup().YMin)
{
previous.DropUpperAnchor();
}
else
{
current.DropLowerAnchor();
}
}
// Update runs after any anchor was dropped, and the updated row becomes the previous row for the
// next comparison.
current.Update();
previous = current;
}
}
/// <summary>
/// All four edges are cleared before the anchored check, so an anchored layout ends with no edges
/// at all.
/// </summary>
public static void ResetAndSolve(ChartNode node)
{
node.LeftEdge = null;
node.RightEdge = null;
node.LowerEdge = null;
node.UpperEdge = null;
GridLayout3 settings = node.GetLayout().RouteSettings;
if(node.GetLayout().IsAnchored)
{
return;
}
// Side searches run only for sides without a spacer. The vertical searches that follow run every
// time and may read the side edges found here.
if(!node.HasUpperSpacer())
{
SolveLeftmost(node, node.Parent, settings.Style);
}
if(!node.HasLowerSpacer())
{
SolveRightEdge(node, node.Next, settings.Style, settings.GetOwner().Right);
}
SolveLeftEdge(node, settings.Style, settings.GetOwner().Top);
SolveConstrained(node, settings.Style);
}
public static void ApplyGroups(GridLayout3 grid)
{
int index = 0;
DynamicArray<object> groups = grid.Items;
while(index < groups.Count)
{
RouteGroup group = (RouteGroup)groups[index];
index++;
AggregateGroup(group);
}
}
/// <summary>
/// Copies a stop edge to the group only when every visited stop has that anchor. The copied edge is
/// the one from the last stop visited. The loop stops as soon as both checks have failed, so
/// IsDirty can only be set by stops reached before that point. With no stops, both group edges are
/// set to null.
/// </summary>
public static void AggregateGroup(RouteGroup group)
{
Profiler2.StartProfile(StringDecoder2.GetString(1579381855));
ChartNode stop;
bool allLower = true;
bool allUpper = true;
int index;
DisplaySettings lower = null;
DisplaySettings upper = null;
index = 0;
DynamicArray<object> stops = group.GetStops();
while(index < stops.Count)
{
stop = (ChartNode)stops[index];
index++;
if(allLower && !stop.HasLowerAnchor())
{
allLower = false;
}
if(allUpper && !stop.HasUpperAnchor())
{
allUpper = false;
}
lower = stop.LowerEdge;
upper = stop.UpperEdge;
if(!allLower && !allUpper)
{
break;
}
if(!group.IsDirty && stop.Next != null && stop.HasLowerSpacer())
{
group.IsDirty = true;
}
}
if(allLower)
{
group.LowerEdge = lower;
}
if(allUpper)
{
group.UpperEdge = upper;
}
Profiler2.StopProfile();
}
}
#endregion
#region NamedFieldValue
internal sealed class NamedFieldValue : PropertyValue
{
public NamedFieldValue() : base(default(Handle3))
{
Setup(this);
}
protected static void Setup(NamedFieldValue value)
{
PropertyValue.ResetValue(value);
}
/// <summary>
/// Falls back to a fixed string when no value has been stored yet.
/// </summary>
public string GetDisplayText()
{
if(lastValue != null)
{
return lastValue;
}
return StringDecoder2.GetString(1579389357);
}
/// <summary>
/// The member hash 589990625 is served by this class and bound to itself. Every other lookup is
/// passed on to the base implementation.
/// </summary>
public override object GetFlags(string name, int hash, bool flagA, bool flagB, bool flagC)
{
if(hash == 589990625)
{
return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
}
return base.GetFlags(name, hash, flagA, flagB, flagC);
}
/// <summary>
/// Calls with the same hash return the display text; any arguments are ignored.
/// </summary>
public override object Invoke(string name, int hash, object[] args)
{
if(hash == 589990625)
{
return GetDisplayText();
}
return base.Invoke(name, hash, args);
}
}
#endregion
#region NamedTarget
internal sealed class NamedTarget : FieldReference2
{
private string label;
private int position;
public NamedTarget(string label, int position)
{
this.label = label;
this.position = position;
}
public string GetLabel()
{
return label;
}
public int GetPosition()
{
return position;
}
/// <summary>
/// Returns null when the key is absent, or when the child holds neither form. A child's Epg value
/// takes precedence over its Yuv label, and the position comes from the map's object number.
/// </summary>
public static NamedTarget Parse(INamedValueMap map)
{
NamedTarget result = null;
string text = null;
if(map.ContainsKey(StringDecoder2.GetString(1580722739)))
{
IStreamObject value = map.GetChild(StringDecoder2.GetString(1580722739));
if(value.HasEpg())
{
text = value.GetEpg().GetValue();
}
else if(value.HasYuv())
{
text = value.GetYuv().GetLabel();
}
if(text != null)
{
result = new NamedTarget(text, map.GetPdfValue().GetWav().GetObjectNumber());
}
}
return result;
}
/// <summary>
/// Returns a new NamedTarget with the same label and position.
/// </summary>
public override FieldReference2 Inner()
{
return new NamedTarget(label, position);
}
/// <summary>
/// Two targets are equal by label alone; positions are not compared. Objects of other types get the
/// base comparison.
/// </summary>
public override bool Equals(object obj)
{
NamedTarget other = obj as NamedTarget;
if(other == null)
{
return base.Equals(obj);
}
return GetLabel() == other.GetLabel();
}
}
#endregion
#region ElementConverter3
internal sealed class ElementConverter3 : IElementVisitor4
{
private readonly ImageCache2 imageCache;
public ElementConverter3(ImageCache2 imageCache)
{
this.imageCache = imageCache;
}
/// <summary>
/// Image drawings take the image-path route. Any other fragment is cast directly, and the cast
/// throws if it is not a SubPathItem.
/// </summary>
public FileNode ConvertNode(TextFragmentBase node)
{
if(node is ImageDrawing2)
{
return ConvertTextSpan((ImageDrawing2) node);
}
return ConvertFormattedSpan((SubPathItem) node);
}
/// <summary>
/// The line index is stored as Offset and the column index as Length. The same two indices are also
/// passed to the image cache.
/// </summary>
public FileNode ConvertTextSpan(ImageDrawing2 drawing)
{
string path = imageCache.GetImagePath(drawing.Image, drawing.GetLineIndex(), drawing.GetColumnIndex());
FileNode result = new FileNode();
result.FilePath(path);
result.Offset(drawing.GetLineIndex());
result.Length(drawing.GetColumnIndex());
return result;
}
public FileNode ConvertFormattedSpan(SubPathItem item)
{
string path = imageCache.ResolveImagePath(item.Label, item.Closed, item.GetLineIndex(), item.GetColumnIndex());
FileNode result = new FileNode();
result.FilePath(path);
result.Offset(item.GetLineIndex());
result.Length(item.GetColumnIndex());
return result;
}
/// <summary>
/// Fragments with a parent become a hyperlink node pointing at the parent's target; otherwise a
/// plain node is created. A missing text state gives a default style.
/// </summary>
public INamedNode CreateParagraph(FragmentCollection fragments)
{
INamedNode result;
if(!fragments.HasParent())
{
result = new VisitableNode();
}
else
{
result = new HyperlinkNode(fragments.Parent.GetTarget());
}
FontStyleState style;
if(fragments.State != null)
{
style = FontStyleState.FromTextState(fragments.State);
}
else
{
style = new FontStyleState();
}
result.SetOwner(style);
System.Text.StringBuilder text = new System.Text.StringBuilder();
// A space follows each fragment whose index is in FragmentIds. Fragments "a" and "b" with index 0
// listed produce "a b".
for (int index = 0; index < fragments.GetFragments().Count; index++)
{
DraneZo.Text.TextFragment fragment = fragments.GetFragments()[index];
text.Append(fragment.Text);
if (fragments.FragmentIds.Contains(index))
{
text.Append(' ');
}
}
if (fragments.IsDirty()) {
TextFragmentHelpers.AppendLineBreak(text);
}
result.SetName(text.ToString());
return result;
}
public VisitableNode CreateStyledRun(TextPath path)
{
VisitableNode result = new VisitableNode();
result.SetName(path.GetTitle());
result.SetOwner(FontStyleState.FromFontStyles(path.GetFontStyle()));
FontStyleState state = result.GetOwner();
// Clears only the Bold bit and keeps every other style flag.
state.SetStyle(state.GetStyle() & ~DraneZo.Text.FontStyles.Bold);
return result;
}
/// <summary>
/// An invalid validator yields an empty shape instead of reading its result.
/// </summary>
public DrawingShape CreateShapeRect(Validator validator)
{
if(!validator.IsValid())
{
return new EmptyShape2();
}
double rotation = validator.GetResult().GetRotation();
return new OutlineItem(rotation, validator.GetResult().GetIndex());
}
public ColumnGrid CreateComment(AbsorbedTableBuilder builder)
{
ColumnGrid grid = new ColumnGrid();
grid.SetFlagged(builder.GetHasColumnSpan());
return grid;
}
public TreeNode14 CreateEmptyBlock()
{
TreeNode14 node = new TreeNode14();
node.SetLabel(StringDecoder2.GetString(1580950806));
return node;
}
}
#endregion
#region BookmarkInfo
/// <summary>
/// Plain holder for a bookmark's id, type and name, with internal getters and setters only.
/// </summary>
internal sealed class BookmarkInfo
{
private long bookmarkId;
private Aspose.Doc.DocumentModel.BookmarkType kind;
private string name;
internal long GetBookmarkId()
{
return bookmarkId;
}
internal void SetBookmarkId(long value)
{
bookmarkId = value;
}
internal Aspose.Doc.DocumentModel.BookmarkType GetKind()
{
return kind;
}
internal void SetKind(Aspose.Doc.DocumentModel.BookmarkType value)
{
kind = value;
}
internal string GetName()
{
return name;
}
internal void SetName(string value)
{
name = value;
}
}
#endregion
#endregion
