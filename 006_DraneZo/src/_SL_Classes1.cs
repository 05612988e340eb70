/// <summary>
/// Holds pixel converters, script bindings for element properties and methods, type descriptors,
/// and a variable-width code writer. Each PixelConverterBase subclass walks height rows in
/// ConvertPixels, starting each source row esqg*row bytes past sourceOffset and each destination
/// row destinationStride*row bytes past destinationOffset. PaletteDitherConverter must run
/// BuildDitherTable first, because ConvertPixels reads the table, dane and danf that it sets. The
/// ElementBinding subclasses register attributes and methods on a builder, wrapping values with
/// cxub or ValueConverter and converting script values back with Convert.ChangeType or a direct
/// cast. The descriptor classes map a CLR type to HostObjectBridge.objectType, some registering
/// named constants, and LzwBlockWriter packs codes most significant bit first into 255-byte blocks.
/// </summary>
internal sealed class RgbToGrayscaleConverter : PixelConverterBase
{
public RgbToGrayscaleConverter()
{
}
/// <summary>
/// Source pixels are four bytes each, read in blue, green, red order with the fourth byte skipped;
/// each pixel becomes one output byte.
/// </summary>
protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
{
{
int row;
int rowStart=sourceOffset;
for(row=0;row<height;row++)
{
rowStart=sourceOffset+this.esqg*row;
int destinationIndex=row*destinationStride+destinationOffset;
int sourceIndex=rowStart;
for(int column=0;column<width;column++)
{
byte blue=source[sourceIndex++];
byte green=source[sourceIndex++];
byte red=source[sourceIndex++];
sourceIndex++;
// The Rec. 709 luma weights sum to 1.0, so white gives 255. The cast truncates rather than rounds:
// pure red 255 gives 54.2→54, and pure green 255 gives 182.4→182.
destination[destinationIndex++]=(byte)(0.2126*red+0.7152*green+0.0722*blue);
}
}
}
}
}
/// <summary>
/// No attributes are registered, so this binding supplies only its element name and namespace.
/// </summary>
internal sealed class GenericAttributeSet : ElementBinding<SimpleElement>
{
public GenericAttributeSet(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880871950);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880874744);
}
protected override void RegisterAttributes(AttributeRegistry<SimpleElement>.Builder builder)
{
}
}
internal sealed class GrayscaleToRgbaConverter : PixelConverterBase
{
public GrayscaleToRgbaConverter()
{
}
/// <summary>
/// Each one-byte source pixel becomes four destination bytes, all set to the same gray value, the
/// fourth included.
/// </summary>
protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
{
{
int destinationIndex;
for(int row=0;row<height;row++)
{
int rowStart=sourceOffset+this.esqg*row;
destinationIndex=row*destinationStride+destinationOffset;
for(int column=0;column<width;column++)
{
int sourceIndex=column+rowStart;
byte gray=source[sourceIndex];
destination[destinationIndex++]=gray;
destination[destinationIndex++]=gray;
destination[destinationIndex++]=gray;
destination[destinationIndex++]=gray;
}
}
}
}
}
internal sealed partial class ObjectValueSerializer : ClassDescriptor
{
public ObjectValueSerializer()
{
}
/// <summary>
/// Sets the type that ClrType returns before any instance is used.
/// </summary>
static ObjectValueSerializer()
{
cxkp=typeof(ValueObject);
}
public override void Initialize()
{
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return ObjectValueSerializer.cxkp;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
/// <summary>
/// A null item returns before base.WriteValue runs, so nothing is written for it. When aypb() is
/// set, it is serialized through dhoz using its runtime type rather than a declared one and stored
/// under a fixed StringTable name with crpz, before the base class writes the rest.
/// </summary>
protected override void WriteValue(ScriptValue value)
{
ValueObject item=(ValueObject)value.zoz();
if(item==null)
{
return;
}
if(item.aypb()!=null)
{
this.crpz(value, StringTable.zlf(-881738451), this.dhoz(item.aypb(), item.aypb().GetType()));
}
base.WriteValue(value);
}
}
internal sealed partial class LzwBlockWriter : BitWriterBase
{
/// <summary>
/// Bytes are staged in the 255-byte array cxpk and handed to output through aire whenever it fills;
/// a null output throws ArgumentNullException.
/// </summary>
public LzwBlockWriter(ActionHost output, int codeSize):base(codeSize, ActionFlags.MostSignificantFirst)
{
this.cxpk=new byte[255];
if(output==null)
{
throw new System.ArgumentNullException(StringTable.zlf(-881591056));
}
this.cxpl=output;
}
/// <summary>
/// base.Finish and dhqg run before any flushing, so anything they add to cxpk or to the bit
/// accumulator is included in the output below.
/// </summary>
public override void Finish(int trailer)
{
base.Finish(trailer);
this.dhqg(this.bkli());
// The bytes already buffered go out first, then cxpj resets so the same array can hold the final
// partial byte.
if(this.cxpj>0)
{
this.WriteBlock(this.cxpj);
}
this.cxpj=0;
// Fewer than eight leftover bits are left-aligned into one last byte, with zeros in the low bits:
// cxpi 3 with low bits 101 in cxph gives 10100000.
if(this.cxpi>0)
{
byte[] buffer=this.cxpk;
LzwBlockWriter writer=this;
byte count=this.cxpj;
writer.cxpj=(byte)(count+1);
buffer[(int)count]=(byte)(this.cxph<<(8-this.cxpi));
}
// aire runs even when cxpj is 0, passing a zero-length block; trailer then goes to aird, and the
// accumulator, bit count and byte count all reset so the writer starts clean.
this.cxpl.aire(this.cxpk, this.cxpj);
this.cxpl.aird(trailer);
this.cxpi=0;
this.cxpj=0;
this.cxph=0;
}
/// <summary>
/// The limit handed in is reduced by one, so 4096 becomes 4095.
/// </summary>
protected override int ComputeCodeLimit(int limit)
{
return limit-1;
}
/// <summary>
/// Shifts cxph left by the current width bklm() and ORs the code in, then emits a byte for every
/// eight pending bits. With a 9-bit width, the first code emits one byte and leaves 1 bit pending,
/// the second leaves 2, and eight codes produce exactly nine bytes (72 bits).
/// </summary>
protected override void WriteCode(int code)
{
this.cxph=(this.cxph<<this.bklm())|code;
this.cxpi+=this.bklm();
while(this.cxpi>=8)
{
byte[] buffer=this.cxpk;
LzwBlockWriter writer=this;
byte count=this.cxpj;
writer.cxpj=(byte)(count+1);
// Shifting right by cxpi-8 moves the oldest eight pending bits into the low byte, and the byte
// cast drops the higher bits that were already emitted.
buffer[(int)count]=(byte)(this.cxph>>(this.cxpi-8));
// A full buffer goes to output and is replaced with a new array rather than cleared, so the array
// just passed to aire is not written again here.
if(this.cxpj==this.cxpk.Length)
{
this.WriteBlock(this.cxpj);
this.cxpk=new byte[255];
this.cxpj=0;
}
this.cxpi-=8;
}
}
private void WriteBlock(byte length)
{
this.cxpl.aire(this.cxpk, length);
}
}
internal sealed partial class FilterFunctionDescriptor : TypeRegistrationBase
{
public FilterFunctionDescriptor()
{
}
static FilterFunctionDescriptor()
{
cxsq=typeof(FilterType);
}
/// <summary>
/// Registers four constants by name in this fixed order.
/// </summary>
public override void Initialize()
{
this.crpy(StringTable.zlf(-881739233), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-880878384), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-880829839), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881743377), RegistrationKind.Constant);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return FilterFunctionDescriptor.cxsq;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
}
internal sealed partial class PaintServerDescriptor : TypeRegistrationBase
{
public PaintServerDescriptor()
{
}
static PaintServerDescriptor()
{
cxsr=typeof(LengthType);
}
/// <summary>
/// Registers three constants by name; the last two StringTable entries are also registered by
/// FilterFunctionDescriptor.
/// </summary>
public override void Initialize()
{
this.crpy(StringTable.zlf(-880902973), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-880829839), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881743377), RegistrationKind.Constant);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return PaintServerDescriptor.cxsr;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
}
internal sealed class ElementAttributes : ElementBinding<StyledElement>
{
public ElementAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880875790);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880885407);
}
protected override void RegisterAttributes(AttributeRegistry<StyledElement>.Builder builder)
{
// Only the id attribute is writable; the other four are registered read-only with no setter.
builder.cxuh(StringTable.zlf(-881153122), MemberKind.ReadWrite, GetId, SetId);
builder.cxuh(StringTable.zlf(-880876887), MemberKind.ReadOnly, GetOwnerSvgElement, null);
builder.cxuh(StringTable.zlf(-880876865), MemberKind.ReadOnly, GetViewportElement, null);
builder.cxuh(StringTable.zlf(-880885412), MemberKind.ReadOnly, GetClassName, null);
builder.cxuh(StringTable.zlf(-881136418), MemberKind.ReadOnly, GetStyle, null);
}
private ScriptValue2 GetId(StyledElement element)
{
return this.cxub(element.Id);
}
private void SetId(StyledElement element, ScriptValue2 value)
{
element.Id=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
private ScriptValue2 GetOwnerSvgElement(StyledElement element)
{
ElementReference owner=element.OwnerSVGElement;
if(owner==null)
{
return null;
}
return ValueConverter.dygb(owner, this.ckio()).dyfz();
}
private ScriptValue2 GetViewportElement(StyledElement element)
{
ElementReference viewport=element.ViewportElement;
if(viewport==null)
{
return null;
}
return ValueConverter.dygb(viewport, this.ckio()).dyfz();
}
private ScriptValue2 GetClassName(StyledElement element)
{
ElementReference className=element.ClassName;
if(className==null)
{
return null;
}
return ValueConverter.dygb(className, this.ckio()).dyfz();
}
private ScriptValue2 GetStyle(StyledElement element)
{
// The as-cast means a Style value that is not an ElementReference is returned as null, the same as
// a missing one.
ElementReference style=element.Style as ElementReference;
if(style==null)
{
return null;
}
return ValueConverter.dygb(style, this.ckio()).dyfz();
}
}
internal sealed partial class ObjectDescriptor : ClassDescriptor
{
public ObjectDescriptor()
{
}
static ObjectDescriptor()
{
cxwf=typeof(BitmapType);
}
/// <summary>
/// No constants are registered; the descriptor only ties BitmapType to HostObjectBridge.objectType.
/// </summary>
public override void Initialize()
{
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return ObjectDescriptor.cxwf;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
}
internal sealed partial class ViewBoxDescriptor : TypeRegistrationBase
{
public ViewBoxDescriptor()
{
}
static ViewBoxDescriptor()
{
cxwm=typeof(ViewBoxType);
}
public override void Initialize()
{
// Registers three constants by name; the last two are the same StringTable entries that
// FilterFunctionDescriptor and PaintServerDescriptor register.
this.crpy(StringTable.zlf(-881739367), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-880829839), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881743377), RegistrationKind.Constant);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return ViewBoxDescriptor.cxwm;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
}
internal sealed class ProfileAttributes : ElementBinding<ProfileElement>
{
public ProfileAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880879717);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880878109);
}
protected override void RegisterAttributes(AttributeRegistry<ProfileElement>.Builder builder)
{
// The getter is an inline lambda and the setter a named method; both treat Profile as a plain
// string.
builder.cxuh(StringTable.zlf(-880881567), MemberKind.ReadWrite, new System.Func<ProfileElement, ScriptValue2>((ProfileElement element) =>
{
return this.cxub(element.Profile);
}
), SetProfile);
}
private void SetProfile(ProfileElement element, ScriptValue2 value)
{
element.Profile=(string)System.Convert.ChangeType(value.apuz(), typeof(string));
}
}
internal sealed class DocumentMethodBinder : ElementBinding<ElementHandle>
{
public DocumentMethodBinder(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880884815);
}
protected override void RegisterAttributes(AttributeRegistry<ElementHandle>.Builder builder)
{
// These go through cxug as methods rather than attributes; the two listener methods return nothing
// and TestChild returns a wrapped boolean.
builder.cxug(StringTable.zlf(-880884861), new System.Action<ElementHandle, ScriptValue2[]>(AddListener));
builder.cxug(StringTable.zlf(-880878488), new System.Action<ElementHandle, ScriptValue2[]>(RemoveListener));
builder.cxug(StringTable.zlf(-880878478), new System.Func<ElementHandle, ScriptValue2[], ScriptValue2>(TestChild));
}
private void AddListener(ElementHandle handle, ScriptValue2[] args)
{
// The direct cast throws InvalidCastException unless args[0] holds a string (null passes), and
// args needs at least two entries or indexing throws IndexOutOfRangeException.
string name=(string)args[0].zoz();
ElementContainer listener=(object)args[1] as ElementContainer;
if(listener==null)
{
// When no ElementContainer is at hand, the active document's implementation, which must be a
// DocumentImplementation, builds one from the handle and args[1] through ahsa.
listener=((DocumentImplementation)this.ckio().ActiveDocument.Implementation).ahsa(handle, args[1]);
}
ElementContainer target=listener;
// The capture flag is read only when exactly three arguments are passed; with any other count it
// is false.
bool useCapture=args.Length==3?(bool)System.Convert.ChangeType(args[2].zoz(), typeof(bool)):false;
handle.adlu(name, target, useCapture);
}
private void RemoveListener(ElementHandle handle, ScriptValue2[] args)
{
// A listener is built through ahsa when args[0] is not an ElementContainer; the name, listener and
// capture flag then go to adlv.
ElementContainer listener=args[0].zoz()as ElementContainer;
if(listener==null)
{
listener=((DocumentImplementation)this.ckio().ActiveDocument.Implementation).ahsa(handle, args[1]);
}
string name=(string)args[0].zoz();
ElementContainer target=listener;
bool useCapture=args.Length==3?(bool)System.Convert.ChangeType(args[2].zoz(), typeof(bool)):false;
handle.adlv(name, target, useCapture);
}
private ScriptValue2 TestChild(ElementHandle handle, ScriptValue2[] args)
{
// The cast throws InvalidCastException for a non-ChildElement argument, and adlw's boolean result
// is wrapped with cxub.
ChildElement child=(ChildElement)args[0].zoz();
bool result=handle.adlw(child);
return this.cxub(result);
}
}
internal sealed class PointAttributes : ElementBinding<PointElement>
{
public PointAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880899417);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880900055);
}
protected override void RegisterAttributes(AttributeRegistry<PointElement>.Builder builder)
{
// Both coordinates are read-write floats.
builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, GetX, SetX);
builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, GetY, SetY);
}
private ScriptValue2 GetX(PointElement point)
{
return this.cxub(point.X);
}
private void SetX(PointElement point, ScriptValue2 value)
{
// Convert.ChangeType to float throws InvalidCastException when apuz() yields null and
// FormatException for a non-numeric string; doubles are narrowed to float precision.
point.X=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 GetY(PointElement point)
{
return this.cxub(point.Y);
}
private void SetY(PointElement point, ScriptValue2 value)
{
point.Y=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
}
internal sealed class MatrixAttributes : ElementBinding<MatrixElement>
{
public MatrixAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880872669);
}
protected override void RegisterAttributes(AttributeRegistry<MatrixElement>.Builder builder)
{
// The six coefficients A to F are read-write floats; E uses inline lambdas instead of named
// methods.
builder.cxuh(StringTable.zlf(-881165495), MemberKind.ReadWrite, GetA, SetA);
builder.cxuh(StringTable.zlf(-881141503), MemberKind.ReadWrite, GetB, SetB);
builder.cxuh(StringTable.zlf(-881167307), MemberKind.ReadWrite, GetC, SetC);
builder.cxuh(StringTable.zlf(-881167199), MemberKind.ReadWrite, GetD, SetD);
builder.cxuh(StringTable.zlf(-881167061), MemberKind.ReadWrite, new System.Func<MatrixElement, ScriptValue2>((MatrixElement matrix) =>
{
return this.cxub(matrix.E);
}
), new System.Action<MatrixElement, ScriptValue2>((MatrixElement matrix, ScriptValue2 value) =>
{
matrix.E=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
return ;
}
));
builder.cxuh(StringTable.zlf(-881166970), MemberKind.ReadWrite, GetF, SetF);
// Each transform method converts its arguments to float or MatrixElement, calls a method on the
// matrix, and returns the resulting reference wrapped, or null when that method returns null.
builder.cxug(StringTable.zlf(-881166560), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(Multiply));
builder.cxug(StringTable.zlf(-881078075), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(Translate));
builder.cxug(StringTable.zlf(-881076010), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(Scale));
builder.cxug(StringTable.zlf(-880872653), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>((MatrixElement matrix, ScriptValue2[] args) =>
{
// Takes two separate factors from args[0] and args[1] and passes both to dblu.
float scaleX=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
float scaleY=(float)System.Convert.ChangeType(args[1].zoz(), typeof(float));
ElementReference result=matrix.dblu(scaleX, scaleY);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
));
builder.cxug(StringTable.zlf(-881075975), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(Rotate));
builder.cxug(StringTable.zlf(-880872679), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(SkewX));
builder.cxug(StringTable.zlf(-880872683), new System.Func<MatrixElement, ScriptValue2[], ScriptValue2>(SkewY));
}
private ScriptValue2 GetA(MatrixElement matrix)
{
return this.cxub(matrix.A);
}
private void SetA(MatrixElement matrix, ScriptValue2 value)
{
matrix.A=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 GetB(MatrixElement matrix)
{
return this.cxub(matrix.B);
}
private void SetB(MatrixElement matrix, ScriptValue2 value)
{
matrix.B=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 GetC(MatrixElement matrix)
{
return this.cxub(matrix.C);
}
private void SetC(MatrixElement matrix, ScriptValue2 value)
{
matrix.C=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 GetD(MatrixElement matrix)
{
return this.cxub(matrix.D);
}
private void SetD(MatrixElement matrix, ScriptValue2 value)
{
matrix.D=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 GetF(MatrixElement matrix)
{
return this.cxub(matrix.F);
}
private void SetF(MatrixElement matrix, ScriptValue2 value)
{
matrix.F=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
private ScriptValue2 Multiply(MatrixElement matrix, ScriptValue2[] args)
{
// The direct cast throws InvalidCastException for anything that is not a MatrixElement.
MatrixElement other=(MatrixElement)args[0].zoz();
ElementReference result=matrix.dblq(other);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
private ScriptValue2 Translate(MatrixElement matrix, ScriptValue2[] args)
{
float x=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
float y=(float)System.Convert.ChangeType(args[1].zoz(), typeof(float));
ElementReference result=matrix.dbls(x, y);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
private ScriptValue2 Scale(MatrixElement matrix, ScriptValue2[] args)
{
// Only args[0] is read; any further arguments are ignored.
float factor=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
ElementReference result=matrix.dblt(factor);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
private ScriptValue2 Rotate(MatrixElement matrix, ScriptValue2[] args)
{
// The angle goes to dblv exactly as converted, with no unit conversion in this method.
float angle=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
ElementReference result=matrix.dblv(angle);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
private ScriptValue2 SkewX(MatrixElement matrix, ScriptValue2[] args)
{
float angle=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
ElementReference result=matrix.dblz(angle);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
private ScriptValue2 SkewY(MatrixElement matrix, ScriptValue2[] args)
{
float angle=(float)System.Convert.ChangeType(args[0].zoz(), typeof(float));
ElementReference result=matrix.dbma(angle);
if(result==null)
{
return null;
}
return ValueConverter.dygb(result, this.ckio()).dyfz();
}
}
internal sealed class SingleValueAttribute : ElementBinding<NumberElement>
{
public SingleValueAttribute(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880872484);
}
protected override void RegisterAttributes(AttributeRegistry<NumberElement>.Builder builder)
{
// A single read-write float attribute.
builder.cxuh(StringTable.zlf(-881143530), MemberKind.ReadWrite, GetValue, SetValue);
}
private ScriptValue2 GetValue(NumberElement element)
{
return this.cxub(element.Value);
}
private void SetValue(NumberElement element, ScriptValue2 value)
{
element.Value=(float)System.Convert.ChangeType(value.apuz(), typeof(float));
}
}
internal sealed class AnimatedLengthAttribute : ElementBinding<AnimatedValueElement>
{
public AnimatedLengthAttribute(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880876400);
}
protected override void RegisterAttributes(AttributeRegistry<AnimatedValueElement>.Builder builder)
{
// The base value is read-write and the animated value read-only.
builder.cxuh(StringTable.zlf(-880876167), MemberKind.ReadWrite, GetBaseVal, SetBaseVal);
builder.cxuh(StringTable.zlf(-880876169), MemberKind.ReadOnly, GetAnimVal, null);
}
private ScriptValue2 GetBaseVal(AnimatedValueElement element)
{
ElementReference baseValue=element.BaseVal;
if(baseValue==null)
{
return null;
}
return ValueConverter.dygb(baseValue, this.ckio()).dyfz();
}
private void SetBaseVal(AnimatedValueElement element, ScriptValue2 value)
{
// The raw zoz() object is cast straight to NumericValue: any other type throws
// InvalidCastException, while null passes through and is stored as null.
element.BaseVal=(NumericValue)value.zoz();
}
private ScriptValue2 GetAnimVal(AnimatedValueElement element)
{
ElementReference animatedValue=element.AnimVal;
if(animatedValue==null)
{
return null;
}
return ValueConverter.dygb(animatedValue, this.ckio()).dyfz();
}
}
internal sealed class EmptyAnimatedAttributes : ElementBinding<AnimatedElement>
{
public EmptyAnimatedAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880871081);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880877363);
}
/// <summary>
/// No attributes are registered; the binding supplies only its element name and namespace.
/// </summary>
protected override void RegisterAttributes(AttributeRegistry<AnimatedElement>.Builder builder)
{
}
}
internal sealed partial class PathDescriptor : TypeRegistrationBase
{
public PathDescriptor()
{
}
static PathDescriptor()
{
czwm=typeof(PathDataType);
}
public override void Initialize()
{
// Registers five constants; the last two StringTable entries are shared with the other descriptors
// in this file.
this.crpy(StringTable.zlf(-881744698), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881150548), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881153289), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-880829839), RegistrationKind.Constant);
this.crpy(StringTable.zlf(-881743377), RegistrationKind.Constant);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type ClrType()
{
return PathDescriptor.czwm;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type ContainerType()
{
return HostObjectBridge.objectType;
}
}
internal partial class PaletteDitherConverter : PixelConverterBase
{
public PaletteDitherConverter()
{
}
/// <summary>
/// Builds dand, a lookup that turns each possible packed input byte into one or more packed output
/// bytes, one slot per output byte. esqj is the source bits per pixel and esqc the target bits per
/// pixel. The esqo mode decides how a source pixel value becomes a target value.
/// </summary>
protected override void BuildDitherTable()
{
// Both null checks run in every mode, although only the Indexed branch reads esqm and esqn.
if(this.esqm==null)
{
throw new System.ArgumentNullException(StringTable.zlf(-881597388));
}
if(this.esqn==null)
{
throw new System.ArgumentNullException(StringTable.zlf(-881597416));
}
int pixelsPerOutputByte, sourcePixelsPerByte, indexedByte, directByte, ditherByte, sourceMask, indexedShift, indexedPixels, indexedOffset;
byte indexedPacked;
int indexedOutShift, indexedPixel, indexedValue, directShift, directPixels, directOffset;
byte directPacked;
int directOutShift, directPixel, ditherShift, ditherPixels, ditherOffset;
byte ditherPacked;
int ditherOutShift, ditherPixel;
// With esqj 1 and esqc 4, the source has 2 levels, 8 pixels per byte and mask 1, and the target
// has 16 levels, mask 15 and 2 pixels per byte.
int sourceLevels=(int)System.Math.Pow(2, this.esqj);
sourcePixelsPerByte=8/this.esqj;
sourceMask=sourceLevels-1;
int targetLevels=(int)System.Math.Pow(2, this.esqc);
int targetMask=targetLevels-1;
int targetPixelsPerByte=8/this.esqc;
// dane is the number of output bytes per input byte: 8/2 gives 4 in the example. When the target
// packs more pixels per byte than the source (esqj 8 and esqc 4 gives 1/2=0), dane becomes 1 and
// each output byte holds all of one input byte's pixels.
this.dane=sourcePixelsPerByte/targetPixelsPerByte;
pixelsPerOutputByte=targetPixelsPerByte;
if(this.dane==0)
{
this.dane=1;
pixelsPerOutputByte=sourcePixelsPerByte;
}
// danf is the number of source bits that feed each output slot, 8/4=2 in the example;
// ConvertPixels uses it to find the starting slot.
this.danf=8/this.dane;
int directValue;
// Entry v+256*k holds the k-th output byte for input byte v, so the table has 256*dane entries
// (1024 in the example).
int tableSize=256*this.dane;
this.dand=new byte[tableSize];
BitReader2 reader;
int[] indexMap;
int sourceIndex, mappedIndex;
if(this.esqo==DitherMode.Indexed)
{
// Indexed mode maps each source value through indexMap and reads the target value from esqn with
// reader.efll.
reader=new BitReader2(this.esqn);
indexMap=PixelConverterBase.esqx(this.esqm, this.esqj).eflj();
for(indexedByte=0;indexedByte<256;indexedByte++)
{
indexedShift=8-this.esqj;
indexedPixels=0;
indexedOffset=0;
while(indexedPixels<sourcePixelsPerByte)
{
indexedPacked=0;
indexedOutShift=8-this.esqc;
for(indexedPixel=0;indexedPixel<pixelsPerOutputByte;indexedPixel++)
{
// Pixels are taken most significant first. For byte 0b10000000 with esqj 1, the shifts 7 and 6
// give 1 and 0, which pack into 0x10 at target shifts 4 and 0.
sourceIndex=(int)(indexedByte>>indexedShift)&sourceMask;
mappedIndex=indexMap[sourceIndex];
indexedValue=reader.efll(mappedIndex);
// Values wider than the target field are replaced by esqq so they cannot spill into the
// neighbouring pixel's bits.
if(indexedValue>targetMask)
{
indexedValue=this.esqq;
}
indexedPacked|=(byte)(indexedValue<<indexedOutShift);
indexedShift-=this.esqj;
indexedOutShift-=this.esqc;
}
// Each group of pixelsPerOutputByte pixels fills the next 256-entry slot for the same input byte.
this.dand[indexedByte+indexedOffset]=indexedPacked;
indexedPixels+=pixelsPerOutputByte;
indexedOffset+=256;
}
}
return;
}
// Mode None uses the source value directly, with the same esqq substitution for values above
// targetMask.
if(this.esqo==DitherMode.None)
{
for(directByte=0;directByte<256;directByte++)
{
directShift=8-this.esqj;
directPixels=0;
directOffset=0;
while(directPixels<sourcePixelsPerByte)
{
directPacked=0;
directOutShift=8-this.esqc;
for(directPixel=0;directPixel<pixelsPerOutputByte;directPixel++)
{
if((directValue=(int)(directByte>>directShift)&sourceMask)>targetMask)
{
directValue=this.esqq;
}
directPacked|=(byte)(directValue<<directOutShift);
directShift-=this.esqj;
directOutShift-=this.esqc;
}
this.dand[directByte+directOffset]=directPacked;
directPixels+=pixelsPerOutputByte;
directOffset+=256;
}
}
return;
}
// Any other mode looks each source value up in a table from esqy built from esqp, esqi, esqa and
// both level counts; no masking or substitution is applied to those values here.
byte[] ditherTable=this.esqy(this.esqp, this.esqi, this.esqa, sourceLevels, targetLevels);
for(ditherByte=0;ditherByte<256;ditherByte++)
{
ditherShift=8-this.esqj;
ditherPixels=0;
ditherOffset=0;
while(ditherPixels<sourcePixelsPerByte)
{
ditherPacked=0;
ditherOutShift=8-this.esqc;
for(ditherPixel=0;ditherPixel<pixelsPerOutputByte;ditherPixel++)
{
int ditherIndex=(int)(ditherByte>>ditherShift)&sourceMask;
int ditherValue=(int)ditherTable[ditherIndex];
ditherPacked|=(byte)(ditherValue<<ditherOutShift);
ditherShift-=this.esqj;
ditherOutShift-=this.esqc;
}
this.dand[ditherByte+ditherOffset]=ditherPacked;
ditherPixels+=pixelsPerOutputByte;
ditherOffset+=256;
}
}
}
protected override void ConvertPixels(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
{
{
int row, tableOffset, outputIndex, inputByte, count, step;
// For width 10, esqj 1, dane 4 and bitOffset 0, rowBits is 10 and lastByte is 9/8=1, so two input
// bytes are read and outputBytes is (39/8-0)+1=5, which holds ten 4-bit pixels.
int rowBits=width*this.esqj;
int lastByte=(bitOffset+rowBits-1)/8;
int startPhase, sourceIndex, phase, outputBytes;
int firstByte=bitOffset/8;
int inputBytes=lastByte-firstByte+1;
// firstOutput is used only to count outputBytes; every destination row is written from rowStart
// whatever the bitOffset.
int firstOutput=(bitOffset*this.dane)/8;
outputBytes=(((rowBits+bitOffset)*this.dane-1)/8-firstOutput)+1;
// startPhase is the first output slot of the first input byte that belongs to the row. With
// bitOffset 3 it is (3/2)%4=1, firstOutput is 12/8=1 and outputBytes is (51/8-1)+1=6.
startPhase=(bitOffset/this.danf)%this.dane;
for(row=0;row<height;row++)
{
sourceIndex=sourceOffset+this.esqg*row;
int rowStart=row*destinationStride+destinationOffset;
tableOffset=startPhase*256;
outputIndex=0;
phase=startPhase;
for(inputByte=0;inputByte<inputBytes;inputByte++)
{
byte value=source[sourceIndex++];
// Because phase is never negative, the first Min gives dane-phase, skipping the slots before
// startPhase; the second Min stops at the row's last output byte. In the bitOffset 3 example, the
// first input byte emits 3 bytes and the second emits min(4, 6-3)=3.
count=System.Math.Min(this.dane, this.dane-phase);
count=System.Math.Min(count, outputBytes-outputIndex);
for(step=0;step<count;step++)
{
byte output=this.dand[tableOffset+(int)value];
destination[rowStart+outputIndex++]=output;
tableOffset+=256;
}
// Only the first input byte of a row starts mid-way; every later byte starts from slot 0.
tableOffset=0;
phase=0;
}
}
}
}
}
internal sealed class LightSourceAttributes : ElementBinding<LightSourceElement>
{
public LightSourceAttributes(BindingContext context):base(context)
{
}
[System.Runtime.CompilerServices.SpecialName]
public override string ElementName()
{
return StringTable.zlf(-880871181);
}
[System.Runtime.CompilerServices.SpecialName]
public override string NamespaceUri()
{
return StringTable.zlf(-880875790);
}
protected override void RegisterAttributes(AttributeRegistry<LightSourceElement>.Builder builder)
{
// Both attributes are read-only references, returned as null when absent; the first uses an inline
// lambda and the second a named method.
builder.cxuh(StringTable.zlf(-881097034), MemberKind.ReadOnly, new System.Func<LightSourceElement, ScriptValue2>((LightSourceElement element) =>
{
ElementReference azimuth=element.Azimuth;
if(azimuth==null)
{
return null;
}
return ValueConverter.dygb(azimuth, this.ckio()).dyfz();
}
), null);
builder.cxuh(StringTable.zlf(-881107210), MemberKind.ReadOnly, GetElevation, null);
}
private ScriptValue2 GetElevation(LightSourceElement element)
{
ElementReference elevation=element.Elevation;
if(elevation==null)
{
return null;
}
return ValueConverter.dygb(elevation, this.ckio()).dyfz();
}
}
