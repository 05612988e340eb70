/*
 * Abstract base for a shape record on a page. The constructor captures a formatted name, position,
 * master flag and bounds from the shape. Write emits fixed header entries, the bounds flipped
 * against the page height, an optional flags entry and the name, then the subclass body, closes
 * the element and writes the subclass tail. Static helpers write rectangles, values, coordinate
 * pairs and font-based text to a NumberFormatter.
 */
using System.Drawing;
internal abstract class ShapeRecordBase: SectionNode{
private readonly string name;
private readonly PointF position;
private readonly bool master;

protected readonly PageContentWriter owner;

private int forNoFill;

protected abstract ais GetStyle();

[ConditionalWrite(true)]
protected abstract void WriteBody(StringTableWriter writer);

[ConditionalWrite(true)]
protected abstract void WriteTail(StringTableWriter writer);

private RectangleF boundingBox = RectangleF.Empty;

protected ShapeRecordBase(PageContentWriter owner,fn ishape) :base(owner.GetSheet()){
// GetIndex() is read during construction, after the base constructor has run with the owner's
// sheet.
name = string.Format(StringTable.GetString2(-231352421),(object)ishape.exe(),(object)GetIndex());
position = ishape.exd();
master = ishape.exf();
boundingBox = ishape.__nb454e912312bcefe8bb74fe5();
this.owner = owner;
}

protected static readonly string ShapeOpenTag = StringTable.GetString2(-231352727);
protected static readonly string ShapeCloseTag = StringTable.GetString2(-231352733);
protected static readonly string MoveToTag = StringTable.GetString2(-231352715);
protected static readonly string LineToTag = StringTable.GetString2(-231352753);
protected static readonly string CurveToTag = StringTable.GetString2(-231352768);
protected static readonly string RectStartTag = StringTable.GetString2(-231352742);
protected static readonly string RectOpenTag = StringTable.GetString2(-231352787);
protected static readonly string RectCloseTag = StringTable.GetString2(-231352800);
protected static readonly string GeometryTag = StringTable.GetString2(-231352779);
protected static readonly string SetupTag = StringTable.GetString2(-231352817);

public override void Write(StringTableWriter writer) {
writer.mos(GetRow());
writer.AddEntry((SectionNode)this);
writer.mow();
writer.mov(StringTable.GetString2(-231352829),StringTable.GetString2(-231352809));
writer.mov(StringTable.GetString2(-231352604),StringTable.GetString2(-231352581));
writer.mov(StringTable.GetString2(-231352631),owner.GetIndexKey());
writer.mov(StringTable.GetString2(-231352638),azz.oaq(GetStyle()));
writer.mos(StringTable.GetString2(-231352620),4);

// Y is flipped against the page height: with height 792 and bounds Y 100, the written Y is 692;
// width and height are unchanged.
RectangleF rectF  = new RectangleF(boundingBox.X,owner.GetPageHeight() - boundingBox.Y,boundingBox.Width,boundingBox.Height);
writer.mos(StringTable.GetString2(-231352659),rectF);
// OR keeps bits from earlier calls, so once set a flag stays set across repeated Write calls.
forNoFill |= ComputeFlags();
// The flags entry is written only when some bit is set; a master shape with no other bits omits
// it.
if(this.anyProperties()){
writer.mos(StringTable.GetString2(-231352671),forNoFill);
}
writer.mot(StringTable.GetString2(-231352645),name);

// The body is written inside the element opened by mow and closed by mox, while WriteTail runs
// after WriteEnd.
WriteBody(writer);

writer.mox();
writer.WriteEnd();

WriteTail(writer);
}

protected virtual int ComputeFlags() {
// A non-master shape yields 1, a master 0; subclasses may add bits by overriding.
if (!master) return 1;
return 0;
}

protected string FormatReference(TextMeasurer measurer, ArgbColor color) {
// FormatReference and WriteSource both get the font through sheet.sxr().zqe for the measurer.
FontBase font = sheet.sxr().zqe(measurer);
return string.Format(StringTable.GetString2(-231352692),(object)NumberFormatter.jds(color),(object)font.GetCachedName(),(object)NumberFormatter.jdt(measurer.FontSize()));
}

/// <summary>
/// Writes the rectangle twice: first its exact edges, then inset by 1 on left and top and by 2 on
/// right and bottom.
/// </summary>
protected static void WriteRect(NumberFormatter dw, RectangleF r){
dw.jds(RectOpenTag);
dw.jds(r.Left);
dw.jdu();
dw.jds(r.Top);
dw.jdu();
dw.jds(r.Right);
dw.jdu();
dw.jds(r.Bottom);
dw.jds(RectCloseTag);

// With Left 10 and Right 50 the second block writes 11 and 48.
dw.jds(RectStartTag);
dw.jds(r.Left+1f);
dw.jdu();
dw.jds(r.Top+1f);
dw.jdu();
dw.jds(r.Right-2f);
dw.jdu();
dw.jds(r.Bottom-2f);
dw.jds(RectCloseTag);
}

protected static void WriteOpen(NumberFormatter dw){
dw.jds(StringTable.GetString2(-231352682));
}

protected static void WriteClose(NumberFormatter dw){
dw.jds(StringTable.GetString2(-231352969));
}

protected static void WriteRefHeader(NumberFormatter dw, ArgbColor color) {
dw.jds(NumberFormatter.jds(color));
dw.jds(StringTable.GetString2(-231353000));
}

/// <summary>
/// The font is returned so the caller can pass it to WriteNamed, which maps text through the same
/// font.
/// </summary>
protected FontDescriptorWriter WriteSource(NumberFormatter dw, TextMeasurer measurer) {
dw.jds(StringTable.GetString2(-231419428));
FontDescriptorWriter font = sheet.sxr().zqe(measurer);
dw.jds(font.GetCachedName());
dw.jdu();
dw.jds(measurer.FontSize());
dw.jds(StringTable.GetString2(-231353005));
return font;
}

protected static void WriteValue(NumberFormatter dw, float value) {
dw.jds(StringTable.GetString2(-231353050));
dw.jds(value);
dw.jds(StringTable.GetString2(-231353033));
}

/// <summary>
/// A separator is written before each coordinate, not between them.
/// </summary>
protected static void WritePair(NumberFormatter dw, float x, float y) {
dw.jdu();
dw.jds(x);
dw.jdu();
dw.jds(y);
dw.jds(StringTable.GetString2(-231353078));
}

/// <summary>
/// The text goes through font.MapCharacters rather than being written directly.
/// </summary>
protected static void WriteNamed(NumberFormatter dw, string text, FontDescriptorWriter font) {
dw.jds(StringTable.GetString2(-231417474));
font.MapCharacters(text, dw);
dw.jds(StringTable.GetString2(-231353059));
}

private bool anyProperties() {
return forNoFill != 0;
}

internal PointF GetOrigin() {
return position;
}

internal string GetLabel() {
return name;
}

internal RectangleF GetBounds() {
return boundingBox;
}

/// <summary>
/// The new bounds take effect in the next Write.
/// </summary>
internal void SetBounds(RectangleF newBoundary) {
this.boundingBox = newBoundary;
}

internal PageContentWriter GetOwner() {
return owner;
}
}
