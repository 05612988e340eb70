/// <summary>
/// Holds reflection effect parameters, with isDefault standing for no reflection. Nine static
/// presets share start opacity, distance, fade end, bottom-left alignment and no rotation, and
/// differ in end opacity, end size and scale; fields the preset constructor leaves out keep their
/// initial values. GetEffectType returns None for a default instance, otherwise compares every
/// field except isDefault against each preset in a fixed order and returns the first match, or
/// Custom. SetEffectType copies a preset in full. The end transparency, end opacity, start opacity,
/// distance and end size setters call EnsureCustom first, which fills a base set of values on a
/// default instance; the other setters do not.
/// </summary>
internal sealed class ReflectionSettings {
internal int  startOpacity;
internal Aspose.Diagram.RectangleAlignmentType  alignment;
internal double  distance;
internal int  endSize;
internal int  scale;
internal double  stretch;
internal double  skew;
internal double  offset;
internal int  sizeOffset;
internal bool  isDefault = true;
internal int  endOpacity = 100000;
internal bool  rotateWithShape = true;
internal int  endTransparency = 100000;
internal double  fadeStart = 100000d;
internal double  fadeEnd = 100000d;

internal ReflectionSettings() {
}

internal ReflectionSettings(int startOpacity, int endTransparency, int scale, int endOpacity, int endSize,
int distance, int fadeEnd, Aspose.Diagram.RectangleAlignmentType alignment, bool rotateWithShape) {
this.isDefault = false;

this.startOpacity = startOpacity;
this.endTransparency = endTransparency;
this.scale = scale;
this.endOpacity = endOpacity;
this.distance = distance;
this.fadeEnd = fadeEnd;
this.alignment = alignment;
this.rotateWithShape = rotateWithShape;
this.endSize = endSize;

}

internal static ReflectionSettings PresetTightTouching = new ReflectionSettings( 6350, 52000, 300, 35000, 0,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetHalfTouching = new ReflectionSettings( 6350, 50000, 300, 55000, 0,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetFullTouching = new ReflectionSettings( 6350, 50000, 300, 90000, 0,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetTight4PtOffset = new ReflectionSettings( 6350, 50000, 300, 38500, 50800,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetHalf4PtOffset = new ReflectionSettings( 6350, 50000, 300, 55500, 50800,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetFull4PtOffset = new ReflectionSettings( 6350, 50000, 300, 90000, 50800,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetTight8PtOffset = new ReflectionSettings( 6350, 50000, 275, 40000, 101600,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetHalf8PtOffset = new ReflectionSettings( 6350, 50000, 300, 55500, 101600,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);
internal static ReflectionSettings PresetFull8PtOffset = new ReflectionSettings( 6350, 50000, 295, 92000, 101600,
5400000, -100000, Aspose.Diagram.RectangleAlignmentType.BottomLeft, false);

private void EnsureCustom() {
if (isDefault) {
isDefault = false;
this.endTransparency = 45000;
this.endOpacity = 65000;
this.distance = 5400000;
this.fadeEnd = -100000d;
this.alignment = Aspose.Diagram.RectangleAlignmentType.BottomLeft;
this.rotateWithShape = false;
this.endSize = 50800;
}
}

/// <summary>
///  Gets the effect type from this effect's properties 
/// </summary>
public Aspose.Diagram.ReflectionEffectType GetEffectType() {
if (isDefault) return Aspose.Diagram.ReflectionEffectType.None;

if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.FullReflection4PtOffset))) return Aspose.Diagram.ReflectionEffectType.FullReflection4PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.FullReflection8PtOffset))) return Aspose.Diagram.ReflectionEffectType.FullReflection8PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.FullReflectionTouching))) return Aspose.Diagram.ReflectionEffectType.FullReflectionTouching;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.HalfReflection4PtOffset))) return Aspose.Diagram.ReflectionEffectType.HalfReflection4PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.HalfReflection8PtOffset))) return Aspose.Diagram.ReflectionEffectType.HalfReflection8PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.HalfReflectionTouching))) return Aspose.Diagram.ReflectionEffectType.HalfReflectionTouching;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.TightReflection4PtOffset))) return Aspose.Diagram.ReflectionEffectType.TightReflection4PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.TightReflection8PtOffset))) return Aspose.Diagram.ReflectionEffectType.TightReflection8PtOffset;
if (this.EqualsSettings(GetPreset(Aspose.Diagram.ReflectionEffectType.TightReflectionTouching))) return Aspose.Diagram.ReflectionEffectType.TightReflectionTouching;

return Aspose.Diagram.ReflectionEffectType.Custom;
}

/// <summary>
///  Initialise this effect's properties from the given effect type 
/// </summary>
public void SetEffectType(Aspose.Diagram.ReflectionEffectType type) {
if (type == Aspose.Diagram.ReflectionEffectType.None) {
isDefault = true;
return;
}

isDefault = false;
ReflectionSettings p = GetPreset(type);
CopyFrom(p);
}

