/// <summary>
/// Exposes element properties to a script layer and converts pixel data. Three ElementBinding
/// subclasses report an element name and namespace string from StringTable, then register named
/// attributes with builder.cxuh, passing a MemberKind, a getter delegate and an optional setter.
/// Reference-valued attributes go out through ValueConverter.dygb(...).dyfz(), with a null
/// reference returned as null. String attributes are wrapped with cxub on read and converted back
/// with Convert.ChangeType on write. RgbToRgb555Converter packs three-byte pixels into two-byte
/// words with five bits per channel.
/// </summary>
internal sealed class ClipPathAttributes : ElementBinding<ClipPathElement>
{
public ClipPathAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880875738);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880875790);
}
/// <summary>
/// Both attributes are registered as MemberKind.ReadOnly with a null setter delegate, so this
/// binding gives scripts no write path for them.
/// </summary>
protected override void RegisterAttributes(AttributeRegistry<ClipPathElement>.Builder builder)
{
builder.cxuh(StringTable.zlf(-880875775), MemberKind.ReadOnly, new System.Func<ClipPathElement, ScriptValue2>((ClipPathElement element) =>
{
ElementReference units=element.ClipPathUnits;
// A missing reference comes back as a null ScriptValue2 and is never passed to
// ValueConverter.dygb.
if(units==null)
{
return null;
}
return ValueConverter.dygb(units, this.ckio()).dyfz();
}
), null);
builder.cxuh(StringTable.zlf(-881162374), MemberKind.ReadOnly, GetTransform, null);
}
private ScriptValue2 GetTransform(ClipPathElement element)
{
ElementReference transform=element.Transform;
if(transform==null)
{
return null;
}
return ValueConverter.dygb(transform, this.ckio()).dyfz();
}
}
internal sealed class NameValueAttributes : ElementBinding<NameValueElement>
{
public NameValueAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880880828);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880878109);
}
protected override void RegisterAttributes(AttributeRegistry<NameValueElement>.Builder builder)
{
// All four attributes are read-write strings: each getter wraps the element's string with cxub,
// and each setter converts the incoming script value back to string.
builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadWrite, GetName, SetName);
builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, GetTypeName, SetTypeName);
builder.cxuh(StringTable.zlf(-881143530), MemberKind.ReadWrite, GetValue, SetValue);
builder.cxuh(StringTable.zlf(-880880851), MemberKind.ReadWrite, GetValueType, SetValueType);
}
private ScriptValue2 GetName(NameValueElement element)
{
return this.cxub(element.Name);
}
private void SetName(NameValueElement element, ScriptValue2 value)
{
// Convert.ChangeType to string turns numbers and booleans into their text form under the current
// culture; if apuz() yields null, the property is set to null.
element.Name=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
private ScriptValue2 GetTypeName(NameValueElement element)
{
return this.cxub(element.Type);
}
private void SetTypeName(NameValueElement element, ScriptValue2 value)
{
element.Type=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
private ScriptValue2 GetValue(NameValueElement element)
{
return this.cxub(element.Value);
}
private void SetValue(NameValueElement element, ScriptValue2 value)
{
element.Value=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
private ScriptValue2 GetValueType(NameValueElement element)
{
return this.cxub(element.ValueType);
}
private void SetValueType(NameValueElement element, ScriptValue2 value)
{
element.ValueType=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
}
internal sealed class ConditionalAttributes : ElementBinding<LinkElement2>
{
public ConditionalAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880876978);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880875790);
}
protected override void RegisterAttributes(AttributeRegistry<LinkElement2>.Builder builder)
{
// Six read-only attributes, five through named methods and one through an inline lambda, all
// following the same null-check-then-convert pattern.
builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadOnly, GetX, null);
builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadOnly, GetY, null);
builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadOnly, GetHref, null);
builder.cxuh(StringTable.zlf(-880875863), MemberKind.ReadOnly, new System.Func<LinkElement2, ScriptValue2>((LinkElement2 element) =>
{
ElementReference features=element.RequiredFeatures;
if(features==null)
{
return null;
}
return ValueConverter.dygb(features, this.ckio()).dyfz();
}
), null);
builder.cxuh(StringTable.zlf(-880875842), MemberKind.ReadOnly, GetRequiredExtensions, null);
builder.cxuh(StringTable.zlf(-880875879), MemberKind.ReadOnly, GetSystemLanguage, null);
}
private ScriptValue2 GetX(LinkElement2 element)
{
ElementReference x=element.X;
if(x==null)
{
return null;
}
return ValueConverter.dygb(x, this.ckio()).dyfz();
}
private ScriptValue2 GetY(LinkElement2 element)
{
ElementReference y=element.Y;
if(y==null)
{
return null;
}
return ValueConverter.dygb(y, this.ckio()).dyfz();
}
private ScriptValue2 GetHref(LinkElement2 element)
{
ElementReference href=element.Href;
if(href==null)
{
return null;
}
return ValueConverter.dygb(href, this.ckio()).dyfz();
}
private ScriptValue2 GetRequiredExtensions(LinkElement2 element)
{
ElementReference extensions=element.RequiredExtensions;
if(extensions==null)
{
return null;
}
return ValueConverter.dygb(extensions, this.ckio()).dyfz();
}
private ScriptValue2 GetSystemLanguage(LinkElement2 element)
{
ElementReference language=element.SystemLanguage;
if(language==null)
{
return null;
}
return ValueConverter.dygb(language, this.ckio()).dyfz();
}
}
/// <summary>
/// Bit 15 of each output word stays zero, because the three five-bit fields fill only bits 0 to 14.
/// </summary>
internal sealed class RgbToRgb555Converter : PixelConverterBase
{
public RgbToRgb555Converter()
{
}
/// <summary>
/// Each row reads width*3 bytes starting esqg*row bytes past sourceOffset and writes width*2 bytes
/// starting destinationStride*row bytes past destinationOffset.
/// </summary>
protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
{
{
int row;
int sourceIndex, destinationIndex, column, packed;
int rowStart=sourceOffset;
for(row=0;row<height;row++)
{
rowStart=sourceOffset+this.esqg*row;
destinationIndex=row*destinationStride+destinationOffset;
for(column=0;column<width;column++)
{
sourceIndex=column*3+rowStart;
byte first=source[sourceIndex++];
byte second=source[sourceIndex++];
byte third=source[sourceIndex];
// Dividing by 255/31 (8.2258...) maps 0..255 onto 0..31, and +0.5 rounds to nearest: 255 gives
// 31.0+0.5→31, 128 gives 15.56+0.5→16, 4 gives 0.49+0.5→0. The first byte fills bits 0–4, the
// second bits 5–9 and the third bits 10–14.
packed=31&(int)(first/8.225806451612904+0.5)|(31&(int)(second/8.225806451612904+0.5))<<5|(31&(int)(third/8.225806451612904+0.5))<<10;
// The word is stored low byte first; 65280 is 0xFF00, so the second byte is bits 8–15. For
// example, packed 0x7C1F writes 0x1F then 0x7C.
destination[destinationIndex++]=(byte)(packed&255);
destination[destinationIndex++]=(byte)((packed&65280)>>8);
}
}
}
}
}
