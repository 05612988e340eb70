/// <summary>
/// Static readers that walk an XmlTokenReader over drawing-format markup and copy what they find
/// onto fill, line, 3D, scene and effect objects. Most element readers share one pattern: read the
/// element's attributes, call ResetToRoot to return to the element, then either skip it or call
/// Read to step into its children, where an AdvanceToStart loop dispatches on each child's
/// qualified name and skips anything unrecognized. ReadShapeFormat is the entry point for a shape's
/// format: it fills fill and line formats directly but keeps 3D and effect subtrees as XML text.
/// The ParseEmbedded methods and LoadThreeDParts later open a reader over such text with
/// StreamHelper, run the matching reader, and null the text field. In most readers an absent
/// attribute leaves the existing value, because assignment happens only on a match or the current
/// value is passed as the default.
/// </summary>
internal sealed class ShapeXmlReader {
internal ShapeXmlReader() {}
/// <summary>
/// The map g is only passed down to ReadTextureFill, where picture ids are resolved. Every fill
/// child is read into the object returned by EnsureFillFormat, so when several fill children
/// appear, later ones can overwrite the fill type set by earlier ones.
/// </summary>
internal static void ReadShapeFormat(XmlTokenReader c, ShapeFormat e, System.Collections.Hashtable g) {
// A self-closing element has no children to dispatch, and skipping it still moves the reader past
// it for the caller's loop.
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
// Read steps from the start tag toward the first child, and the loop runs while AdvanceToStart
// returns true; every branch consumes its child, either through a reader or through
// SkipElementContent, so the loop moves forward.
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301141953)) {
ReadNoFill(c, e.EnsureFillFormat());
} else if (c.GetQualifiedName() == StringTable.GetString(-301129522)) {
ReadSolidFill(c, e.EnsureFillFormat());
} else if (c.GetQualifiedName() == StringTable.GetString(-301150998)) {
ReadPatternFill(c, e.EnsureFillFormat());
} else if (c.GetQualifiedName() == StringTable.GetString(-301151013)) {
ReadGradientFill(c, e.EnsureFillFormat());
} else if (c.GetQualifiedName() == StringTable.GetString(-301151020)) {
ReadTextureFill(c, e.EnsureFillFormat(), g);
} else if (c.GetQualifiedName() == StringTable.GetString(-301418279)) {
ReadLineFormat(c, e.EnsureLineFormat());
} else if (c.GetQualifiedName() == StringTable.GetString(-301151209)) {
// These two 3D children are not parsed here: their XML text is kept in sceneXml and shapeXml, the
// same fields LoadThreeDParts reads, parses and clears.
e.EnsureThreeDFormat().sceneXml = c.ToXmlString();
} else if (c.GetQualifiedName() == StringTable.GetString(-301151092)) {
e.EnsureThreeDFormat().shapeXml = c.ToXmlString();
} else if (c.GetQualifiedName() == StringTable.GetString(-301151179)) {
// The effects subtree is also stored as raw text; ParseEmbeddedEffects is the reader that turns an
// xml field of this kind into blur, glow, shadow and reflection settings.
e.EnsureEffects().xml = c.ToXmlString();
} else if (c.GetQualifiedName() == StringTable.GetString(-301151035)) {
// ReadShapeName stores this child's XML text in Note, while the next branch stores a different
// child's XML text in Name; neither text is parsed further.
ReadShapeName(c, e);
} else if (c.GetQualifiedName() == StringTable.GetString(-301125070)) {
e.Name = c.ToXmlString();
} else {
c.SkipElementContent();
}
}
}
/// <summary>
/// The fill becomes none whatever the element contains; its content is skipped, so any children are
/// ignored.
/// </summary>
internal static void ReadNoFill(XmlTokenReader c, Aspose.Cells.Drawing.FillFormat e) {
e.FillType = Aspose.Cells.Drawing.FillType.None;
c.SkipElementContent();
}
/// <summary>
/// Returns null for an empty element, so callers can tell a missing color from a parsed one;
/// otherwise ReadColor reads and consumes the element.
/// </summary>
internal static CellColor2 ReadOptionalNode(XmlTokenReader c) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return null;
} else {
return BulletIdReader.ReadColor(c);
}
}
/// <summary>
/// The fill type is set before the empty check, unlike the pattern, gradient and texture readers,
/// so an empty element still switches the fill to Solid and leaves its existing color in place.
/// </summary>
internal static void ReadSolidFill(XmlTokenReader c, Aspose.Cells.Drawing.FillFormat e) {
e.FillType = Aspose.Cells.Drawing.FillType.Solid;
Aspose.Cells.Drawing.SolidFill g = e.SolidFill;
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
g.color = BulletIdReader.ReadColor(c);
}
internal static void ReadPatternFill(XmlTokenReader c, Aspose.Cells.Drawing.FillFormat e) {
// An empty element returns before the fill type is changed, so the previous fill type survives.
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
e.FillType = Aspose.Cells.Drawing.FillType.Pattern;
Aspose.Cells.Drawing.PatternFill g = e.PatternFill;
// The pattern attribute is optional; when it is missing, the PatternFill keeps its current
// pattern.
string i = c.GetAttributeValue(StringTable.GetString(-301127190), null);
if (i != null) {
g.Pattern = EnumStringConverter.TextToFillPattern(i);
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
// Foreground and background children are read only when they have content; an empty one is skipped
// and the old color stays.
if (c.GetQualifiedName() == StringTable.GetString(-301154090) && !c.IsEmptyElement()) {
g.foregroundColor = BulletIdReader.ReadColor(c);
} else if (c.GetQualifiedName() == StringTable.GetString(-301154110) && !c.IsEmptyElement()) {
g.backgroundColor = BulletIdReader.ReadColor(c);
} else {
c.SkipElementContent();
}
}
}
internal static void ReadGradientFill(XmlTokenReader c, Aspose.Cells.Drawing.FillFormat e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
e.FillType = Aspose.Cells.Drawing.FillType.Gradient;
Aspose.Cells.Drawing.GradientFill g = e.GradientFill;
// rotateWithShape passes its current value as the default, so a missing attribute keeps that
// value.
g.rotateWithShape = c.GetAttributeBool(StringTable.GetString(-301116042), null, g.rotateWithShape);
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301154077)) {
ReadGradientStops(c, g);
} else if (c.GetQualifiedName() == StringTable.GetString(-301417100)) {
// Each linear child replaces shade with a fresh GradientRect before reading, so the defaults
// passed for angle and scaled come from the object GetLinearShade returns after that replacement.
// A later path child replaces shade again, so the last shade child in the document wins.
g.shade = new GradientRect();
GradientRect i = g.GetLinearShade();
i.angle = c.GetAttributeInt(StringTable.GetString(-301452496), null, i.angle);
i.scaled = c.GetAttributeBool(StringTable.GetString(-301159864), null, i.scaled);
c.SkipElementContent();
} else if (c.GetQualifiedName() == StringTable.GetString(-301288942)) {
// A path child likewise gets a new FillRect, which ReadGradientPath then fills through
// GetPathShade.
g.shade = new FillRect();
ReadGradientPath(c, g);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159510)) {
// The tile rectangle is read from attributes only, and its children are skipped.
ReadFillRect(c, g.GetTileRect());
} else {
c.SkipElementContent();
}
}
}
private static void ReadGradientPath(XmlTokenReader c, Aspose.Cells.Drawing.GradientFill e) {
FillRect g = e.GetPathShade();
string i = c.GetAttributeValue(StringTable.GetString(-301288942), null);
if (i != null) {
// pathType changes only when the attribute is present; ParseTriState converts its text.
g.pathType = EnumStringConverter.ParseTriState(i);
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301159493)) {
ReadFillRect(c, g);
} else {
c.SkipElementContent();
}
}
}
private static void ReadFillRect(XmlTokenReader c, FillRect e) {
// Each side passes its current value as the default, and a side with no attribute is never
// assigned, so a partial rectangle keeps its other sides. Example: an element with only one side
// attribute updates that side and leaves the other three untouched.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
string g = c.GetQualifiedName();
if (g == StringTable.GetString(-301432565)) {
e.left = c.ReadValueInt(e.left);
} else if (g == StringTable.GetString(-301371552)) {
e.top = c.ReadValueInt(e.top);
} else if (g == StringTable.GetString(-301432573)) {
e.right = c.ReadValueInt(e.right);
} else if (g == StringTable.GetString(-301371544)) {
e.bottom = c.ReadValueInt(e.bottom);
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
private static void ReadGradientStops(XmlTokenReader c, Aspose.Cells.Drawing.GradientFill e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
// Each stop is built with the owning collection, given a position and a color, then appended with
// AddStop, so stops are added in document order.
if (c.GetQualifiedName() == StringTable.GetString(-301154081)) {
Aspose.Cells.Drawing.GradientStop g = new Aspose.Cells.Drawing.GradientStop(e.GradientStops);
string i = c.GetAttributeValue(StringTable.GetString(-301129266), null);
if (i != null) {
// The parsed number is divided by 1000: an attribute of 50000 gives a Position of 50. Without the
// attribute, the stop keeps whatever Position its constructor set.
g.Position = EnumStringConverter.ParseNumber(i) / 1000d;
}
// ReadColor consumes the stop element itself, which is why this branch ends without
// SkipElementContent.
g.color = BulletIdReader.ReadColor(c);
e.GradientStops.AddStop(g);
} else {
c.SkipElementContent();
}
}
}
internal static void ReadTextureFill(XmlTokenReader c, Aspose.Cells.Drawing.FillFormat e, System.Collections.Hashtable g) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
// As with the pattern and gradient readers, an empty element has already returned, so the fill
// type changes only for an element with content.
e.FillType = Aspose.Cells.Drawing.FillType.Texture;
Aspose.Cells.Drawing.TextureFill i = e.TextureFill;
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301116848)) {
// The picture id in this child is resolved against g inside ReadBlip.
ReadBlip(c, i, g);
} else if (c.GetQualifiedName() == StringTable.GetString(-301321023)) {
ReadPicFormatOption(c, i);
} else if (c.GetQualifiedName() == StringTable.GetString(-301154171)) {
ReadTileOption(c, i);
} else {
c.SkipElementContent();
}
}
}
private static void ReadTileOption(XmlTokenReader c, Aspose.Cells.Drawing.TextureFill e) {
// A new TilePicOption replaces the old one even when the element has no attributes, so earlier
// tiling values are dropped, and any attribute missing here stays at the new object's default.
e.TilePicOption = new Aspose.Cells.Drawing.TilePicOption();
if (c.HasAttributes()) {
Aspose.Cells.Drawing.TilePicOption g = e.TilePicOption;
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301159909)) {
// Offsets are stored as read, with 0 passed as the fallback to ReadValueDouble.
g.OffsetX = c.ReadValueDouble(0d);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159918)) {
g.OffsetY = c.ReadValueDouble(0d);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111667)) {
// Scales are divided by 1000: a value of 100000 becomes 100.
g.ScaleX = c.ReadValueDouble(0d) / 1000d;
} else if (c.GetQualifiedName() == StringTable.GetString(-301111676)) {
g.ScaleY = c.ReadValueDouble(0d) / 1000d;
} else if (c.GetQualifiedName() == StringTable.GetString(-301159927)) {
g.MirrorType = EnumStringConverter.ParseMirror(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301128780)) {
g.AlignmentType = EnumStringConverter.ParseRectangleAlignment(c.GetValue());
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
private static void ReadBlip(XmlTokenReader c, Aspose.Cells.Drawing.TextureFill e, System.Collections.Hashtable g) {
string i = c.GetAttributeValue(StringTable.GetString(-301242147), StringTable.GetString(-301082292));
// With no id, nothing is loaded and the texture keeps its old
// image.
if (i == null) {
c.SkipElementContent();
return;
}
// g must map every referenced id to a FilePathInfo, because the looked-up entry is cast and used
// without a null check.
FilePathInfo o = (FilePathInfo)g[i];
// The image data is set before the empty check, so even an empty element replaces the texture's
// image.
e.SetImageData(o.Acquire(true));
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301150319)) {
// Transparency uses its current value as the default, so a child without the attribute leaves it
// unchanged; the skip that follows consumes the child.
e.SetTransparency(c.GetAttributeInt(StringTable.GetString(-301112284), null, e.GetTransparency()));
c.SkipElementContent();
} else {
c.SkipElementContent();
}
}
}
private static void ReadPicFormatOption(XmlTokenReader c, Aspose.Cells.Drawing.TextureFill e) {
// A new PicFormatOption replaces any previous one before the empty check, so even an empty element
// resets it.
e.PicFormatOption = new Aspose.Cells.Drawing.PicFormatOption();
Aspose.Cells.Drawing.PicFormatOption g = e.PicFormatOption;
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301154062)) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
string i = c.GetQualifiedName();
if (i == StringTable.GetString(-301432565)) {
// The current sides, cast to int, serve as defaults; a side with no attribute is never assigned
// and keeps its value.
g.Left = c.ReadValueInt((int)g.Left);
} else if (i == StringTable.GetString(-301371552)) {
g.Top = c.ReadValueInt((int)g.Top);
} else if (i == StringTable.GetString(-301432573)) {
g.Right = c.ReadValueInt((int)g.Right);
} else if (i == StringTable.GetString(-301371544)) {
g.Bottom = c.ReadValueInt((int)g.Bottom);
}
}
c.ResetToRoot();
}
c.SkipElementContent();
} else {
c.SkipElementContent();
}
}
}
internal static void ReadLineFormat(XmlTokenReader c, Aspose.Cells.Drawing.LineFormat e) {
// Element attributes are read before the children. The dash branch below depends on this order,
// because ParseDashStyle receives CapType, which is set from these attributes.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301377936)) {
// Width goes through SetWidth, with 0 passed as the fallback to ReadValueInt.
e.SetWidth(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301318955)) {
e.CapType = EnumText.ParseCapType(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301131118)) {
e.CompoundType = EnumText.ParseCompoundType(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301128780)) {
e.SetAlignment(EnumText.ParseLineAlignment(c.GetValue()));
}
}
c.ResetToRoot();
}
// An empty element still has its attributes applied, because this check comes after them.
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301141953)) {
// The LineFormat is passed where the fill readers expect a FillFormat, so they set the fill type
// and colors on it.
ReadNoFill(c, e);
} else if (c.GetQualifiedName() == StringTable.GetString(-301129522)) {
ReadSolidFill(c, e);
} else if (c.GetQualifiedName() == StringTable.GetString(-301151013)) {
ReadGradientFill(c, e);
} else if (c.GetQualifiedName() == StringTable.GetString(-301150998)) {
ReadPatternFill(c, e);
} else if (c.GetQualifiedName() == StringTable.GetString(-301131121)) {
// ReadValueAttribute returns the attribute text and skips the element; a missing attribute gives
// null and leaves DashStyle unchanged.
string i = ReadValueAttribute(c);
if (i != null) {
e.DashStyle = EnumText.ParseDashStyle(i, e.CapType);
}
} else if (c.GetQualifiedName() == StringTable.GetString(-301132960)) {
// Each of the three join children sets JoinType outright, so if more than one appears, the last in
// document order wins.
e.JoinType = Aspose.Cells.Drawing.LineJoinType.Miter;
c.SkipElementContent();
} else if (c.GetQualifiedName() == StringTable.GetString(-301321971)) {
e.JoinType = Aspose.Cells.Drawing.LineJoinType.Round;
c.SkipElementContent();
} else if (c.GetQualifiedName() == StringTable.GetString(-301154242)) {
e.JoinType = Aspose.Cells.Drawing.LineJoinType.Bevel;
c.SkipElementContent();
} else if (c.GetQualifiedName() == StringTable.GetString(-301131016)) {
// true selects the begin arrowhead properties and false the end ones.
ReadArrowhead(c, e, true);
} else if (c.GetQualifiedName() == StringTable.GetString(-301131030)) {
ReadArrowhead(c, e, false);
} else if (c.GetQualifiedName() == StringTable.GetString(-301146915)) {
// The custom style is set before segments are read, so even an element with no segment children
// marks the dash as custom.
e.DashStyle = Aspose.Cells.Drawing.MsoLineDashStyle.Custom;
ReadCustomDash(c, e);
} else {
c.SkipElementContent();
}
}
}
private static void ReadCustomDash(XmlTokenReader c, Aspose.Cells.Drawing.LineFormat e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
// Each matching child adds one segment from two integer attributes, each read with 0 as its
// fallback. Every child, matching or not, is then skipped. Example: a child whose two attributes
// are 400 and 300 calls AddSegment(400, 300).
if (c.GetQualifiedName() == StringTable.GetString(-301124254)) {
int g = c.GetAttributeInt(StringTable.GetString(-301457252), null, 0);
int i = c.GetAttributeInt(StringTable.GetString(-301159545), null, 0);
e.GetCustomDash().AddSegment(g, i);
}
c.SkipElementContent();
}
}
private static void ReadArrowhead(XmlTokenReader c, Aspose.Cells.Drawing.LineFormat e, bool g) {
// The flag g chooses between the Begin and End length, style and width properties; each value goes
// through its EnumText parser, and the element's content is skipped without looking at children.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301131053)) {
if (g) {
e.BeginArrowheadLength = EnumText.ParseArrowheadLength(c.GetValue());
} else {
e.EndArrowheadLength = EnumText.ParseArrowheadLength(c.GetValue());
}
} else if (c.GetQualifiedName() == StringTable.GetString(-301357884)) {
if (g) {
e.BeginArrowheadStyle = EnumText.ParseArrowheadStyle(c.GetValue());
} else {
e.EndArrowheadStyle = EnumText.ParseArrowheadStyle(c.GetValue());
}
} else if (c.GetQualifiedName() == StringTable.GetString(-301377936)) {
if (g) {
e.BeginArrowheadWidth = EnumText.ParseArrowheadWidth(c.GetValue());
} else {
e.EndArrowheadWidth = EnumText.ParseArrowheadWidth(c.GetValue());
}
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
internal static void ParseEmbeddedPart(string c, TextBody e) {
// Opens a reader over e.xml, sets its text mode to None, and calls Read once so that
// ReadPartContent starts on the first node of that text.
XmlTokenReader g = StreamHelper.OpenFile(e.xml, false);
g.SetTextMode(ReaderFlag.None);
g.Read();
ReadPartContent(g, e);
// xml is cleared only after ReadPartContent returns, so if parsing throws, the text stays set.
e.xml = null;
}
/// <summary>
/// Which ReadSceneElement or ReadSceneDetails overload runs for each child is fixed at compile time
/// by the return types of GetCamera, GetBackdrop and GetLightRig.
/// </summary>
internal static void ReadPartContent(XmlTokenReader c, TextBody e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301146930)) {
ReadSceneElement(c, e.GetCamera());
} else if (c.GetQualifiedName() == StringTable.GetString(-301150939)) {
ReadSceneElement(c, e.GetBackdrop());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147073)) {
ReadSceneDetails(c, e.GetLightRig());
} else {
c.SkipElementContent();
}
}
}
/// <summary>
/// Uses the same dispatch as ReadPartContent, but on a ThreeDFormat; LoadThreeDParts feeds it the
/// text kept in sceneXml.
/// </summary>
internal static void ReadThreeDProperties(XmlTokenReader c, Aspose.Cells.Drawing.ThreeDFormat e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301146930)) {
ReadSceneElement(c, e.GetCamera());
} else if (c.GetQualifiedName() == StringTable.GetString(-301150939)) {
ReadSceneElement(c, e.GetBackdrop());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147073)) {
ReadSceneDetails(c, e.GetLightRig());
} else {
c.SkipElementContent();
}
}
}
/// <summary>
/// Reads the three vectors of this element.
/// </summary>
private static void ReadSceneElement(XmlTokenReader c, TextInsets e) {
// Each of the three recognized children fills the object held in anchor, normal or up, through the
// ReadSceneElement overload that matches that field's type.
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301129197)) {
ReadSceneElement(c, e.anchor);
} else if (c.GetQualifiedName() == StringTable.GetString(-301404498)) {
ReadSceneElement(c, e.normal);
} else if (c.GetQualifiedName() == StringTable.GetString(-301160351)) {
ReadSceneElement(c, e.up);
} else {
c.SkipElementContent();
}
}
}
private static void ReadSceneElement(XmlTokenReader c, OffsetVector e) {
// Only attributes are read; any children of this element are skipped.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301103179)) {
e.x = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301147096)) {
e.y = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301147097)) {
e.z = c.ReadValueInt(0);
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
private static void ReadSceneElement(XmlTokenReader c, TextEffects e) {
// Field of view, preset and zoom go through setters, with the preset text converted by
// ParseCameraPreset. The one recognized child is handed to ReadSceneDetails for latitude,
// longitude and revolution on the same object.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301160360)) {
e.SetFieldOfView(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301127190)) {
e.SetPreset(EnumStringConverter.ParseCameraPreset(c.GetValue()));
} else if (c.GetQualifiedName() == StringTable.GetString(-301160362)) {
e.SetZoom(c.ReadValueInt(0));
}
}
c.ResetToRoot();
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301128985)) {
ReadSceneDetails(c, e);
} else {
c.SkipElementContent();
}
}
}
private static void ReadSceneDetails(XmlTokenReader c, TextEffects e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301111355)) {
e.SetLatitude(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301111501)) {
e.SetLongitude(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301111511)) {
e.SetRevolution(c.ReadValueInt(0));
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
/// <summary>
/// Matches the same three attribute names that ReadSceneDetails(TextEffects) uses, but stores them
/// as rotation, elevation and distance.
/// </summary>
private static void ReadSceneElement(XmlTokenReader c, LightingSettings e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301111355)) {
e.SetRotation(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301111501)) {
e.SetElevation(c.ReadValueInt(0));
} else if (c.GetQualifiedName() == StringTable.GetString(-301111511)) {
e.SetDistance(c.ReadValueInt(0));
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
/// <summary>
/// Rig type and direction come from attributes. The one recognized child, the same child name that
/// ReadSceneElement(TextEffects) sends on, is read by ReadSceneElement(LightingSettings).
/// </summary>
private static void ReadSceneDetails(XmlTokenReader c, LightingSettings e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301111441)) {
e.SetRigType(EnumStringConverter.ParseLightRig(c.GetValue()));
} else if (c.GetQualifiedName() == StringTable.GetString(-301254704)) {
e.SetRigDirection(EnumStringConverter.ParseLightRigDirectionType(c.GetValue()));
}
}
c.ResetToRoot();
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301128985)) {
ReadSceneElement(c, e);
} else {
c.SkipElementContent();
}
}
}
internal static void LoadThreeDParts(Aspose.Cells.Drawing.ThreeDFormat c) {
// Each stored text is parsed only when present, so calling this again after both fields are nulled
// does nothing. shapeXml goes to ReadThreeDLighting first, and sceneXml goes to
// ReadThreeDProperties second.
if (c.shapeXml != null) {
XmlTokenReader e = StreamHelper.OpenFile(c.shapeXml, false);
e.SetTextMode(ReaderFlag.None);
e.Read();
ReadThreeDLighting(e, c);
c.shapeXml = null;
}
if (c.sceneXml != null) {
XmlTokenReader g = StreamHelper.OpenFile(c.sceneXml, false);
g.SetTextMode(ReaderFlag.None);
g.Read();
ReadThreeDProperties(g, c);
c.sceneXml = null;
}
}
internal static void ParseEmbeddedFormat(string c, Scene3D e) {
// Follows the same open, Read and clear sequence as ParseEmbeddedPart, here for a Scene3D's xml
// through ReadLayoutProperties.
XmlTokenReader g = StreamHelper.OpenFile(e.xml, false);
g.SetTextMode(ReaderFlag.None);
g.Read();
ReadLayoutProperties(g, e);
e.xml = null;
}
internal static void ReadLayoutProperties(XmlTokenReader c, Scene3D e) {
// Numeric attributes go straight into fields, and the material goes through SetPresetMaterial.
// Bevel children reset and refill the Bevel objects from GetTopBevel and GetBottomBevel through
// ReadBevel(Bevel).
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301382564)) {
e.z = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111472)) {
e.extrusionHeight = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159789)) {
e.contourWidth = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111481)) {
e.SetPresetMaterial(EnumStringConverter.ParsePresetMaterialType(c.GetValue()));
}
}
c.ResetToRoot();
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301159796)) {
ReadBevel(c, e.GetTopBevel());
} else if (c.GetQualifiedName() == StringTable.GetString(-301159681)) {
ReadBevel(c, e.GetBottomBevel());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147106)) {
// Colors replace any earlier value with no empty check, so an empty color child is passed to
// ReadColor as well.
e.extrusionColor = BulletIdReader.ReadColor(c);
} else if (c.GetQualifiedName() == StringTable.GetString(-301147133)) {
e.contourColor = BulletIdReader.ReadColor(c);
} else {
c.SkipElementContent();
}
}
}
internal static void ReadThreeDLighting(XmlTokenReader c, Aspose.Cells.Drawing.ThreeDFormat e) {
// Mirrors ReadLayoutProperties for a ThreeDFormat, except that presetMaterial is set as a field
// and bevels go through ReadBevel(ThreeDFormat, bool), where false means top and true means
// bottom.
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301382564)) {
e.z = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111472)) {
e.extrusionHeight = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159789)) {
e.contourWidth = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111481)) {
e.presetMaterial = EnumStringConverter.ParsePresetMaterialType(c.GetValue());
}
}
c.ResetToRoot();
}
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301159796)) {
ReadBevel(c, e, false);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159681)) {
ReadBevel(c, e, true);
} else if (c.GetQualifiedName() == StringTable.GetString(-301147106)) {
e.extrusionColor = BulletIdReader.ReadColor(c);
} else if (c.GetQualifiedName() == StringTable.GetString(-301147133)) {
e.contourColor = BulletIdReader.ReadColor(c);
} else {
c.SkipElementContent();
}
}
}
private static void ReadBevel(XmlTokenReader c, Aspose.Cells.Drawing.ThreeDFormat e, bool g) {
// -1 marks width and height as not given, so only attributes that were present are applied; an
// attribute whose value reads as -1 is also treated as absent.
int i = -1;
int o = -1;
// The bevel type falls back to Circle and, unlike width and height, is always written, so a bevel
// child with no attributes still resets the type. Example: a child with only a width of 50800 sets
// type Circle and width 50800 and leaves height alone.
Aspose.Cells.Drawing.BevelType v = Aspose.Cells.Drawing.BevelType.Circle;
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301377936)) {
i = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301377944)) {
o = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301127190)) {
v = EnumStringConverter.ParseBevelType(c.GetValue());
}
}
c.ResetToRoot();
}
c.SkipElementContent();
if (g) {
e.SetBottomBevelType(v);
if (i != -1) {
e.SetBottomBevelWidth(i);
}
if (o != -1) {
e.SetBottomBevelHeight(o);
}
} else {
e.SetTopBevelType(v);
if (i != -1) {
e.SetTopBevelWidth(i);
}
if (o != -1) {
e.SetTopBevelHeight(o);
}
}
}
private static void ReadBevel(XmlTokenReader c, Aspose.Cells.Drawing.Bevel e) {
// Width, height and type are reset to 76200, 76200 and Circle before the attributes are read, so a
// missing attribute yields these values rather than the previous ones, unlike
// ReadBevel(ThreeDFormat, bool).
e.width = 76200;
e.height = 76200;
e.bevelType = Aspose.Cells.Drawing.BevelType.Circle;
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301377936)) {
e.width = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301377944)) {
e.height = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301127190)) {
e.bevelType = EnumStringConverter.ParseBevelType(c.GetValue());
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
internal static void ReadShapeName(XmlTokenReader c, ShapeFormat e) {
e.Note = c.ToXmlString();
}
internal static void ParseEmbeddedEffects(string c, EffectList e) {
XmlTokenReader g = StreamHelper.OpenFile(e.xml, false);
g.SetTextMode(ReaderFlag.None);
g.Read();
ReadEffectGroups(g, e);
e.xml = null;
}
internal static void ReadEffectGroups(XmlTokenReader c, EffectList e) {
// Each shadow child first records its kind on the shadow and then reads into the matching shadow
// object, so the last shadow child decides the kind. The soft-edge child is read as one attribute,
// with the current radius as its default.
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301147022)) {
// The ReadEffect overloads for this child and for the glow and reflection children are chosen from
// the return types of their getters.
ReadEffect(c, e.GetBlur());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147025)) {
ReadEffect(c, e.GetGlow());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147036)) {
e.GetShadow().SetKind(ShadowKind.Inner);
ReadEffect(c, e.GetShadow().GetInnerShadow());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147052)) {
e.GetShadow().SetKind(ShadowKind.Outer);
ReadEffect(c, e.GetShadow().GetOuterShadow());
} else if (c.GetQualifiedName() == StringTable.GetString(-301147068)) {
e.GetShadow().SetKind(ShadowKind.Preset);
ReadEffect(c, e.GetShadow().GetPresetShadow());
} else if (c.GetQualifiedName() == StringTable.GetString(-301146699)) {
ReadEffect(c, e.GetReflection());
} else if (c.GetQualifiedName() == StringTable.GetString(-301146716)) {
e.SetSoftEdgeRadius(c.GetAttributeInt(StringTable.GetString(-301416996), null, e.GetSoftEdgeRadius()));
c.SkipElementContent();
} else {
c.SkipElementContent();
}
}
}
private static void ReadEffect(XmlTokenReader c, Aspose.Cells.Drawing.ReflectionEffect e) {
// isEmpty is cleared before any attribute is read, so the element's presence alone marks the
// effect as set, even with no attributes.
e.isEmpty = false;
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301116104)) {
e.blurRadius = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301432453)) {
e.distance = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301254704)) {
e.direction = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111667)) {
// Scale, opacity and position values go through ParseNumber, while distance, direction, skew and
// fade direction are read as integers.
e.scaleX = EnumStringConverter.ParseNumber(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301111676)) {
e.scaleY = EnumStringConverter.ParseNumber(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301111565)) {
e.skewX = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301412144)) {
e.skewY = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301128780)) {
e.alignment = EnumStringConverter.ParseRectangleAlignment(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301116042)) {
e.rotateWithShape = c.ReadValueBool(false);
} else if (c.GetQualifiedName() == StringTable.GetString(-301116156)) {
e.fadeDirection = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301116118)) {
e.startOpacity = EnumStringConverter.ParseNumber(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301116128)) {
e.startPosition = EnumStringConverter.ParseNumber(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301116132)) {
e.endOpacity = EnumStringConverter.ParseNumber(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301116151)) {
e.endPosition = EnumStringConverter.ParseNumber(c.GetValue());
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
private static void ReadEffect(XmlTokenReader c, ShadowEffectWrapper e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301127190)) {
e.presetName = c.ReadValueString();
} else if (c.GetQualifiedName() == StringTable.GetString(-301432453)) {
e.distance = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301254704)) {
e.direction = c.ReadValueInt(0);
}
}
c.ResetToRoot();
}
// ReadColor runs after the attribute pass and consumes the element, so this overload and the two
// that follow end without SkipElementContent.
e.color = BulletIdReader.ReadColor(c);
}
private static void ReadEffect(XmlTokenReader c, OuterShadowEffect e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301116104)) {
e.blurRadius = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301432453)) {
e.distance = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301254704)) {
e.direction = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111667)) {
// Unlike the ReflectionEffect overload, scaleX and scaleY are read here as integers.
e.scaleX = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111676)) {
e.scaleY = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301111565)) {
e.skewX = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301412144)) {
e.skewY = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301128780)) {
e.alignment = EnumStringConverter.ParseRectangleAlignment(c.GetValue());
} else if (c.GetQualifiedName() == StringTable.GetString(-301116042)) {
e.rotateWithShape = c.ReadValueBool(false);
}
}
c.ResetToRoot();
}
e.color = BulletIdReader.ReadColor(c);
}
private static void ReadEffect(XmlTokenReader c, ShadowEffectAdapter e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301116104)) {
e.blurRadius = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301432453)) {
e.distance = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301254704)) {
e.direction = c.ReadValueInt(0);
}
}
c.ResetToRoot();
}
e.color = BulletIdReader.ReadColor(c);
}
/// <summary>
/// Only the radius attribute is read; the color comes from the element's content through ReadColor.
/// </summary>
private static void ReadEffect(XmlTokenReader c, Aspose.Cells.Drawing.GlowEffect e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301416996)) {
e.radius = c.ReadValueInt(0);
}
}
c.ResetToRoot();
}
e.color = BulletIdReader.ReadColor(c);
}
private static void ReadEffect(XmlTokenReader c, SoftEdgeEffect e) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
if (c.GetQualifiedName() == StringTable.GetString(-301416996)) {
e.radius = c.ReadValueInt(0);
} else if (c.GetQualifiedName() == StringTable.GetString(-301159770)) {
// Grow passes true as its fallback to ReadValueBool, while rotateWithShape elsewhere passes false.
e.SetGrow(c.ReadValueBool(true));
}
}
c.ResetToRoot();
}
c.SkipElementContent();
}
/// <summary>
/// Returns null when the attribute is missing. The element is skipped either way, so callers must
/// not read it again.
/// </summary>
private static string ReadValueAttribute(XmlTokenReader c) {
string e = c.GetAttributeValue(StringTable.GetString(-301377566), null);
c.SkipElementContent();
return e;
}
internal static void ReadShapeEffects(XmlTokenReader c, Aspose.Cells.Drawing.Shape e) {
if (c.IsEmptyElement()) {
c.SkipElementContent();
return;
}
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
// Walks two levels: the children of the first recognized element are scanned for one kind of
// grandchild, whose attribute sets rotate-with-shape on the outer shadow.
if (c.GetQualifiedName() == StringTable.GetString(-301125075)) {
c.Read();
while (DocumentHelpers.AdvanceToStart(c)) {
if (c.GetQualifiedName() == StringTable.GetString(-301146731)) {
if (c.HasAttributes()) {
while (c.MoveToNextAttribute()) {
// The attribute is applied only when GetOuterShadow returns an object; otherwise it is read past
// and ignored.
if (c.GetQualifiedName() == StringTable.GetString(-301377566) && e.ShadowEffect.GetOuterShadow() != null) {
e.ShadowEffect.GetOuterShadow().SetRotateWithShape(c.ReadValueBool(false));
}
}
c.ResetToRoot();
}
c.SkipElementContent();
} else {
c.SkipElementContent();
}
}
} else {
c.SkipElementContent();
}
}
}
}
