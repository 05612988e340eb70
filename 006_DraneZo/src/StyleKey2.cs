/// <summary>
/// An equatable key made of three CSS values and two enums. The values are read from the
/// declaration under keys 111, 112 and 108 and resolved with the node options, while the writing
/// mode and wrap mode come from the declaration. Equal keys produce equal hashes, and the setters
/// let a copy change after construction.
/// </summary>
internal struct StyleKey2:System.IEquatable<StyleKey2> {
private CssValue first;
private CssValue second;
private CssValue third;
private WritingMode2 flags;
private WrapMode2 mode;
public StyleKey2(NodeOptions options,CssStyleDeclaration declaration) {
first=CssValue.Resolve(declaration.GetValueByKey((ValueKind2)111),options);
second=CssValue.Resolve(declaration.GetValueByKey((ValueKind2)112),options);
third=CssValue.Resolve(declaration.GetValueByKey((ValueKind2)108),options);
flags=NodeOptions.dylf(declaration);
mode=NodeOptions.dylg(declaration);
}
internal CssValue GetFirst() {
return first;
}
internal void SetFirst(CssValue value) {
first=value;
}
internal CssValue GetSecond() {
return second;
}
internal void SetSecond(CssValue value) {
second=value;
}
internal CssValue GetThird() {
return third;
}
internal void SetThird(CssValue value) {
third=value;
}
internal WritingMode2 GetFlags() {
return flags;
}
internal void SetFlags(WritingMode2 value) {
flags=value;
}
internal WrapMode2 GetMode() {
return mode;
}
internal void SetMode(WrapMode2 value) {
mode=value;
}
/// <summary>
/// Folds the fields with multiply by 397 and XOR. flags and mode are cast to byte, so values that
/// differ only above the low eight bits hash alike, but Equals still tells them apart.
/// </summary>
public override int GetHashCode() {
return (((first.GetHashCode() * 397 ^ second.GetHashCode()) * 397 ^ third.GetHashCode()) * 397 ^ (byte)flags) * 397 ^ (byte)mode;
}
public override bool Equals(object obj) {
if(obj == null) {
return false;
}
if(!(obj is StyleKey2)) {
return false;
}
return Equals((StyleKey2)obj);
}
public bool Equals(StyleKey2 other) {
// Two keys are equal only when all five fields match under ==, with third and flags checked first.
if(third == other.third && flags == other.flags) {
return first == other.first && second == other.second&&mode == other.mode;
}
return false;
}
}
