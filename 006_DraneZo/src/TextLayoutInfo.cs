/// <summary>
/// Holds one laid-out line: its LineBuilder, character length, optional limit, width, height,
/// spacing and run list. Only the constructor sets these, through private setters, and internal
/// getters read them.
/// </summary>
internal struct TextLayoutInfo {
private LineBreaker2.LineBuilder font;
private int length;
private int? limit;
private float width;
private float height;
private float spacing;
private System.Collections.Generic.IList<TextSegment8> runs;
/// <summary>
/// The runs list reference is stored as given. A default instance has a null font and null runs.
/// </summary>
public TextLayoutInfo(LineBreaker2.LineBuilder lineFont,int lineLength,int? lineLimit,float lineWidth,float lineHeight,float lineSpacing,System.Collections.Generic.IList<TextSegment8> lineRuns) {
// A struct constructor must assign every field before it can call instance methods, so the whole
// struct is cleared before the setters run.
this=default(TextLayoutInfo);
SetFont(lineFont);
SetLength(lineLength);
SetLimit(lineLimit);
SetWidth(lineWidth);
SetHeight(lineHeight);
SetSpacing(lineSpacing);
SetRuns(lineRuns);
}
internal LineBreaker2.LineBuilder GetFont() {
return font;
}
private void SetFont(LineBreaker2.LineBuilder value) {
font=value;
}
internal int GetLength() {
return length;
}
private void SetLength(int value) {
length=value;
}
internal int? GetLimit() {
return limit;
}
private void SetLimit(int? value) {
limit=value;
}
internal float GetWidth() {
return width;
}
private void SetWidth(float value) {
width=value;
}
internal float GetHeight() {
return height;
}
private void SetHeight(float value) {
height=value;
}
internal float GetSpacing() {
return spacing;
}
private void SetSpacing(float value) {
spacing=value;
}
internal System.Collections.Generic.IList<TextSegment8> GetRuns() {
return runs;
}
private void SetRuns(System.Collections.Generic.IList<TextSegment8> value) {
runs=value;
}
}
