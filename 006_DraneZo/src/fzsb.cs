/*
 * Holds a set of small pieces for a layout and PDF pipeline. A computed field turns a raw value
 * into a result string from a percentage or a length. Two six-operand content-stream operators
 * share one life cycle: SetOperators fills their fields from a parsed list, then ExecuteCore,
 * WriteOperands and AppendTo read those same fields back. A resolver maps glyph names to character
 * codes after deciding once, from a font's name table, whether bare names are hex or decimal. The
 * rest are a text source that rebuilds its reader when its input or encoding changes, a per-thread
 * activation flag with lazily built lists, an indenting filter, a bounds measurer and a one-entry
 * value registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class ComputedValueField : ModelBase
{
/// <summary>
/// The key string set here doubles as the default result, so a value that matches no rule in the
/// compute method still yields it.
/// </summary>
public ComputedValueField(string value, ReportElement element)
{
this.rawValue = value;
this.target = element;
this.key = StringDecoder2.GetString(1580722351);
}
/// <summary>
/// Computes result from rawValue in order: first resolve the sentinel, then keep, scale or parse
/// it; result is preset to key so every fall-through leaves the default.
/// </summary>
public override void __nb8defe3c7382b964bf469f5e()
{
this.result = this.key;
// A sentinel raw value is replaced by an attribute read from the target's context before any other
// rule sees it.
if(this.rawValue.Equals(StringDecoder2.GetString(1580722336))){
this.rawValue = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580725828));
}
 // For one element kind, a value containing the percent marker is passed through as is instead of
 // being scaled.
 if( this.target.ElementName().Equals(StringDecoder2.GetString(1580671076))&&UtilityHelpers.Contains( this.rawValue,StringDecoder2.GetString(1580711229), true)){
this.result= this.rawValue;
return ;
}else  if( UtilityHelpers.Contains( this.rawValue,StringDecoder2.GetString(1580711229), true)){
// Strips the marker and parses the rest as a whole number; Convert.ToInt32 throws FormatException
// for text such as "12.5", and nothing here catches it.
int percent = global::System.Convert.ToInt32( this.rawValue.Replace(StringDecoder2.GetString(1580711229),string.Empty).Trim());
string text = MarkupLoader.GetPropertyText(this.target,StringDecoder2.GetString(1580725828));
// If the property text is empty or not numeric, result keeps the default key.
if( UtilityHelpers.HasLength(text)&&MarkupLoader.IsNumeric(text)){
// Scales the property by the percentage, e.g. text "200" and percent 50 give 200 * 0.5 = 100;
// decimal Math.Round rounds halves to even, so 5 at 50% gives 2.
this.result= global::System.Convert.ToString( global::System.Math.Round(global::System.Convert.ToDecimal(text)*( global::System.Convert.ToDecimal(percent)/global::System.Convert.ToDecimal(100))));
 }
}else  if(MarkupLoader.IsNumeric(this.rawValue)){
// A plain numeric value is read through the length parser and stored as its string form.
this.result =(UnitParser.ParseLength(StringDecoder2.GetString(1580725828), this.rawValue)).ToString();
}
}
public override void __nf63639a1497252807e5ada94(ReportElement element)
{
}
} 
internal sealed class ScopeGuard3 :global::System.IDisposable {
private global::System.Action restoreAction ;
private int state ;
/// <summary>
/// State starts at 42 and becomes Normalize(44) = 24 when the probe's first item is zero inside the
/// binding, otherwise 42 &lt;&lt; 1 = 84.
/// </summary>
public ScopeGuard3(Permission permission ) {
ScopeGuard3.RestoreContext context=new ScopeGuard3.RestoreContext();
context.owner=this;
state = 42;
context.probe = new Pair2<Permission,bool>(permission, true);
using (Registrations.StreamRegistrations.BindFlags(context.probe))
{
state = context.probe.GetFirst() == 0 ? ScopeGuard3.Normalize(44) : state << 1; 
}
// The restore step is captured as a delegate over the shared context so Dispose can run it later
// against the same probe and owner.
restoreAction = new global::System.Action(context.ApplyRestore);
} 

/// <summary>
/// Folds any value into one of two states: above 15 gives 24, otherwise 17, e.g. 84 gives 24 and 14
/// gives 17.
/// </summary>
private static int Normalize(int value)
{
return value > 15 ? 24 : 17;
}

public void Dispose()
{
// Clearing the delegate after the call makes repeated Dispose calls run the restore step only
// once; the normalization below still runs each time.
if (this.restoreAction != null)
{
this.restoreAction.Invoke();
this.restoreAction = null;
}
state = ScopeGuard3.Normalize(state);
}

private sealed class RestoreContext {

public ScopeGuard3 owner ;
public Pair2<Permission, bool> probe;
/// <summary>
/// Under the alternate binding, lowers the owner's state by 10 when the probe's second item is
/// false, e.g. 24 becomes 14.
/// </summary>
internal void ApplyRestore(){
using(Registrations.StreamRegistrations.BindFlagsAlt(probe)){
owner.state =(probe.GetSecond()) ? owner.state : (owner.state -10);
}
}
}
}
internal sealed class DefaultLabelItem:StyleDefinition2 {
public DefaultLabelItem(string name, ReportElement element):base( name,  element) {
// Starts with a horizontal scale of 1, so text keeps its natural width unless changed later.
this.HorizontalScale=1f ;
}
protected override string GetStyleName()
{
return StringDecoder2.GetString(1580692417);
}
} 

internal sealed class TangentScaler :BinaryOperatorBase{

public double ScaleByTangent(double value, double angle)
{
// The angle is first converted with AngleUnitsToDegrees, and Math.Tan of that converted figure is
// the scale factor.
angle = UnitConversion.AngleUnitsToDegrees(angle);
return value * global::System.Math.Tan(angle) ;
}}
 
/// <summary>
/// Holds the three coordinate pairs of a curve segment: two control points followed by the end
/// point, in operand order.
/// </summary>
internal sealed class CurveCommand2 :OperatorBase {

private double x1 ;
private double y1 ;
private double x2 ;
private double y2 ;
private double x3;
private double y3 ;
public CurveCommand2(double a, double b, double c, double d, double e, double f) : base() {
this.SetX1(a) ;
 this.SetY1(b) ;
 this.SetX2(c) ;
 this.SetY2(d) ;
 this.SetX3(e) ;
 this.SetY3(f) ;
} 


public double GetX1() {
return this.x1;
}

private void SetX1(double a) {
this.x1 = a;
}

public double GetY1() {
return this.y1;
}

private void SetY1(double a) {
this.y1 = a;
}

public double GetX2() {
return this.x2;
}

private void SetX2(double a) {
this.x2 = a;
}

public double GetY2() {
return this.y2;
}

private void SetY2(double a) {
this.y2 = a;
}

public double GetX3() {
return this.x3;
}

private void SetX3(double a) {
this.x3 = a;
}

public double GetY3() {
return this.y3;
}

private void SetY3(double a) {
this.y3 = a;
}

protected override void WriteOperands(IByteWriter writer) {
this.WriteReal(writer, this.GetX1());
this.WriteReal(writer, this.GetY1());
this.WriteReal(writer, this.GetX2());
this.WriteReal(writer, this.GetY2());
this.WriteReal(writer, this.GetX3());
this.WriteReal(writer, this.GetY3());
}

public override void SetOperators(global::System.Collections.Generic.IList<PdfValue> list) {
// Any count other than six disables the operator and leaves the stored coordinates as they were;
// past this check every index guard below holds.
if(list.Count != 6)
{
this.enabled = false ;
return ;
}
if( list.Count > 0){
PdfValue cel = list[0];
 this.SetX1(cel.GetDouble())   ;
 }
if(list.Count >1){
PdfValue cel=list[1];
this.SetY1(cel.GetDouble())   ;
}
if( list.Count >2){
PdfValue cel=list[2];
 this.SetX2(cel.GetDouble())   ;
}
if( list.Count >3){
PdfValue cel=list[3];
 this.SetY2(cel.GetDouble())   ;
}
if( list.Count >4){
PdfValue cel=list[4];
 this.SetX3(cel.GetDouble())   ;
}
if( list.Count >5){
PdfValue cel=list[5];
 this.SetY3(cel.GetDouble())   ;
}}

/// <summary>
/// Extends the canvas's current path; with no open path there is nothing to attach the curve to, so
/// it throws instead.
/// </summary>
protected override void ExecuteCore(PageRenderer2 page ) {
IPathBuilder7 path =page.GetCanvas().CurrentSegment();
if( path==null){
throw new global::System.InvalidOperationException();
}
// The coordinates are narrowed to float, so precision beyond single precision is lost on replay.
path.CurveTo((float)this.GetX1(),(float) this.GetY1(),(float)this.GetX2(),(float) this.GetY2(),(float) this.GetX3(),(float) this.GetY3());}

public override global::DraneZo.Operator GetOperator(int num) {
return new global::DraneZo.Operators.CurveTo(num, this) ;
}

public override void AppendTo(global::System.Text.StringBuilder buf) {
// Each operand goes through the same format string in x1 y1 x2 y2 x3 y3 order, then the operator
// name is appended last.
buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetX1())) ;
 buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetY1())) ;
 buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetX2())) ;
 buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetY2())) ;
 buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetX3())) ;
 buf.AppendFormat(StringDecoder2.GetString(1581218387), (object)OperatorBase.FormatReal(this.GetY3())) ;
 buf.Append(this.GetName()) ;
}
} internal sealed class ConcatMatrixCommand:OperatorBase {

private double a ;
private double b ;
private double c ;
private double d ;
private double e ;
private double f ;
/// <summary>
/// Arguments map by position to a through f whatever their names, e.g. the third argument becomes
/// C.
/// </summary>
public ConcatMatrixCommand(double c, double e, double u, double w, double f, double s):base() {

this.SetA(c) ;
 this.SetB(e) ;
 this.SetC(u) ;
 this.SetD(w) ;
 this.SetE(f) ;
 this.SetF(s) ;
}

internal double GetA() {
return this.a;
}

private void SetA(double value) {
this.a = value;
}

internal double GetB() {
return this.b;
}

private void SetB(double value) {
this.b = value;
}

internal double GetC() {
return this.c;
}

private void SetC(double value) {
this.c = value;
}

internal double GetD() {
return this.d;
}

private void SetD(double value) {
this.d = value;
}

internal double GetE() {
return this.e;
}

private void SetE(double value) {
this.e = value;
}

internal double GetF() {
return this.f;
}

private void SetF(double value) {
this.f = value;
}

public override void SetOperators(global::System.Collections.Generic.IList<PdfValue> list) {
// As with the curve operator, a list of any length but six disables the operator without touching
// the fields.
if(list.Count != 6)
{
this.enabled = false ;
return ;
}
// Reads from the last operand to the first; each index still goes to its own field, so the order
// does not change the outcome.
PdfValue cel = list[5];
this.SetF(cel.GetDouble());
PdfValue cel2 = list[4];
this.SetE(cel2.GetDouble());
PdfValue cel3 = list[3];
this.SetD(cel3.GetDouble());
PdfValue cel4 = list[2];
this.SetC(cel4.GetDouble());
PdfValue cel5 = list[1];
this.SetB(cel5.GetDouble());
PdfValue cel6 = list[0];
this.SetA(cel6.GetDouble());
}

protected override void WriteOperands(IByteWriter writer) {
this.WriteReal(writer, this.GetA());
this.WriteReal(writer, this.GetB());
this.WriteReal(writer, this.GetC());
this.WriteReal(writer, this.GetD());
this.WriteReal(writer, this.GetE());
this.WriteReal(writer, this.GetF());
}

protected override void ExecuteCore(PageRenderer2 page ) {
IPageContext2 canvas = page.GetCanvas();
float x = (float)this.GetA();
// Replays the six values onto the canvas in a..f order through AppendCurve, narrowed to float.
canvas.AppendCurve(x, (float)this.GetB(), (float)this.GetC(), (float)this.GetD(), (float)this.GetE(), (float)this.GetF());
}

public override global::DraneZo.Operator GetOperator(int num) {
return new global::DraneZo.Operators.ConcatenateMatrix(num, this) ;
}

public override void AppendTo(global::System.Text.StringBuilder buf) {
// Every operand is followed by one space, so a,b,c,d,e,f of 1,0,0,1,10,20 prints as "1 0 0 1 10 20
// " and then the name.
buf.Append(OperatorBase.FormatReal(this.GetA())).Append(' ');
buf.Append(OperatorBase.FormatReal(this.GetB())).Append(' ');
buf.Append(OperatorBase.FormatReal(this.GetC())).Append(' ');
buf.Append(OperatorBase.FormatReal(this.GetD())).Append(' ');
buf.Append(OperatorBase.FormatReal(this.GetE())).Append(' ');
buf.Append(OperatorBase.FormatReal(this.GetF())).Append(' ');
buf.Append(this.GetName());
}
}
#nullable enable
internal sealed class FontEncodingResolver : IStringIndexer
{
private bool? hexNames ;

public FontEncodingResolver(TextKeyResolver o)
{
// The hex-or-decimal choice is made once from the resolver's table, so later lookups do not rescan
// it.
this.hexNames = new bool?(this.DetectHexNames(o));
}

/// <summary>
/// Tries name forms in a fixed order and returns the first match; a parse failure is swallowed and
/// yields the code found so far, and an unmatched name yields char 0.
/// </summary>
public char ParseCharCode(string i)
{
bool flag;
int num = 0;
try
{
// Five characters led by 'u' carry four hex digits, e.g. "u0041" gives 0x41, the letter 'A'.
if (i.Length == 5 && i[0] == 'u')
{
num = global::System.Convert.ToInt32(i.Substring(1), 16);
return (char)num;
}
if (i.Length == 7 && i.StartsWith(StringDecoder2.GetString(1581130591)))
{
num = global::System.Convert.ToInt32(i.Substring(3), 16);
return (char)num;
}
if (this.hexNames.HasValue)
{
flag = this.hexNames.GetValueOrDefault();
}
else
{
flag = i.Length == 3 && PdfUtility.LacksPatternOne(i.Substring(0, 1)) && PdfUtility.LacksPatternTwo(i.Substring(1, 2)) && !(i.ToUpper()[0] == 'C');
}
// A two-character name that passes the second pattern check is treated as hex even when the table
// was judged decimal.
flag = flag || (i.Length == 2 && PdfUtility.LacksPatternTwo(i));
if (flag && i.Length == 3 && PdfUtility.LacksPatternOne(i.Substring(0, 1)) && PdfUtility.LacksPatternTwo(i.Substring(1, 2)))
{
// For a three-character name only the last two characters are read as hex, e.g. a tail of "41"
// gives 65.
num = global::System.Convert.ToInt32(i.Substring(1, 2), 16);
return (char)num;
}
if (flag && i.Length == 2 && PdfUtility.LacksPatternTwo(i.Substring(0, 1)) && PdfUtility.LacksPatternTwo(i.Substring(1, 1)))
{
num = global::System.Convert.ToInt32(i, 16);
}
else if (!flag && i.Length >= 2 && i.Length <= 4 && PdfUtility.LacksPatternThree(i.Substring(0, 1)) && PdfUtility.LacksPatternThree(i.Substring(1, 1)))
{
// Decimal reading applies only when hex mode is off, for two to four characters whose first two
// characters pass the third check.
num = int.Parse(i);
}
else if (i.Length >= 3 && i.Length <= 5 && i[0] != 'g' && PdfUtility.LacksPatternThree(i.Substring(1, i.Length - 1)))
{
// Otherwise skips one leading character, except 'g', and reads the rest as decimal.
num = int.Parse(i.Substring(1, i.Length - 1));
}
else if (i.Length >= 4 && i.Length <= 6 && PdfUtility.LacksPatternThree(i.Substring(2, 2)))
{
num = int.Parse(i.Substring(2));
}
}
catch (FormatException)
{
}
return (char)num;
}

/// <summary>
/// Scans every table name; decimal-looking names win over any hex evidence, and otherwise a
/// hex-looking name or a name that reappears at its own parsed index means hex.
/// </summary>
private bool DetectHexNames(TextKeyResolver r)
{
string[] array = r.GetKeyTable().__n11999421d85320db3fbda3f1();
bool matchesTable = false;
bool decimalLike = false;
bool hexLike = false;
foreach (string name in array)
{
if (name.Length >= 3 && name.Length <= 5 && PdfUtility.LacksPatternOne(name.Substring(0, 1)))
{
if (name.Length == 3 && PdfUtility.LacksPatternTwo(name.Substring(1, 2)) && !PdfUtility.LacksPatternThree(name.Substring(1, 2)))
{
hexLike = true;
}
if (name.Length > 3 && PdfUtility.LacksPatternThree(name.Substring(1, name.Length - 1)))
{
decimalLike = true;
}
if (name.Length == 3 && PdfUtility.LacksPatternThree(name.Substring(1, 2)) && !matchesTable)
{
// Parses the two-character tail as hex and looks up the table at that index, e.g. a tail "41"
// checks entry 65; only an exact match sets matchesTable.
int num = global::System.Convert.ToInt32(name.Substring(1, 2), 16);
string value = r.GetKeyTable().__nfec7cf153d2d653f908ac3b3(num);
if (name == value)
{
matchesTable = true;
}
}
}
}
if (decimalLike)
{
return false;
}
if (hexLike || matchesTable)
{
return true;
}
return false;
}
}

#nullable disable
internal sealed class GrayFillColorOperator :ValueListBase{

protected override void ExecuteCore(PageRenderer2 gsg )
{
// Installs a DeviceGray color space on the canvas state before the node for the content is built
// and handed on with that same space.
IImageProcessor dsi = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
gsg.GetCanvas().__ne9ceac9640246c4a1f0fa180().__n70a359818aac6b21c44b5b8c(dsi);
IDataSource2 feb = this.BuildNode(gsg.GetContent(), dsi);
this.RemoveNode(feb, dsi, gsg);
}

public override global::DraneZo.Operator GetOperator(int num)
{
return new global::DraneZo.Operators.SetGray(num, this);
}
} 
#nullable restore
internal sealed class TextSourceReader :ITextSource ,System.IDisposable{
#nullable enable
private global::System.IO.Stream? stream;

private string? text ;

private global::System.IO.TextReader? reader ;

private string? label ;

private string? tag ;

private string? category ;

private string? encodingName ;

private bool keepOpen ;

public global::System.IO.TextReader? GetReader()
{
return this.reader;
}

public global::System.IO.Stream? GetStream()
{
return this.stream;
}

public void SetStream(global::System.IO.Stream value)
{
this.stream = value;
// An empty or missing encoding name falls back to Config2.TextEncoding; an unknown name makes
// Encoding.GetEncoding throw.
global::System.Text.Encoding encoding = string.IsNullOrEmpty(this.encodingName) ? Config2.TextEncoding : global::System.Text.Encoding.GetEncoding(this.encodingName);
this.reader = new global::System.IO.StreamReader(value, encoding);
}

public string? GetText()
{
return this.text;
}

public void SetText(string value)
{
this.text = value;
this.reader = new global::System.IO.StringReader(value);
}

public string? GetLabel()
{
return this.label;
}

public void SetLabel(string value)
{
this.label = value;
}

public string? GetTag()
{
return this.tag;
}

public void SetTag(string value)
{
this.tag = value;
}

public string? GetCategory()
{
return this.category;
}

public void SetCategory(string value)
{
this.category = value;
}

public string? GetEncodingName()
{
return this.encodingName;
}

/// <summary>
/// Rebuilds the reader so the new encoding takes effect at once; a set stream takes precedence over
/// text.
/// </summary>
public void SetEncodingName(string value)
{
this.encodingName = value;
if (this.stream != null)
{
global::System.Text.Encoding encoding = string.IsNullOrEmpty(this.encodingName) ? Config2.TextEncoding : global::System.Text.Encoding.GetEncoding(this.encodingName);
this.reader = new global::System.IO.StreamReader(this.stream, encoding);
return;
}
if (this.text != null)
{
// Text input has no byte encoding, so it only gets a fresh StringReader from the start.
this.reader = new global::System.IO.StringReader(this.text);
}
}

public bool GetKeepOpen()
{
return this.keepOpen;
}

public void SetKeepOpen(bool value)
{
this.keepOpen = value;
}

public void Dispose()
{
this.ReleaseResources(true);
}
/// <summary>
/// Disposing a StreamReader built with this constructor also closes its stream, so the stream field
/// is dropped as well.
/// </summary>
protected void ReleaseResources(bool disposing)
{
if (disposing)
{
this.stream = null;
if (this.reader != null)
{
this.reader.Dispose();
}
this.reader = null;
}
 }
#nullable restore
}
internal sealed class BinaryDocumentFactory :ICipher
{
/// <summary>
/// Wraps the raw signature bytes, converted by the codec, in a DER sequence; the reverse direction
/// returns the input array unchanged.
/// </summary>
public AsnElement Encrypt(byte[] dt)
{
AsnElement result = DerHelpers.WrapSequence(DerSignatureCodec.FromRawSignature(dt));
return result;
}

public byte[] Decrypt(byte[] b)
{
return b;
}
}
internal sealed class WrappedItemList :AsnElement {
public TaggedOperand TryGetItem(int num)
{
// The index is widened to long to compare with the child count; indexes at or past the count give
// null.
long index = num;
if (index < GetChildCount())
{
TaggedOperand item = new TaggedOperand(this[num]);
return item;
}
return null;
}
}

#nullable enable
internal sealed class ResolverFactory
{
/// <summary>
/// Thread-static, so one flag is shared by every instance on a thread and each thread has its own.
/// </summary>
[ThreadStatic]
private static bool active ;

private LabelList? labelList ;

private DefaultTagList? tagList ;

private DefaultTokenList? tokenList ;

private LengthLimiter? handler ;

public void MarkActive()
{
ResolverFactory.active = true;
}

private LabelList GetLabelList()
{
if (this.labelList == null)
{
this.labelList = new LabelList();
}
return this.labelList;
}

private DefaultTagList GetTagList()
{
if (this.tagList == null)
{
this.tagList = new DefaultTagList();
}
return this.tagList;
}

private DefaultTokenList GetTokenList()
{
if (this.tokenList == null)
{
this.tokenList = new DefaultTokenList();
}
return this.tokenList;
}

/// <summary>
/// Only a true result is cached: once either setting reports enabled the flag sticks, while a false
/// result repeats both checks on the next call.
/// </summary>
public bool IsActive()
{
if (ResolverFactory.active)
{
return true;
}
if (EmbeddedResources3.LoadDefaultSettings() == SettingsBag.Enabled || AppConfiguration.GetStatus() == jam.Enabled)
{
ResolverFactory.active = true;
return true;
}
return false;
}

public void ClearActive()
{
ResolverFactory.active = false;
}

/// <summary>
/// Picks a lazily built list by element type, each created once per factory; any other element type
/// throws ArgumentException.
/// </summary>
public IRenderable7 ResolveFor(PdfElement element)
{
if (element is OpenTypeFont)
{
return this.GetLabelList();
}
if (element is MetadataProvider3)
{
return this.GetTokenList();
}
if (element is ScriptSession)
{
return this.GetTagList();
}
throw new global::System.ArgumentException(StringDecoder2.GetString(1580571235));
}

/// <summary>
/// One limiter per factory, created on first request and bound back to this factory.
/// </summary>
public IStringSink GetHandler()
{
if (this.handler == null)
{
this.handler = new LengthLimiter(this);
}
return this.handler;
}
} 
#nullable restore
internal sealed class IndentFormatter :TextFilter {

/// <summary>
/// Builds an indent of one unit per depth level and inserts it after every separator in s.
/// </summary>
public override string __nc8fb41e595cffe61f801d7f9(string s, ScopeContext2 a)
{
string text = string.Empty;
string text2 = string.Empty;
int num;
for (num = 0; num < a.GetDepth(); num++)
{
text += StringDecoder2.GetString(1580264655);
}
// When enabled, the indent also leads the output; if the environment's length equals the start
// offset, the end offset grows by the indent length so it still covers the text.
if (a.GetIsEnabled())
{
if (a.GetEnvironment().exgo().Length == a.GetStartOffset())
{
a.SetEndOffset(a.GetEndOffset() + text.Length);
}
text2 = text;
}
string newValue = StringDecoder2.GetString(1580706464) + text;
text2 += s.Replace(StringDecoder2.GetString(1580706464), newValue);
// Drops the indent added after a trailing separator, so with depth 2 "a" sep "b" sep becomes "a"
// sep indent "b" sep with no dangling indent.
if (s.EndsWith(StringDecoder2.GetString(1580706464), StringComparison.Ordinal) && text.Length != 0)
{
text2 = text2.Remove(text2.Length - text.Length);
}
return text2;
}
} 

internal sealed class LayoutBoxNode :PrecedenceAware {

internal override string __ncde9d737cc4c705240bd37fc(){
return StringDecoder2.GetString(1580655987);
} 

/// <summary>
/// Measures a box at origin zero; the size key picks which side comes from the extent's slot and
/// which from the given point's X.
/// </summary>
public override RectangleF MeasureBounds(Point22 eh)
{
Argument2 width = this.GetShape(0);
Argument2 height = this.GetShapeAlt(0);
PropertyId key = (PropertyId)this.GetSize().byin();
Argument2 extent;
RectangleF result;
// For the two listed keys the width comes from the extent slot and the height from X; otherwise X
// is the width, and the other shape feeds the decoration adjustment.
if ((int)key > 121 && (key == PropertyId.PR_LEFT || key == PropertyId.PR_RETRIEVE_BOUNDARY))
{
extent = height;
result = new RectangleF(0f, 0f, (float)((ITimingValues)this.GetExtent()).GetSlot(width), (float)eh.X);
}
else
{
extent = width;
result = new RectangleF(0f, 0f, (float)eh.X, (float)((ITimingValues)this.GetExtent()).GetSlot(height));
}
// Only precedence 48 gets the decoration adjustment, using the default pen and the shape chosen
// above.
if (this.GetPrecedence() == 48)
{
this.AdjustBoundsForDecorations(result, this.DefaultPen.dizg(), extent);
}
return result;
}

public override string __n3fabb84777053298af0acb1f(){
return StringDecoder2.GetString(1580716232);
} 

public override int GetId()
{
return 57;
}
} 

internal sealed class RegistryItem :ResolverBase4 {

private static Registry2<CssValue3> registry;

public override string GetKeyName()
{
return StringDecoder2.GetString(1580719152);
}

public override ValueKind2 GetValueType()
{
return ValueKind2.Color;
}

public override bool __n9d64a99af659c8417d6daca9()
{
return false;
}

public override CssValue3 GetInitialValue()
{
return ValueCatalog.Palette.afnf;
}

public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
{
return RegistryItem.registry;
}

/// <summary>
/// Builds the shared registry once per process with a single entry whose value matches the initial
/// value returned above.
/// </summary>
static RegistryItem()
{
RegistryItem.registry = new Registry2<CssValue3>();
RegistryItem.registry.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
}
}
