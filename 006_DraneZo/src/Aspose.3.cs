/// <summary>
/// Script bindings, event-init writers, a sample recorder, range tracking, an int-list comparer and
/// pixel decoders sit side by side here, largely independent of one another. Each *Binding class
/// stores a handle Type in its static constructor, registers member names through ecpn in
/// RegisterMembers, and returns that Type from ClrType. ElementBinding and QueryBinding also route
/// calls by member name to getters and setters on the target object. The init writers and
/// ValueBagSetter write values into an inherited keyed store, and the decoders fill a
/// caller-supplied output buffer from raw source bytes, mostly row by row.
/// </summary>
[onn("CustomEvent")]
[rxx]
internal sealed class ValueBagProxy
 : 
EventRecord
 {
private sealed class ValueBagSetter
 : 
global::EventRecord.EventDictionary
 {
/// <summary>
/// Writes through the inherited EventDictionary indexer under one fixed table key, so each call
/// replaces the value stored by the previous call.
/// </summary>
public void Set(object value) => base[global::StringTable.aavq(243479185)] = value;
}
}
internal sealed partial class ElementBinding
 : 
ElementBindingBase
 {
static ElementBinding()
{
// Runs once, before first use of the type, so ClrType can return the cached Type without a typeof
// lookup on each call.
awcp = typeof(ElementHandle);
}
/// <summary>
/// Registers four names, all of kind Member; two of them (243639394 and 244007587) are also
/// registered by every other binding in this file.
/// </summary>
public override void RegisterMembers()
{
ecpn(StringTable.aavq(244289743), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
ecpn(StringTable.aavq(243331403), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return awcp;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
/// <summary>
/// Compares name against fixed table strings, one per branch. Getter branches return a wrapped
/// value directly. Setter branches fall through to the base call at the end, and any name that
/// matches no branch throws ccw.
/// </summary>
protected override ActionResult __n537e8eda76dcac68c6d434ab(string name, ActionResult target, ActionResult[] args)
{
// The target is unwrapped and cast once, and every branch uses it; only the two numeric getters
// check it for null.
ElementHandle element = (ElementHandle)target.__n6df555fa5e3485250b7e5c0d();
if (name == StringTable.aavq(244289759))
{
// A null element makes this getter return fayc() instead of reading eydn().
if (element == null)
{
return fayc();
}
return fayi(element.eydn().Value);
}
if (name == StringTable.aavq(244289763))
{
// The first argument is converted through its numeric accessor and narrowed to float before eydo
// stores it.
element.eydo((float)args[0].__n3b02d8ee094889887e730193());
}
else if (name == StringTable.aavq(244289783))
{
return fayg(element.eydp());
}
else if (name == StringTable.aavq(244289665))
{
element.eydq(args[0].ToString());
}
else if (name == StringTable.aavq(244289683))
{
return fayg(element.eydr());
}
else if (name == StringTable.aavq(244289697))
{
element.eyds(args[0].ToString());
}
else if (name == StringTable.aavq(243756964))
{
if (element == null)
{
return fayc();
}
// The invariant culture keeps the decimal point fixed, so 1.5 is formatted as "1.5" even under a
// locale that uses a comma.
return fayg(element.eydn().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
}
else if (name == StringTable.aavq(243756980))
{
// NumberStyles.Any with the invariant culture accepts text such as " 2.5 " or "1e3" (1000) and
// rejects "2,5" as a decimal, which keeps this setter the inverse of the string getter above.
element.eydo(float.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
}
else
{
throw new ccw(StringTable.aavq(244289719));
}
return base.__n537e8eda76dcac68c6d434ab(name, target, args);
}
}
[onn("WheelEvent")]
[rxx]
internal sealed class WheelEventBinding
 : 
MouseEventBinding
 {
/// <summary>
/// Each set-only property writes its value under its own table key in the inherited store; no
/// getters exist, so values can be set but not read back through this type.
/// </summary>
internal sealed class WheelEventInit
 : 
global::MouseEventBinding.MouseEventWriter
 {
[onn("deltaX")]
public double DeltaX { set => base[global::StringTable.aavq(243590894)] = value; }
[onn("deltaY")]
public double DeltaY { set => base[global::StringTable.aavq(243590907)] = value; }
[onn("deltaZ")]
public double DeltaZ { set => base[global::StringTable.aavq(243590900)] = value; }
/// <summary>
/// DeltaMode is stored as ulong, while the three delta values are stored as double.
/// </summary>
[onn("deltaMode")]
public ulong DeltaMode { set => base[global::StringTable.aavq(243590785)] = value; }
}
}
/// <summary>
/// Samples are built from fovq(), drbg() and drbi() at each tick. The flag axbv records that a
/// sample is in progress, so the first tick only opens a sample and each later tick closes the
/// previous one.
/// </summary>
internal sealed class TimelineRecorder
 : 
RecorderBase<System.Collections.Generic.List<Sample>>
{
public TimelineRecorder(BuilderContext context) : base(context)
{
axbw = new System.Collections.Generic.List<Sample>();
}
/// <summary>
/// On the first call the flag is false, so nothing is added; on the second call one Sample is added
/// and drbm() runs. After n calls, n - 1 samples are stored.
/// </summary>
public override void RecordSample(float timeStamp)
{
if (axbv)
{
axbw.Add(new Sample(fovq(), drbg(), drbi()));
drbm();
}
else
{
axbv = true;
}

// The base handler runs on every call, including the first one, after the local bookkeeping is
// done.
base.RecordSample(timeStamp);
}
public override System.Collections.Generic.List<Sample> GetSamples()
{
// The sample still in progress is added to a copy, so repeated calls do not change the stored list.
if (axbv) 
{
System.Collections.Generic.List<Sample> result = new System.Collections.Generic.List<Sample>(axbw);
result.Add(new Sample(fovq(), drbg(), drbi()));
return result;
}

// With no sample in progress, the stored list is returned itself rather than a copy, so callers
// share it.
return axbw;
}
}
internal sealed partial class DocumentBinding
 : 
BindingBase
 {
static DocumentBinding()
{
axkf = typeof(DocumentHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return axkf;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed partial class RangeTracker
 : 
RangeTrackerBase, System.IDisposable, IDisposableSupport, IRangeSupport
 {
public sealed class RangeList
 : 
global::System.Collections.Generic.List<global::RangeTracker>
{
/// <summary>
/// For each tracker whose reference node is affected by removing node, the tracker is moved off
/// that node. It first tries to move forward past the removed node; otherwise it falls back to the
/// node's previous sibling, or its parent when there is no sibling.
/// </summary>
public void UpdateForRemovedNode(global::ContainerNode node)
{
foreach (global::RangeTracker range in this)
{
// Trackers bound to a different document than node.bfci are left untouched.
if (!ReferenceEquals(range.Root.OwnerDocument, node.bfci))
{
continue;
}
// Trackers that need no change are skipped, and the loop goes on to the next tracker.
if (ReferenceEquals(node, range.Root) || !global::RangeHelper.cpmx(range.ReferenceNode, node))
{
continue;
}
// A tracker positioned before its reference node first searches forward, calling the stepping
// method until it returns null or a node for which cpmx(next, node) is false.
if (range.PointerBeforeReferenceNode)
{
global::ContainerNode next = range.__n3b2a98c8997c49043ac26734();
while (next != null && global::RangeHelper.cpmx(next, node))
{
next = range.__n3b2a98c8997c49043ac26734();
}
if (next != null)
{
// A forward node was found, so the tracker keeps its before-reference position and skips the
// sibling and parent fallback below.
range.ReferenceNode = next;
continue;
}
// If the forward search ran out, the position flips to after-reference, and the code below picks a
// node that precedes the removed one.
range.PointerBeforeReferenceNode = false;
}
if (node.PreviousSibling == null)
{
range.ReferenceNode = node.ParentNode;
}
else
{
range.ReferenceNode = node.PreviousSibling;
}
}
}
}
}
/// <summary>
/// A List&lt;Item&gt; with pass-through members: Append forwards to Add, and the new indexer and
/// ToArray forward to the base list.
/// </summary>
internal sealed class BiiList
 : 
global::System.Collections.Generic.List<global::Item>
{
public void Append(global::Item item)
{
base.Add(item);
}
/// <summary>
/// IndexerName gives the indexer the metadata name ghnt instead of the default Item; C# callers
/// still use brackets.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("ghnt")]
public new global::Item this[int index]
{
get
{
return base[index];
}
set
{
base[index] = value;
}
}
public new global::Item[] ToArray()
{
return base.ToArray();
}
}
internal sealed class ListPairSupport
 : 
jux, xee, npw
 {
/// <summary>
/// Compares integer lists element by element in order, so [1,2] and [2,1] are unequal, and two
/// empty lists are equal.
/// </summary>
public sealed class IntListComparer 
: System.Collections.Generic.IEqualityComparer<System.Collections.Generic.List<int>>
{
public bool Equals(System.Collections.Generic.List<int> o, System.Collections.Generic.List<int> j)
{
if(o.Count != j.Count)
return false;
for(int i=0; i < o.Count; i++)
{
if(o[i] != j[i])
return false;
}
return true;
}
public int GetHashCode(System.Collections.Generic.List<int> obj)
{
// The hash is built from the same elements that Equals compares, in order, so equal lists always
// hash alike. For [1,2]: 17*23+1 = 392, then 392*23+2 = 9018; an empty list hashes to 17.
int result = 17;
for (int i = 0; i < obj.Count; i++)
{
     // On long lists the product can exceed int range; in an unchecked context it wraps around
     // instead of throwing.
     result = result*23 + obj[i];
}
return result;
}
}
}
internal sealed partial class QueryBinding
 : 
BindingBase
 {
static QueryBinding()
{
ayfj = typeof(QueryHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(244289743), ComponentKind.Member);
ecpn(StringTable.aavq(244019403), ComponentKind.Member);
ecpn(StringTable.aavq(243469270), ComponentKind.Member);
ecpn(StringTable.aavq(243302000), ComponentKind.Member);
ecpn(StringTable.aavq(244020957), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
ecpn(StringTable.aavq(243331403), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return ayfj;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
protected override ActionResult __n537e8eda76dcac68c6d434ab(string name, ActionResult target, ActionResult[] args)
{
QueryResult query = (QueryResult)target.__n6df555fa5e3485250b7e5c0d();
// Two names map to the same getter, and two other names map to the same setter, so both spellings
// behave identically.
if (name == StringTable.aavq(244289759) || name == StringTable.aavq(243756964))
{
return fayg(query.cnmz());
}
if (name == StringTable.aavq(244289763) || name == StringTable.aavq(243756980))
{
query.cnna(args[0].ToString());
// The setter returns fayb() directly, so set calls never reach the base dispatcher.
return fayb();
}
return base.__n537e8eda76dcac68c6d434ab(name, target, args);
}
}
internal sealed partial class SceneNode
 : 
NodeBase
 {
internal override void Accept(IVisitor visitor)
{
visitor.__n0f9873ec4372173c2a33478d(this);
}
[System.Runtime.CompilerServices.SpecialName]
internal override int NodeKind()
{
// A fixed kind code of 4 identifies this node type to code that switches on NodeKind.
return 4;
}
public SceneNode Clone()
{
// Passes true for a deep copy along with fhzb to the shared copy routine, then casts the result
// back to SceneNode.
SceneNode node = (SceneNode)__nebae1fd3be2cc4d014876e1e(true, fhzb);
return node;
}
internal override CopyableItem CloneWith(bool deep, AnnotationParent parent)
{
// fhzi() runs before the new node is built; then the clone is created under the given parent and
// copies its state from this node.
fhzi();
SceneNode clone = new SceneNode(parent);
clone.__n8110204aae3290c262eb0991(this);
CopyableItem node = clone;
return node;
}
}
internal sealed partial class MuxBinding
 : 
BindingBase
 {
static MuxBinding()
{
ayls = typeof(MuxHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(243847269), ComponentKind.Member);
ecpn(StringTable.aavq(244044165), ComponentKind.Member);
ecpn(StringTable.aavq(243480106), ComponentKind.Member);
ecpn(StringTable.aavq(244010753), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return ayls;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed partial class ChunkBinding
 : 
BindingBase
 {
static ChunkBinding()
{
aylt = typeof(ChunkHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(243475131), ComponentKind.Member);
ecpn(StringTable.aavq(243478244), ComponentKind.Member);
ecpn(StringTable.aavq(243475125), ComponentKind.Member);
ecpn(StringTable.aavq(243478229), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return aylt;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed partial class FrameBinding
 : 
BindingBase
 {
static FrameBinding()
{
aylu = typeof(FrameHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(244007555), ComponentKind.Member);
ecpn(StringTable.aavq(244007668), ComponentKind.Member);
ecpn(StringTable.aavq(243478682), ComponentKind.Member);
ecpn(StringTable.aavq(244007570), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return aylu;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
/// <summary>
/// Produces gray output from two-byte source pixels: the first byte of each pair is copied into
/// three consecutive output bytes, and the second byte is skipped.
/// </summary>
internal sealed class InterleavedRgbDecoder
 : 
PixelConverterBase
 {
protected override void Decode(byte[] data, int imageDataByteOffset, int imageDataOffset, int width, int height, byte[] bgraData, int rgbDataOffset, int rowStride)
{
for (int j = 0; j < height; j++)
{
int i = j * rowStride + rgbDataOffset;
// Source rows begin botf bytes apart from imageDataByteOffset, while output rows begin rowStride
// bytes apart from rgbDataOffset, so the two layouts can pad rows differently.
int k = imageDataByteOffset + botf * j;
for (int n = 0; n < width; n++)
{
byte x = data[k++];
k++;
bgraData[i++] = x;
bgraData[i++] = x;
bgraData[i++] = x;
}
}
}
}
internal sealed partial class LayerBinding
 : 
BindingBase
 {
static LayerBinding()
{
aysu = typeof(LayerHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(244019693), ComponentKind.Member);
ecpn(StringTable.aavq(244019699), ComponentKind.Member);
ecpn(StringTable.aavq(244019587), ComponentKind.Member);
ecpn(StringTable.aavq(244019600), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return aysu;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed partial class SceneBinding
 : 
BindingBase
 {
static SceneBinding()
{
aysv = typeof(SceneHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return aysv;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed class TextResult
 : 
TextResultBase
 {
public override string ToString()
{
return __ne76ef6fda427ba53485669ac();
}
}
internal sealed class ErrorReporter
 : 
PathHandlerBase
 {
/// <summary>
/// Applies the path filter, registers the path wrapped between two table strings and trimmed after
/// marker, then resets state. It always returns null, as Lookup does.
/// </summary>
internal override string ReportMessage(string path, string marker)
{
ApplyPathFilter(path);
RegisterSources(string.Concat(StringTable.aavq(244360119), TrimAfterMarker(path, marker), StringTable.aavq(244360176)));
ResetState();
return null;
}
internal override string Lookup(string path)
{
return null;
}
internal override void RegisterSelf(System.Collections.Generic.Dictionary<string, RouteHandlerBase> handlers)
{
// Registers this instance under two keys; Dictionary.Add throws ArgumentException if either key is
// already present.
handlers.Add(StringTable.aavq(244362333), this);
handlers.Add(StringTable.aavq(244362348), this);
}
}
internal sealed class Rgb24Decoder
 : 
PixelConverterBase
 {
/// <summary>
/// Ignores width, height and all offsets and walks the whole source array. Each source step of 3
/// bytes copies one byte and writes 255 after it, so 6 source bytes give 4 output bytes, for
/// example [a,b,c,d,e,f] becomes [a,255,d,255].
/// </summary>
protected override void Decode(byte[] data, int imageDataByteOffset, int imageDataOffset, int width, int height, byte[] bgraData, int rgbDataOffset, int rowStride)
{
int i = 0;
int j = 0;
while (j < data.Length)
{
bgraData[i] = data[j];
bgraData[i + 1] = 255;
i += 2;
j += 3;
}
}
}
internal sealed partial class NodeBinding
 : 
BindingBase
 {
static NodeBinding()
{
azjx = typeof(NodeHandle);
}
public override void RegisterMembers()
{
ecpn(StringTable.aavq(244010506), ComponentKind.Member);
ecpn(StringTable.aavq(243588991), ComponentKind.Member);
ecpn(StringTable.aavq(244010501), ComponentKind.Member);
ecpn(StringTable.aavq(243639394), ComponentKind.Member);
ecpn(StringTable.aavq(244007587), ComponentKind.Member);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return azjx;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type __nabbe45c18e3237e27db31899()
{
return ScriptObjectBinder.dpps;
}
}
internal sealed class PlanarDecoder
 : 
PixelConverterBase
 {
/// <summary>
/// Reads one byte per pixel from a single plane and writes it three times in a row, using the same
/// row offsets as the interleaved decoder.
/// </summary>
protected override void DecodePlanar(byte[] data, int imageDataByteOffset, int imageDataOffset, int width, int height, byte[] bgraData, int rgbDataOffset, int rowStride)
{
int i;
for (int j = 0; j < height; j++)
{
int rowStart = imageDataByteOffset + botf * j;
i = j * rowStride + rgbDataOffset;
for (int k = 0; k < width; k++)
{
byte x = data[k + rowStart];
bgraData[i++] = x;
bgraData[i++] = x;
bgraData[i++] = x;
}
}
}
protected override void DecodePlanarTiled(PlaneSource source, byte[][] planes, int imageDataByteOffset, int width, int tileWidth, int height, byte[] bgraData, int rgbDataOffset, int rowStride, int sourceStride)
{
int write;
int column;
// Reading starts at row bosc() of the source plane, and each output row moves the read position
// down by sourceStride bytes.
int read = imageDataByteOffset + source.bosc() * sourceStride;
int rowStart = rgbDataOffset;
for (int row = 0; row < height; row++)
{
write = rowStart;
// Only columns from bosa() up to but not including bose() are copied, and they are read from plane
// 0 only; the width and tileWidth parameters do not limit the loop.
for (column = source.bosa(); column < source.bose(); column++)
{
byte x = planes[0][read + column];
bgraData[write++] = x;
bgraData[write++] = x;
bgraData[write++] = x;
}
read += sourceStride;
rowStart += rowStride;
}
}
}
internal sealed class Rgb15Decoder
 : 
PixelConverterBase
 {
protected override void Decode(byte[] data, int imageDataByteOffset, int imageDataOffset, int width, int height, byte[] bgraData, int rgbDataOffset, int rowStride)
{
int px;
int write;
for (int j = 0; j < height; j++)
{
int rowStart = imageDataByteOffset + botf * j;
write = j * rowStride + rgbDataOffset;
int offset = 0;
for (int i = 0; i < width; i++)
{
// Assembles a little-endian 16-bit pixel from the low byte first. The three 5-bit fields are
// scaled by 255/31, so a field of 31 becomes 255 and a field of 16 becomes (byte)(131.6 + 0.5) =
// 132.
px = data[rowStart + offset] | data[rowStart + offset + 1] << 8;
// Red
bgraData[write++] = (byte)(8.225806451612904 * ((px & 0x7C00) >> 10) + 0.5);
// Green
bgraData[write++] = (byte)(8.225806451612904 * ((px & 0x3E0) >> 5) + 0.5);
// Blue
bgraData[write++] = (byte)(8.225806451612904 * (px & 0x1F) + 0.5);
// Alpha
bgraData[write++] = 255;
// Each pixel consumes two source bytes and writes four output bytes, so an output row needs at
// least 4 * width bytes.
offset += 2;
}
}
}
}
internal sealed partial class NamedBinding
 : 
ActionBase
 {
/// <summary>
/// The stored name is what __n9532c446089d04ccae701f2e returns, and RegisterMembers uses it as the
/// member key.
/// </summary>
public NamedBinding(string name)
{
babu = name;
}
public override void RegisterMembers()
{
vup members = faya();
string name = __n9532c446089d04ccae701f2e();
// Stores an entry under this binding's name that wraps HandleCall as the call handler, replacing
// any entry already under that name.
members[name] = new iif((xfi)faya(), __n9532c446089d04ccae701f2e(), faya().__na2e23be7d71a2b4d2e9247ad().dtjz(), new hce(HandleCall), this);
}
protected ActionResult HandleCall(string name, ActionResult target, ActionResult[] args)
{
// Ignores the name, target and arguments and always returns fayb().
return fayb();
}
[System.Runtime.CompilerServices.SpecialName]
public override string __n9532c446089d04ccae701f2e()
{
return babu;
}
}
