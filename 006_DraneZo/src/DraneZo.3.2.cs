/*
 * Holds unrelated pieces that are wired together elsewhere. A keyword-valued CSS property folds
 * six keywords onto two defaults, and a style declaration rebuilds its entries from either a key
 * plus text or a payload once it is marked dirty. An SVG graphics element finds its viewport
 * ancestors, composes transform matrices up the tree and creates its list attributes on first use.
 * Several operators act on an EvalStack, binding a name to an item, concatenating a six-number
 * matrix or pushing false. Small holders for bytes and services round it out.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class CssValueCache : ColorKeywordBase
{
/// <summary>
/// Shared by every instance; the static constructor fills it once and GetValueMap hands out this
/// same registry.
/// </summary>
private static Registry2<CssValue> valueMap;
static CssValueCache()
{
valueMap = new Registry2<CssValue>();
// Eleven keyword strings, each paired with its own default; the first pairing also matches
// GetDefaultValue.
valueMap.Add(StringTable5.Lookup(-844989772),Registry6.Defaults.Keyword1);
valueMap.Add(StringTable5.Lookup(-844989632),Registry6.Defaults.Keyword2);
valueMap.Add(StringTable5.Lookup(-844989602),Registry6.Defaults.Keyword3);
valueMap.Add(StringTable5.Lookup(-844989588),Registry6.Defaults.Keyword4);
valueMap.Add(StringTable5.Lookup(-844989574),Registry6.Defaults.Keyword5);
valueMap.Add(StringTable5.Lookup(-844989688),Registry6.Defaults.Keyword6);
valueMap.Add(StringTable5.Lookup(-844882566),Registry6.Defaults.Keyword7);
valueMap.Add(StringTable5.Lookup(-844989665),Registry6.Defaults.Keyword8);
valueMap.Add(StringTable5.Lookup(-844989658),Registry6.Defaults.Keyword9);
valueMap.Add(StringTable5.Lookup(-844989654),Registry6.Defaults.Keyword10);
valueMap.Add(StringTable5.Lookup(-844989647),Registry6.Defaults.Keyword11);
}
[System.Runtime.CompilerServices.SpecialName]
public override string GetDisplayName()
{
return StringTable5.Lookup(-844673622);
}
[System.Runtime.CompilerServices.SpecialName]
public override ValueKind3 GetNodeKind()
{
return ValueKind3.Keyword;
}
[System.Runtime.CompilerServices.SpecialName]
public override bool IsEnabled()
{
return true;
}
public override CssValue GetDefaultValue()
{
return Registry6.Defaults.Keyword1;
}
public override Registry2<CssValue> GetValueMap()
{
return valueMap;
}
/// <summary>
/// Compares CSSText with six of the registered keyword strings, those paired with Keyword6 to
/// Keyword11 above. The first four fold to Keyword1 and the last two to Keyword2, so text equal to
/// the Keyword7 string returns Keyword1. Any other text goes to the base mapping, which is the only
/// use of the other arguments.
/// </summary>
public override CssValue MapCssValue(Element6 a, ParseContext b, DataType2 c, CssStyleDeclaration d, CssValue e, int f)
{
string g = e.CSSText;
if(g == StringTable5.Lookup(-844989688))
{
return Registry6.Defaults.Keyword1;
}
else if(g == StringTable5.Lookup(-844882566))
{
return Registry6.Defaults.Keyword1;
}
else if(g == StringTable5.Lookup(-844989665))
{
return Registry6.Defaults.Keyword1;
}
else if(g == StringTable5.Lookup(-844989658))
{
return Registry6.Defaults.Keyword1;
}
else if(g == StringTable5.Lookup(-844989654))
{
return Registry6.Defaults.Keyword2;
}
else if(g == StringTable5.Lookup(-844989647))
{
return Registry6.Defaults.Keyword2;
}

return base.MapCssValue(a, b, c, d, e, f);
}
}

internal sealed class CssPropertyValue : CssStyleDeclaration
{
private IDomKey key;
private string text;
private DocumentContext context;
private ValuePayload payload;
/// <summary>
/// Both string-keyed constructors cast a.Context to CreationContext to reach the parse context, so
/// any other context type throws InvalidCastException.
/// </summary>
public CssPropertyValue(DocumentContext a, IDomKey b) : base((ParseContext)((CreationContext)a.Context).GetParseContext())
{
key = b;
context = a;
text = string.Empty;
}
public CssPropertyValue(DocumentContext a, string b, IDomKey c) : base((ParseContext)((CreationContext)a.Context).GetParseContext())
{
key = c;
context = a;
text = b;
}
/// <summary>
/// Uses the Custom key so that GetValue's payload branch applies to this instance.
/// </summary>
public CssPropertyValue(DocumentContext a, ValuePayload b) : this(a, IDomKey.Custom)
{
payload = b;
}
/// <summary>
/// Returns the stored entry once it is resolved. Otherwise it builds a fresh value on each call
/// without storing it: from the payload when the key is Custom, else from key and text.
/// </summary>
public override CssValue GetValue(int a)
{
ElementRecord b = GetEntry(a);
if(b == null || !b.IsResolved())
{
if(key == IDomKey.Custom && payload != null)
{
return Values.Create(payload, a);
}

// Null or empty text maps to AttributeKey3.Empty instead of going through Create.
AttributeKey3 d = string.IsNullOrEmpty(text) ? AttributeKey3.Empty : AttributeKey3.Create(text);
CssValue e = Values.Create(key, d, a);
return e;
}

return b.GetResolvedValue();
}
/// <summary>
/// Rebuilds only when Dirty is set and Updating is not. Setting Updating first means a nested
/// Refresh during the fill skips the rebuild and just reads the current entries.
/// </summary>
internal override ElementRecord Refresh(int a)
{
if(Flags.Has(CssStyleDeclaration.StyleFlags.Dirty) && !Flags.Has(CssStyleDeclaration.StyleFlags.Updating))
{
Flags.Set(CssStyleDeclaration.StyleFlags.Updating);
if(Length != 0)
{
// Clearing first makes the fill start from an empty entry list.
ClearEntries();
}

// The payload wins whenever one is present, whatever the key.
if(payload != null)
{
Values.Fill((CssStyleDeclaration)this, payload);
}
else
{
Values.Fill((CssStyleDeclaration)this, key, AttributeKey3.Create(text));
}

Flags.Clear(CssStyleDeclaration.StyleFlags.Updating);
Flags.Clear(CssStyleDeclaration.StyleFlags.Dirty);
}

return base.GetEntry(a);
}
}
[System.Runtime.InteropServices.ComVisible(true),Scriptable,DomName("SVGGraphicsElement"),Priority(PriorityLevel.Svg)]
internal class SvgGraphicsElement : SvgElement, ISvgConditional
{
private AnimatedTransformProperty transform;
private StringListProperty requiredFeatures;
private StringListProperty requiredExtensions;
private StringListProperty systemLanguage;
[DomName("nearestViewportElement")]
public SvgElement NearestViewportElement
{
get
{
SvgElement a = this.ViewportElement;
return a;
}
}
[DomName("farthestViewportElement")]
public SvgElement FarthestViewportElement
{
get
{
Element6 a = null;
Element6 b = this.ParentElement;
while(b != null)
{
if(b.TagName == StringTable5.Lookup(-844737760))
{
a = b;
}

b = b.ParentElement;
}

return (SvgElement)a;
}
}
[DomName("getCTM")]
public AffineMatrix2 GetCTM()
{
if(this.OwnerDocument == null)
{
return null;
}

AffineMatrix2 a;
AttributeKey3 e = AttributeAccessor.Of((Element6)this).NameKey;
if(AttributeNames.AttributeNameTable.Svg.Equals(e))
{
if(this.OwnerSVGElement == null)
{
return ((SvgSvgElement)this).GetViewBoxTransform();
}
}

Element6 b = this.ParentElement;
while(!(b is SvgGraphicsElement))
{
b = b.ParentElement;
}

SvgGraphicsElement c = (SvgGraphicsElement)b;
if(AttributeNames.AttributeNameTable.Svg.Equals(AttributeAccessor.Of((Element6)c).NameKey))
{
// Identity in (a, b, c, d, e, f) order, so an svg ancestor contributes only its own transform list
// here and not its view box.
a = new AffineMatrix2(1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f);
foreach(TransformItem d in c.Transform.AnimVal)
{
a = a.Multiply(d.Matrix);
}
}
else
{
a = c.GetCTM();
}

foreach(TransformItem d in this.Transform.AnimVal)
{
a = a.Multiply(d.Matrix);
}

return a;
}
[DomName("getScreenCTM")]
public AffineMatrix2 GetScreenCTM()
{
if(this.OwnerDocument == null)
{
return null;
}

AffineMatrix2 a;
if(AttributeNames.AttributeNameTable.Svg.Equals(AttributeAccessor.Of((Element6)this).NameKey))
{
if(this.OwnerSVGElement == null)
{
a = ((SvgSvgElement)this).GetViewBoxTransform();
return a;
}
}

Element6 b = this.ParentElement;
while(!(b is SvgGraphicsElement))
{
b = b.ParentElement;
}

a = ((SvgGraphicsElement)b).GetScreenCTM();
foreach(TransformItem c in this.Transform.AnimVal)
{
a = a.Multiply(c.Matrix);
}

return a;
}
[DomName("transform")]
public AnimatedLength4 Transform
{
get
{
// Created on first read and reused afterwards; the same lazy pattern backs the three string-list
// properties below.
if(transform == null)
{
transform = new AnimatedTransformProperty(this,StringTable5.Lookup(-844755432), ResourceDictionary.Transform);
}

return transform.GetValue();
}
}
public StringList RequiredFeatures
{
get
{
if(requiredFeatures == null)
{
requiredFeatures = new StringListProperty(this, StringTable5.Lookup(-844927872));
}

return requiredFeatures.GetValue();
}
}
public StringList RequiredExtensions
{
get
{
if(requiredExtensions == null)
{
requiredExtensions = new StringListProperty(this, StringTable5.Lookup(-844927847));
}

return requiredExtensions.GetValue();
}
}
public StringList SystemLanguage
{
get
{
if(systemLanguage == null)
{
// Only this list uses comma mode; the other two use the StringListProperty default.
systemLanguage = new StringListProperty(this, StringTable5.Lookup(-844927824),StringListProperty.ListMode.Comma);
}

return systemLanguage.GetValue();
}
}
}

internal abstract class TypedSerializerBase<T0> : IConverter<T0>, IFormatter
{
public abstract string Format(T0 p0, FormatProvider p1);
/// <summary>
/// Casts to T0, so a wrong type throws InvalidCastException, and null throws when T0 is a value
/// type.
/// </summary>
public string Format(object a, FormatProvider b)
{
return this.Format((T0)a, b);
}
}
internal sealed class ByteHolder
{
private byte[] data;
public byte[] GetData()
{
return this.data;
}
public void SetData(byte[] a)
{
data = a;
}
}
internal sealed class ServiceLocator
{
public static IBufferWriter GetTypedService(IHandlerRegistry2 a)
{
return (IBufferWriter)a.Resolve(typeof(IBufferWriter));
}
}
internal sealed class NamedExtension : ErrorCode2
{
public override string GetName()
{
return StringTable5.Lookup(-843929410);
}
}
internal sealed class ByteSequence
{
/// <summary>
/// Stores the caller's array reference as given. Each getter reads a fixed index and throws
/// IndexOutOfRangeException if the array is too short.
/// </summary>
private byte[] bytes;
internal ByteSequence(byte[] a)
{
bytes = a;
}
public byte GetByte0()
{
return bytes[0];
}
public byte GetByte1()
{
return bytes[1];
}
public byte GetByte2()
{
return bytes[2];
}
public byte GetByte3()
{
return bytes[3];
}
public byte GetByte4()
{
return bytes[4];
}
public byte GetByte5()
{
return bytes[5];
}
public byte GetByte6()
{
return bytes[6];
}
public byte GetByte7()
{
return bytes[7];
}
public byte GetByte8()
{
return bytes[8];
}
public byte GetByte9()
{
return bytes[9];
}
}
[Serializable]
internal sealed class AttributeSetter : KnownTypeRegistry
{
public override string GetElementName()
{
return StringTable5.Lookup(-845030086);
}
/// <summary>
/// Pops a name, then an item. The value comes from a popped name or a peeked text segment, which is
/// left on the stack. With neither, it reports UnsupportedError and returns true.
/// </summary>
public override bool ThrowUnsupported(EvalStack a)
{
NamedKey b = a.PopName();
IsKnownName(b.Name());
DocumentItem c = a.PopItem();
string d = null;
if(a.MatchesTypes(typeof(NamedKey)))
{
d = a.PopName().Name();
}
else if(a.MatchesTypes(typeof(TextSegment6)))
{
d = a.PeekAsArrayRef().GetString();
}
else
{
DocumentItem.ReportError(a, new UnsupportedError());
return true;
}

// The default name needs a non-null hidden item. It then replaces the top of the execution stack
// with a resource operator and returns false.
if(b.Name().Equals(KnownTypeRegistry.DefaultName))
{
if(c == null || !c.IsHidden())
{
DocumentItem.ReportError(a, new UnsupportedError());
return true;
}

a.GetExecutionStack().Pop();
((ObjectList)a.GetExecutionStack()).Push(new ResourceOperator2(c.GetDetails(), new NamedKey(d)));
return false;
}

ConfigSection e;
int f;
DocumentItem g;
DocumentItem h;
ConfigSection i;
if(b.Name().Equals(StringTable5.Lookup(-845031677)))
{
// Throws InvalidCastException if the item is not a ConfigSection.
e = (ConfigSection)c;
if(e.GetEntryByName(StringTable5.Lookup(-844776370)) == null)
{
if(e.GetEntryByName(StringTable5.Lookup(-844877418)) != null)
{
f = e.GetInt(StringTable5.Lookup(-844877418));
// Fills in the missing entry from a code: 0 gives 9, 1 gives 10 and 2 gives 11. Code 4 takes the
// lookup path below, and any other code, such as 3, throws with the code appended.
switch(f)
{
case 0:
e.SetInt(StringTable5.Lookup(-844776370),9);
break;
case 1:
e.SetInt(StringTable5.Lookup(-844776370),10);
break;
case 2:
e.SetInt(StringTable5.Lookup(-844776370),11);
break;
case 4:
g = e.GetEntryByName(StringTable5.Lookup(-844877483));
h = e.GetEntryByName(StringTable5.Lookup(-845041637));
if(g == null)
{
g = new NamedKey(d);
e.SetText(StringTable5.Lookup(-844877483),d);
}

// When a parent is found in the overrides, c becomes a snapshot of it. That snapshot, not e, is
// what gets bound and pushed at the end.
i = FontPatcher.FindParentNode(g, e, a.GetOverrides());
if(i != null)
{
c = (ConfigSection)i.SnapshotTree(false,false);
break;
}

e.SetInt(StringTable5.Lookup(-844776370),32);
if(e.GetEntryByName(StringTable5.Lookup(-844877348)) == null)
{
e.SetEntryByName(StringTable5.Lookup(-844877348),new ConfigSection(a.IsBusy()));
}

// Registration in the bindings happens only in global mode and only when the second entry read
// above was absent.
if(!a.IsGlobal())
{
break;
}

i = FontPatcher.FindParentNode(g, e, a.GetBindings());
if(h != null)
{
break;
}

a.GetBindings()[g] = e;
if(e.GetEntryByName(StringTable5.Lookup(-845041449)) != null)
{
break;
}

e.SetEntryByName(StringTable5.Lookup(-845041449),new ConfigSection(a.IsBusy()));
break;
default:
throw new System.ArgumentException(StringTable5.Lookup(-845029931) + f.ToString());
}
}
else
{
throw new System.ArgumentException(StringTable5.Lookup(-845029897) + d);
}
}
}

// An unknown type name reports EmptyResultMarker and returns true without binding.
if(FindType(a,b.Name()) == null)
{
DocumentItem.ReportError(a, new EmptyResultMarker());
return true;
}

ConfigSection j = FindTypeIn(a, b.Name(), a.IsBusy());
if(j == null)
{
j = new ConfigSection(a.IsBusy());
}

BindTarget(a, j, new NamedKey(d), (AttributeBase)c);
if(b.Name().Equals(StringTable5.Lookup(-845029979)))
{
// This name is bound a second time, into the session's resource section.
BindTarget(a, a.GetSessionState().GetResourceSection(), new NamedKey(d), (AttributeBase)c);
}

// The item goes back on the stack as the operator's result.
a.Push(c);
return true;
}
}

[Serializable]
internal sealed class MatrixTransformAction : CommandBase4
{
private bool initialized;
public MatrixTransformAction()
{
if(!this.initialized)
{
this.InitializeOperandTypes();
this.initialized = true;
}
}
public override string GetElementName()
{
return StringTable5.Lookup(-845033092);
}
private void InitializeOperandTypes()
{
// Declares one ValueList3 operand, which Apply reads by peeking.
this.OperandTypes=new Type[]{typeof(ValueList3)};
}
public override bool Apply(EvalStack a)
{
// Needs at least six floats, taken as m11, m12, m21, m22, dx and dy; fewer throws
// IndexOutOfRangeException.
float[] b = a.PeekAsOperation().ToFloatArray();
System.Drawing.Drawing2D.Matrix c = new System.Drawing.Drawing2D.Matrix(b[0], b[1], b[2], b[3], b[4], b[5]);
a.GetGraphicsState().Concat(c);
// Records a clone only when FlagC is set and the environment has a start position but no end, that
// is, while a range is still open.
if(a.GetFlagC())
{
if(a.GetEnvironment().GetStartPosition() != -1L)
{
if(a.GetEnvironment().GetEndPosition() == -1L)
{
a.GetBuffer().Write(c.Clone());
}
}
}

return true;
}
}

[Serializable]
internal sealed class ClearFlagAction : ItemCatalog2
{
public override string GetElementName()
{
return StringTable5.Lookup(-844729282);
}
/// <summary>
/// Pushes false onto the stack and always reports success.
/// </summary>
public override bool Apply(EvalStack a)
{
a.Push(false);
bool b = true;
return b;
}
}

internal sealed class ElementNameProvider : LabelBase
{
public override string GetName()
{
return StringTable5.Lookup(-844209837);
}
}
internal sealed class AttributeNameProvider : CompareOptions2
{
public override string GetName()
{
return StringTable5.Lookup(-843744265);
}
}
