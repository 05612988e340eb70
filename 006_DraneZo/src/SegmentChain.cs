internal sealed class SegmentChain:DrawableElement2
{internal SegmentChain()
{
// Starts with no selection layer, so Add never updates layer bounds for this chain.
segments=new System.Collections.Generic.List<LineSegment6>();
}
internal SegmentChain(SelectionLayer tile)
{
segments=new System.Collections.Generic.List<LineSegment6>();
layer=tile;
// Only chains built with a layer report added segments back to it through UpdateBounds.
hasLayer=true;
}
/// <summary>
/// Gets or sets an object in the list
/// </summary>
/// <param name="index">the index of the object</param>
/// <returns>the requested object</returns>
[System.Runtime.CompilerServices.IndexerName("Segment")]
internal  LineSegment6 this[int  index]
{
get
{
SegmentChain chain=this;
return chain.segments[index];
}
set
{
int checkedIndex=index;
// The setter only replaces existing entries; it never grows the list. Indexes at or past the count
// throw, and negative indexes fall through to the list, which throws on them.
if(checkedIndex>=SegmentCount())throw new System.ArgumentException(StringDecoder2.GetString(1580691331));this.segments[index]=value;}}
/// <summary>
/// Join straight lines
/// </summary>
/// <param name="isXDirection">true if the lines are vertical</param>
/// <param name="sortedBelowLines">the lines used to measure the join width</param>
internal  void Straighten(bool isXDirection, SegmentChain sortedBelowLines)
{
// Both chains must be oriented and sorted before the scan. The run detection compares neighbours
// only, so it needs this chain ordered along the axis being tested.
SortBoth(isXDirection, sortedBelowLines);
int index;
System.Collections.Generic.List<int> alignedIndices=new System.Collections.Generic.List<int>();
System.Collections.Generic.List<int> toBeRemoved=new System.Collections.Generic.List<int>();
// Each pass collects one maximal run of consecutive segments whose start coordinates are within 3
// units of their predecessor, then joins what it can inside that run.
for(index=1;index<SegmentCount();index++)
{
alignedIndices.Clear();
System.Drawing.PointF point;
LineSegment6 prevLine,currentLine;
bool currentAlignedWithPrevious;
do
{
prevLine=this[index-1];
currentLine=this[index];
float test;
if(!isXDirection)
{
point =currentLine.GetStart();
test=System.Math.Abs(prevLine.GetStart().X-point.X);
}
else
{
point =currentLine.GetStart();
test=System.Math.Abs(prevLine.GetStart().Y-point.Y);
}
currentAlignedWithPrevious=test<3;
if(currentAlignedWithPrevious)
{
if(!alignedIndices.Contains(index-1))alignedIndices.Add(index-1);
if(!alignedIndices.Contains(index))alignedIndices.Add(index);
// Advancing here means the outer loop resumes after the run, so a segment is never placed in two
// runs.
index++;
if(index==SegmentCount())
break;
}
} while(currentAlignedWithPrevious);
// With no aligned neighbour the list is empty, and ResolveRunJoin does nothing.
ResolveRunJoin(isXDirection,this,sortedBelowLines,alignedIndices,toBeRemoved);
}
// Indexes are removed from the highest down, so each RemoveAt leaves the remaining lower indexes
// valid.
toBeRemoved.Sort(GeometryUtils.CreateDescendingComparer());
for(index=0;index<toBeRemoved.Count;index++)
segments.RemoveAt(toBeRemoved[index]);
}
/// <summary>
/// Join straight lines
/// </summary>
/// <param name="isXDirection">true if the lines are vertical</param>
/// <param name="lines">not sorted collection of lines</param>
/// <param name="sortedLines">the sorted collection of lines</param>
/// <param name="alignedIndices">the indices of the aligned lines</param>
/// <param name="toBeRemoved">receives the indices of the lines to remove</param>
internal  void ResolveRunJoin(bool isXDirection, SegmentChain lines, SegmentChain sortedLines, System.Collections.Generic.List<int> alignedIndices, System.Collections.Generic.List<int> toBeRemoved)
{
System.Drawing.PointF point;
int i;
LineSegment6 prevLine,currentLine;
int idx,j;
int[] sortedOrder;
float[] baseCoordList=new float[alignedIndices.Count];
if(isXDirection)
{
for(idx=0;idx<alignedIndices.Count;idx++)
{
baseCoordList[idx]=lines[alignedIndices[idx]].GetLeftEnd().X;
}
}
else
{
for(j=0;j<alignedIndices.Count;j++)
{
point = lines[alignedIndices[j]].GetTopEnd();
baseCoordList[j]= point.Y;
}
}
// Within a run, segments are joined in order of their leading end: left end X for vertical runs,
// top end Y for horizontal ones.
sortedOrder=GeometryUtils.SortIndices(baseCoordList);
for(i=1;i<alignedIndices.Count;i++)
{
bool joined;
do
{
prevLine=lines[alignedIndices[sortedOrder[i-1]]];
currentLine=lines[alignedIndices[sortedOrder[i]]];
float has_atStart;
if(!isXDirection)
{
point =prevLine.GetStart();
float y11=point.Y;
point =currentLine.GetStart();
float y21=System.Math.Abs(y11-point.Y);
point =prevLine.GetEnd();
float y12=point.Y;
point =currentLine.GetStart();
// Gap is the smaller distance from the current start to either end of the previous segment.
// Example: prev Y 10..40 and current start at 41 gives a gap of 1.
has_atStart =System.Math.Min(y21, System.Math.Abs(y12-point.Y));
}
else
{
point =prevLine.GetStart();
float x11=point.X;
point =currentLine.GetStart();
float x21=System.Math.Abs(x11-point.X);
point =prevLine.GetEnd();
float x12=point.X;
point =currentLine.GetStart();
has_atStart =System.Math.Min(x21, System.Math.Abs(x12-point.X));
}
// Joins only same-coloured segments whose gap is under twice the combined width, crossing-line
// width included. Example: widths 1 and 1 with no crossing line give a limit of 4.
joined=GeometryUtils.SameColor(prevLine.GetColor(),currentLine.GetColor()) && has_atStart < 2*OverlapWidth(isXDirection,prevLine,currentLine,sortedLines);
if(joined)
{
// The merged segment replaces the later one and the earlier one is queued for removal, so a chain
// of joins keeps growing in the last slot.
lines[alignedIndices[sortedOrder[i]]]=LineSegment6.Union(currentLine,prevLine);
toBeRemoved.Add(alignedIndices[sortedOrder[i-1]]);
i++;
if(i==alignedIndices.Count)
break;
}
} while(joined);
}}
/// <summary>
/// Rearrange lines intersection points (StartPoint first)
/// </summary>
/// <param name="isXDirection">Direction</param>
/// <param name="usedLine">the lines (with incorrectly reversed points)</param>
internal  void SortBoth(bool isXDirection, SegmentChain usedLine)
{
if(usedLine==null)return;
if(isXDirection)
{
this.NormalizeVertical();usedLine.NormalizeHorizontal();}
else
{
this.NormalizeHorizontal();
usedLine.NormalizeVertical();
}
}
/// <summary>
/// Get the Max width of the lines with the same coordinates
/// </summary>
/// <param name="isXDirection">true if the lines are vertical</param>
/// <param name="l0">one of the lines</param>
/// <param name="l1">the other line</param>
/// <param name="sortedLines">the crossing lines</param>
/// <returns>the max width of the lines</returns>
internal  float OverlapWidth(bool isXDirection, LineSegment6 l0, LineSegment6 l1, SegmentChain sortedLines)
{
System.Drawing.PointF point;
LineSegment6 line;
int j;
float maxJoinedWidth=0;
if(isXDirection)
{
for(j=0;j<sortedLines.SegmentCount();j++)
{
line=sortedLines[j];
point = line.GetStart();
float lambda=point.X;
point = l1.GetLeftEnd();
// A crossing line counts when its start lies between l1's left end and l0's right end, widened on
// each side by its own width. Only the first match is used, not the widest.
if(lambda<=point.X+line.GetWidth())
{
point = line.GetStart();
float lambda2=point.X;
point = l0.GetRightEnd();
if(lambda2>=point.X-line.GetWidth())
{
maxJoinedWidth= line.GetWidth();
break;
}}}}else
{
for(int i=0;i<sortedLines.SegmentCount();i++)
{
LineSegment6 r=sortedLines[i];
point = r.GetStart();
float tau=point.Y;
point = l0.GetBottomEnd();
if(tau<=point.Y+r.GetWidth())
{
point = r.GetStart();
float tau2=point.Y;
point = l1.GetTopEnd();
if(tau2>=point.Y-r.GetWidth())
{
maxJoinedWidth= r.GetWidth();
break;
}}}}
// With no crossing line found this is just the sum of the two widths, so the join tolerance never
// drops to zero for lines with width.
return maxJoinedWidth + l0.GetWidth() + l1.GetWidth();
}
/// <summary>
/// Detect lines with one line base are parallel with other
/// </summary>
/// <param name="isXDirection">true for vertical lines</param>
internal  void MergeAdjacent(bool isXDirection)
{
if(isXDirection)
this.NormalizeVertical();
else
this.NormalizeHorizontal();
LineSegment6 line1,line2;
System.Drawing.PointF point;
int i;
LineSegment6 newSegment;
float segmentDistance;
int j;
System.Collections.Generic.List<int> toBeRemoved;
bool dirty,mustLoop;
do
{
toBeRemoved= new System.Collections.Generic.List<int>();
mustLoop=false;
// Scans from the end, so replacing entry i-1 and queueing i for removal does not disturb the pairs
// not yet visited.
for(i=SegmentCount()-1;i>=1;i--)
{
dirty=false;
line2=this[i];
line1=this[i-1];
newSegment=null;
segmentDistance=0f;
if(AreNear(isXDirection,line2,line1,line2.GetWidth()+line1.GetWidth()))
{
if(isXDirection)
{
if(GeometryUtils.SameColor(line2.GetColor(),line1.GetColor()))
{
point =line2.GetStart();
float y1=point.Y;
point =line1.GetStart();
// The difference is signed and relies on the ascending sort from normalization; neighbours whose
// start offset is at most half their combined width are merged.
if(y1-point.Y<= (line2.GetWidth()+line1.GetWidth())/2 )
{
dirty=true;
point =line2.GetStart();
float y2=point.Y;
point =line1.GetStart();
segmentDistance = y2 - point.Y;
point =line1.GetStart();
// The merged line lies midway between the two. Example: starts at Y 10 and 12 put it at 11 with
// width avg+2.
float joinedY=point.Y + segmentDistance/2;
point =line2.GetLeftEnd();
float x1=point.X;
point =line1.GetLeftEnd();
System.Drawing.PointF left=new System.Drawing.PointF( System.Math.Min(x1, point.X),joinedY);
point =line2.GetRightEnd();
float x2=point.X;
point =line1.GetRightEnd();
newSegment=new LineSegment6(left,new System.Drawing.PointF( System.Math.Max(x2, point.X),joinedY));
}}}
else
{
if(GeometryUtils.SameColor(line2.GetColor(),line1.GetColor()))
{
point =line2.GetStart();
float x1=point.X;
point =line1.GetStart();
if(x1-point.X<= (line2.GetWidth()+line1.GetWidth())/2 )
{
dirty=true;
point =line2.GetStart();
float x2=point.X;
point =line1.GetStart();
// The merged line lies midway between the two, and as in the other branch the new width adds the
// full gap.
segmentDistance = x2 - point.X;
point =line1.GetStart();
float joinedX=point.X + segmentDistance/2;
float leg=joinedX;
point =line2.GetTopEnd();
float y1=point.Y;
point =line1.GetTopEnd();
System.Drawing.PointF top=new System.Drawing.PointF(leg,System.Math.Min(y1, point.Y));
float led=joinedX;
point =line2.GetBottomEnd();
float y2=point.Y;
point =line1.GetBottomEnd();
newSegment=new LineSegment6(top,new System.Drawing.PointF(led,System.Math.Max(y2, point.Y)));
}}}}
if(dirty)
{
toBeRemoved.Add(i);
newSegment.SetWidth((line2.GetWidth()+line1.GetWidth())/2+segmentDistance);
// The merged line takes the lower layer of the pair and the colour of the later line.
newSegment.SetLayer(System.Math.Min(line2.GetLayer(),line1.GetLayer()));
newSegment.SetColor(line2.GetColor());
this[i-1]=newSegment;
// Repeats until a pass merges nothing, since one merge can bring a new neighbour into range.
mustLoop=true;}}for(j=0;j<toBeRemoved.Count;j++)
segments.RemoveAt(toBeRemoved[j]);}while(mustLoop);
}
/// <summary>
/// Verify if the two lines are near
/// </summary>
/// <param name="isXDirection">true if the lines are vertical</param>
/// <param name="line1">one line</param>
/// <param name="line2">the other line</param>
/// <param name="maxDistance">the max distance</param>
/// <returns>true if the lines are near</returns>
private static bool AreNear(bool isXDirection, LineSegment6 line1, LineSegment6 line2, float maxDistance)
{
System.Drawing.PointF point;
float min,max,start,end;
if(isXDirection)
{
point =line1.GetLeftEnd();
min=point.X-maxDistance;
point =line1.GetRightEnd();
max=point.X+maxDistance;
point =line2.GetLeftEnd();
start=point.X;
point =line2.GetRightEnd();
end=point.X;
}else
{
point =line1.GetTopEnd();
min=point.Y-maxDistance;
point =line1.GetBottomEnd();
max=point.Y+maxDistance;
point =line2.GetTopEnd();
start=point.Y;
point =line2.GetBottomEnd();
end=point.Y;
}
// Only checks whether an endpoint of line2 falls inside line1's widened span. A line2 that fully
// contains line1 is not reported as near.
return (start>=min && start<=max) || (end>=min && end<=max); }
/// <summary>
/// Draws the lines with their indices, for debugging
/// </summary>
/// <param name="g">Graphic object</param>
/// <param name="offset">Page offset</param>
public override void Draw(System.Drawing.Graphics g, System.Drawing.PointF offset)
{
for(int i=0;i<SegmentCount();i++)
{
this[i].Draw(g, offset);
float x=this[i].GetLeftEnd().X - offset.X;
float y=this[i].GetTopEnd().Y - offset.Y;
// A new font and brush are created on every label drawn.
using(System.Drawing.Font font=new System.Drawing.Font(StringDecoder2.GetString(1580728209),3))
using(System.Drawing.SolidBrush brush=new System.Drawing.SolidBrush(System.Drawing.Color.Black))
g.DrawString(i.ToString(), font, brush, x, y);
}
}
/// <summary>
/// Rearrange line intersection points
/// </summary>
internal  void NormalizeHorizontal()
{
System.Drawing.PointF point = default;
for(int i=0;i<SegmentCount();i++)
{
point =this[i].GetStart();
float x=point.X;
point = this[i].GetEnd();
// Puts the start at the smaller X. Vertical segments with equal X get the smaller Y first, so the
// sort has a consistent key.
if(x>point.X)this[i].Reverse();
point =this[i].GetStart();
float x2 = point.X;
point = this[i].GetEnd();
if(x2==point.X)
{
point =this[i].GetStart();
float y1=point.Y;
point = this[i].GetEnd();
if(y1>point.Y)
this[i].Reverse();
}
}
segments.Sort(LineSegment6.GetXComparer());
}
/// <summary>
/// Rearrange line intersection points
/// </summary>
internal  void NormalizeVertical()
{
System.Drawing.PointF point = default;
for(int i=0;i<SegmentCount();i++)
{
point =this[i].GetStart();
float y=point.Y;
point = this[i].GetEnd();
// Puts the start at the smaller Y, and horizontal segments with equal Y get the smaller X first.
if(y>point.Y)this[i].Reverse();
point =this[i].GetStart();
float y2 = point.Y;
point = this[i].GetEnd();
if(y2==point.Y)
{
point =this[i].GetStart();
float x1=point.X;
point = this[i].GetEnd();
if(x1>point.X)
this[i].Reverse();
}
}
segments.Sort(LineSegment6.GetYComparer());
}
/// <summary>
/// Add the line if it's not already present
/// </summary>
/// <param name="line">the line</param>
internal  void Add(LineSegment6 line)
{
if (line == null)
		return;
	// Duplicates are checked by reference equality, so a duplicate neither changes the layer range
	// nor updates the layer bounds.
	if (!Contains(line)) {
		segments.Add(line);
		minLayer = System.Math.Min(minLayer, line.GetLayer());
		maxLayer = System.Math.Max(maxLayer, line.GetLayer());
		if (hasLayer)
			layer.UpdateBounds(line);
	}
}
/// <summary>
/// Verify if an element is present
/// </summary>
/// <param name="line">the element</param>
/// <returns>true if the element is present</returns>
internal  bool Contains(LineSegment6 line)
{
bool did = false;
for(int i=0;i<SegmentCount();i++)
{
if(this[i]==line)
{
did=true;
break;
}
}
return did;
}
/// <summary>
/// Remove the line if it's present
/// </summary>
/// <param name="line">the line</param>
internal  bool Remove(LineSegment6 line)
{
bool t=false;
// Removes only the last matching occurrence.
for(int i=SegmentCount()-1;i>=0;i--)
{
if(this[i]==line)
{
segments.RemoveAt(i);
t=true;
break;
}
}
return t;
}
/// <summary>
/// Remove the lines that are present
/// </summary>
/// <param name="lines">the lines</param>
internal  bool RemoveRange(SegmentChain lines)
{
bool t=false;
for(int i=0;i<lines.SegmentCount();i++)
t=t | Remove(lines[i]);
return t;
}
/// <summary>
/// Gets the number of elements of the list
/// </summary>
/// <returns>the number of the lines</returns>
internal  int SegmentCount()
{
SegmentChain chain=this;
return chain.segments.Count;
}
private readonly System.Collections.Generic.List<LineSegment6> segments;
/// <summary>
/// Start inverted so the first Add sets both bounds.
/// </summary>
int maxLayer=-32768;
int minLayer=32767;
private bool hasLayer;
private SelectionLayer layer;
}