private static ReflectionSettings GetPreset(Aspose.Diagram.ReflectionEffectType data){

switch(data) {
case Aspose.Diagram.ReflectionEffectType.TightReflectionTouching:
return PresetTightTouching;
case Aspose.Diagram.ReflectionEffectType.TightReflection4PtOffset:
return PresetTight4PtOffset;
case Aspose.Diagram.ReflectionEffectType.TightReflection8PtOffset:
return PresetTight8PtOffset;
case Aspose.Diagram.ReflectionEffectType.HalfReflectionTouching:
return PresetHalfTouching;
case Aspose.Diagram.ReflectionEffectType.HalfReflection4PtOffset:
return PresetHalf4PtOffset;
case Aspose.Diagram.ReflectionEffectType.HalfReflection8PtOffset:
return PresetHalf8PtOffset;
case Aspose.Diagram.ReflectionEffectType.FullReflectionTouching:
return PresetFullTouching;
case Aspose.Diagram.ReflectionEffectType.FullReflection4PtOffset:
return PresetFull4PtOffset;
case Aspose.Diagram.ReflectionEffectType.FullReflection8PtOffset:
return PresetFull8PtOffset;
}
return null;
}

public double GetEndTransparency() {
return 1d - UnitConverter4.fvc(endTransparency);
}

public void SetEndTransparency(double value) {
EnsureCustom();
this.endTransparency = UnitConverter4.fvb(1d - value);
}

public double GetEndOpacity() {
return UnitConverter4.fve(endOpacity);
}

public void SetEndOpacity(double value) {
EnsureCustom();
this.endOpacity = UnitConverter4.fvd(value);
}

public double GetStartOpacity() {
return UnitConverter4.fuu(startOpacity);
}

public void SetStartOpacity(double value) {
EnsureCustom();
this.startOpacity = UnitConverter4.fuu(value);
}

public double GetDistance() {
return distance;
}

public void SetDistance(double value) {
EnsureCustom();
this.distance = value;
}

public double GetEndSize() {
return UnitConverter4.fuu(endSize);
}

/// <summary>
/// Like the other setters, this one calls EnsureCustom, so on a default instance isDefault becomes
/// false before the end size changes.
/// </summary>
public void SetEndSize(double value) {
EnsureCustom();
endSize = UnitConverter4.fuu(value);
}

internal Aspose.Diagram.RectangleAlignmentType GetAlignment() {
return alignment;
}

internal void SetAlignment(Aspose.Diagram.RectangleAlignmentType value) {
this.alignment = value;
}

internal int  GetScale() {
return scale;
}

internal void SetScale(int  value) {
this.scale = value;
}

public double  GetStretch() {
return stretch;
}

public void SetStretch(double  value) {
this.stretch = value;
}

internal double  GetSkew() {
return skew;
}

internal void SetSkew(double  value) {
this.skew = value;
}

internal double  GetOffset() {
return offset;
}

internal void SetOffset(double  value) {
this.offset = value;
}

public bool GetRotateWithShape() {
return rotateWithShape;
}

public void SetRotateWithShape(bool value) {
this.rotateWithShape = value;
}

internal int  GetSizeOffset() {
return sizeOffset;
}

internal void SetSizeOffset(int  value) {
this.sizeOffset = value;
}

internal double  GetFadeStart() {
return fadeStart;
}

internal void SetFadeStart(double  value) {
this.fadeStart = value;
}

internal double  GetFadeEnd() {
return fadeEnd;
}

internal void SetFadeEnd(double  value) {
this.fadeEnd = value;
}


internal void CopyFrom(ReflectionSettings effect)
{
this.isDefault = effect.isDefault;
this.startOpacity = effect.startOpacity;
this.distance = effect.distance;
this.endSize = effect.endSize;
this.scale = effect.scale;
this.endOpacity = effect.endOpacity;
this.stretch = effect.stretch;
this.skew = effect.skew;
this.rotateWithShape = effect.rotateWithShape;
this.alignment = effect.alignment;
this.endTransparency = effect.endTransparency;
this.sizeOffset = effect.sizeOffset;
this.offset = effect.offset;
this.fadeStart = effect.fadeStart;
this.fadeEnd = effect.fadeEnd;
}

internal bool EqualsSettings(ReflectionSettings effect)
{
if (startOpacity != effect.startOpacity) return false;
if (distance != effect.distance) return false;
if (endSize != effect.endSize) return false;
if (scale != effect.scale) return false;
if (endOpacity != effect.endOpacity) return false;
if (stretch != effect.stretch) return false;
if (skew != effect.skew) return false;
if (rotateWithShape != effect.rotateWithShape) return false;
if (alignment != effect.alignment) return false;
if (endTransparency != effect.endTransparency) return false;
if (sizeOffset != effect.sizeOffset) return false;
if (offset != effect.offset) return false;
if (fadeStart != effect.fadeStart) return false;
if (fadeEnd != effect.fadeEnd) return false;
return true;
}

}
