/*
 * Defines XPS model nodes and the scoped table that binds values to names. The first node holds an
 * edge mode, reads it from XML, and adds or inserts child edge nodes, sourced nodes and glyph
 * runs. The shape node holds two points and a width and height that must be positive. Two
 * descriptors register read-write properties, and a named resource publishes itself as a link into
 * its dictionary. The resource table keeps its latest entry in dedicated fields, a default entry
 * under one reserved key, and a dictionary made only when a second key appears; InitializeBindings
 * fills it from binding patterns, and Commit later releases or compacts the default brush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class XpsEdgeNode : XpsElement
{
internal XpsEdgeNode(XpsContext context) : base(context)
{
// Every edge node reports the Canvas visual kind, whichever constructor path created it.
visualKind = XpsVisualKind.Canvas;
}
internal override void ReadFromXml(XmlElement element)
{
{
// The edge mode is read before the base class reads the remaining attributes, so this field is
// already set when base.ReadFromXml runs.
edgeMode = XmlAttributeReader.ReadEnum<XpsEdgeMode>(element, StringResources.Get(923075245), false);
}
base.ReadFromXml(element);
}
internal override void AcceptVisitor(XpsVisitor visitor)
{
// The visitor sees Begin, then this node's own traversal, then its children, then End, so End
// always follows every child visit.
visitor.BeginEdgeNode(this);
this.Traverse(visitor);
base.AcceptChildren(visitor);
visitor.EndEdgeNode(this);
}
/// <summary>
/// Empty override, so nothing from the parent is applied to this node, even when recursive is true.
/// </summary>
internal override void ApplyParent(XpsParentNode parent, bool recursive = true)
{
}
public T CreateNode<T>(T input) where T : XpsElement
{
// Returns the node given back by AddChild, typed as T, so callers can keep configuring the child
// they just appended.
return this.AddChild<T>(input);
}
public T CreateIndexedNode<T>(int index, T input) where T : XpsElement
{
return this.InsertChild<T>(index, input);
}
public XpsEdgeNode CreateEmptyNode()
{
// Each factory builds a new node in this node's own context and then appends it, or inserts it at
// index for the "At" variants.
return this.CreateNode<XpsEdgeNode>(NewEdgeNode(context));
}
public XpsEdgeNode CreateNodeAt(int index)
{
return this.CreateIndexedNode<XpsEdgeNode>(index, NewEdgeNode(context));
}
public XpsSourceNode CreateFromSource(XpsSourceData source)
{
return this.CreateNode<XpsSourceNode>(NewSourceNode(context, source));
}
public XpsSourceNode CreateFromSourceAt(int index, XpsSourceData source)
{
return this.CreateIndexedNode<XpsSourceNode>(index, NewSourceNode(context, source));
}
public GlyphsElement CreateGlyphRun(string glyphsText, float fontSize, FontStyle fontStyle, float originX, float originY, string unicodeString)
{
return this.CreateNode<GlyphsElement>(NewGlyphs(context, glyphsText, fontSize, fontStyle, originX, originY, unicodeString));
}
public GlyphsElement CreateGlyphRunAt(int index, string glyphsText, float fontSize, FontStyle fontStyle, float originX, float originY, string unicodeString)
{
return this.CreateIndexedNode<GlyphsElement>(index, NewGlyphs(context, glyphsText, fontSize, fontStyle, originX, originY, unicodeString));
}
public XpsEdgeMode GetEdgeMode()
{
return edgeMode;
}
public void SetEdgeMode(XpsEdgeMode value)
{
this.edgeMode = value;
}
public XpsEdgeNode Duplicate()
{
// A deep clone in the same context with no parent and index -1, so the copy is not attached to any
// tree.
return (XpsEdgeNode)this.CloneNode(true, context, null, -1);
}
internal override XpsParentNode CloneInto(bool isDeepCopy, XpsContext cloneFor, XpsParentNode parent, int index = -1)
{
// Validation runs first, so an invalid node throws before any copy is created or attached.
this.EnsureValid();
XpsEdgeNode result = new XpsEdgeNode(cloneFor);
// The copy joins the parent before its content is copied: index -1 appends it, and any other index
// inserts it at that position.
if (parent != null)
{
if (index == -1)
{
parent.AttachChild<XpsEdgeNode>(result);
}
else
{
parent.AttachChildAt<XpsEdgeNode>(index, result);
}
}
if (isDeepCopy)
{
result.CopyDeep(this);
}
else
{
result.CopyShallow(this);
}
// CopyFrom runs after the deep or shallow copy so the edge mode and base fields are set from the
// source, and CopyLinks runs last.
result.CopyFrom(this);
result.CopyLinks(this, true);
return result;
}
internal override void CopyFrom(XpsCopySource srcNode)
{
// The cast throws InvalidCastException if srcNode is not an edge node.
XpsEdgeNode src = (XpsEdgeNode)srcNode;
{
this.edgeMode = src.edgeMode;
}
base.CopyFrom(srcNode);
}
}
}
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class PointPairShape : XpsShapeBase
{
internal PointPairShape(XpsContext context, List<XpsPathItem> figures, PointF startPoint, PointF endPoint, float width, float height) : base(context, figures)
{
this.startPoint = startPoint;
this.endPoint = endPoint;
this.width = width;
this.height = height;
}
/// <summary>
/// Same as the constructor above, but with an empty figure list; neither constructor checks width
/// or height.
/// </summary>
internal PointPairShape(XpsContext context, PointF startPoint, PointF endPoint, float width, float height) : base(context, new List<XpsPathItem>())
{
this.startPoint = startPoint;
this.endPoint = endPoint;
this.width = width;
this.height = height;
}
internal override void ReadFromXml(XmlElement element)
{
{
this.startPoint = XmlAttributeReader.ReadPoint(element, StringResources.Get(922847924), true);
this.endPoint = XmlAttributeReader.ReadPoint(element, StringResources.Get(923074613), true);
// Width and height default to 0 when read, and a 0 would later fail ValidateSize.
this.width = XmlAttributeReader.ReadFloat(element, StringResources.Get(923074762), 0f, true);
this.height = XmlAttributeReader.ReadFloat(element, StringResources.Get(923074776), 0f, true);
}
base.ReadFromXml(element);
}
internal override void AcceptVisitor(XpsVisitor visitor)
{
// A single visitor call; this shape passes no children to the visitor.
visitor.VisitPointPairShape(this);
}
public PointF GetStartPoint()
{
return this.startPoint;
}
public void SetStartPoint(PointF value)
{
this.startPoint = value;
}
public PointF GetEndPoint()
{
return this.endPoint;
}
public void SetEndPoint(PointF value)
{
this.endPoint = value;
}
public float GetWidth()
{
return this.width;
}
public void SetWidth(float value)
{
// Validation runs before the assignment, so SetWidth(0f) or SetWidth(-2.5f) throws and leaves the
// old width in place.
this.ValidateWidth(value);
this.width = value;
}
public float GetHeight()
{
return this.height;
}
public void SetHeight(float value)
{
this.ValidateHeight(value);
this.height = value;
}
internal override void ValidateSize()
{
// Width is checked before height, and the base check runs last, so the first failing check decides
// which exception is thrown.
this.ValidateWidth(this.GetWidth());
this.ValidateHeight(this.GetHeight());
base.ValidateSize();
}
private void ValidateWidth(float value)
{
// The test value <= 0 rejects zero and negative values; a NaN passes it, because every comparison
// with NaN is false.
if (value <= 0.0f)
throw new System.ArgumentException(string.Format(StringResources.Get(923076815), (object)StringResources.Get(923074762), (object)StringResources.Get(923074587)));
}
private void ValidateHeight(float value)
{
if (value <= 0.0f)
throw new System.ArgumentException(string.Format(StringResources.Get(923076815), (object)StringResources.Get(923074776), (object)StringResources.Get(923074587)));
}
public PointPairShape Duplicate()
{
return (PointPairShape)this.CloneNode(true, context);
}
internal override XpsCopySource CreateCopy(bool isDeepCopy, XpsContext cloneFor)
{
this.EnsureValid();
// The copy starts with an empty figure list; the deep or shallow copy fills base content, and
// CopyFrom then sets both points and the size.
PointPairShape result = new PointPairShape(cloneFor, new List<XpsPathItem>());
if (isDeepCopy)
{
result.CopyDeep(this);
}
else
{
result.CopyShallow(this);
}
result.CopyFrom(this);
return result;
}
internal override void CopyFrom(XpsCopySource srcNode)
{
PointPairShape src = (PointPairShape)srcNode;
{
this.startPoint = src.startPoint;
this.endPoint = src.endPoint;
this.width = src.width;
this.height = src.height;
}
base.CopyFrom(src);
}
}
}
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class ElementDescriptor : ElementDescriptorBase
{
static ElementDescriptor()
{
// Runs once, before the type is first used, so every instance reports the same target type.
targetType = typeof(XpsDescriptorTarget);
}
public override void RegisterProperties()
{
// Registers five properties, each read-write.
this.RegisterProperty(StringResources.Get(923299555), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923530411), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923507204), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923229946), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923298177), XpsPropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type GetTargetType()
{
return targetType;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type GetBaseType()
{
return XpsTypeCatalog.ElementBaseType;
}
}
}
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class NamedResource : XpsResourceBase
{
public NamedResource(string name)
{
this.name = name;
}
public override void BuildChildren()
{
// Stores a link under this resource's name, replacing any entry already stored under that name;
// calls through the link reach HandleCall.
GetDictionary()[GetName()] = new XpsResourceLink((XpsResourceContext)GetDictionary(), GetName(), GetDictionary().GetResourceScope().GetLocation(), new XpsResourceCallback(HandleCall), this);
}
protected XpsResource HandleCall(string str, XpsResource current, XpsResource[] args)
{
// Ignores the name, the current resource and all arguments, and always returns the empty result.
return EmptyResult();
}
[System.Runtime.CompilerServices.SpecialName]
public override string GetName()
{
return this.name;
}
}
}
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class ResourceTable : XpsScopeBase
{
public ResourceTable(XpsScopeContext xpsPackage) : base(xpsPackage)
{
this.defaultEntry = new ResourceEntry();
// The used flag has three states: false means the default entry has not been read, true means a
// lookup returned it, and null means Commit has already compacted its brush.
this.defaultEntryUsed = (bool?)false;
}
private void SetEntry(string key, ResourceEntry props)
{
{
// The first key lives only in the single slot. When a different key arrives, the old single entry
// moves into the dictionary, created on demand. Example: set A, then B, and the slot holds B while
// the dictionary holds A and B.
if (this.hasSingleEntry && this.singleKey != key)
{
if (this.entries == null)
{
this.entries = new EntryDictionary<ResourceEntry>();
}
this.entries[this.singleKey] = this.singleEntry;
}
this.hasSingleEntry = true;
this.singleKey = key;
this.singleEntry = props;
// Once the dictionary exists, every later key is written to it as well as to the slot.
if (this.entries != null)
{
this.entries[key] = props;
}
}
}
private ResourceEntry GetEntry(string key)
{
{
if (this.hasSingleEntry && this.singleKey == key)
{
return this.singleEntry;
}
// The length check is a cheap filter before the string comparison. Reading the reserved key marks
// the default entry as used, even when its value is null.
if (key.Length == 9 && key == StringResources.Get(923305942))
{
this.defaultEntryUsed = (bool?)true;
return this.defaultEntry;
}
// The key must be the slot key, the reserved key, or present in the dictionary.
return this.entries[key];
}
}
private bool HasEntry(string key)
{
{
if (key.Length == 9 && key == StringResources.Get(923305942))
{
// The reserved key counts as present only while the default entry holds a non-null value.
return (object)this.defaultEntry.Value != null;
}
if (this.hasSingleEntry && key == this.singleKey)
{
return true;
}
return this.entries != null && this.entries.ContainsKey(key);
}
}
private void RemoveEntry(string key)
{
{
// Clears the slot first; the key may also be in the dictionary, so the dictionary is still checked
// below.
if (this.hasSingleEntry && key == this.singleKey)
{
this.hasSingleEntry = false;
this.singleKey = null;
this.singleEntry = new ResourceEntry();
}
if (key == StringResources.Get(923305942))
{
// Removing the reserved key only nulls the default value, which makes HasEntry and GetNames drop
// it.
this.defaultEntry.Value = null;
return;
}
if (this.entries != null)
{
this.entries.Remove(key);
}
}
}
private bool TryGetEntry(string key, out ResourceEntry props)
{
{
// Unlike GetEntry, this lookup never returns the default entry.
props = new ResourceEntry();
if (this.hasSingleEntry && this.singleKey == key)
{
props = this.singleEntry;
return true;
}
return this.entries != null && this.entries.TryGetValue(key, out props);
}
}
public override bool Contains(string partName)
{
return this.HasEntry(partName);
}
internal override bool TryLookup(string partName, bool returnDefaultProps, out ResourceEntry props)
{
if (this.hasSingleEntry && this.singleKey == partName)
{
props = this.singleEntry;
return true;
}
// Returns the default entry only when its value is non-null, and marks it as used when it does.
if (partName.Length == 9 && partName == StringResources.Get(923305942) && (object)this.defaultEntry.Value != null)
{
this.defaultEntryUsed = (bool?)true;
props = this.defaultEntry;
return true;
}
if (this.entries != null)
{
return this.entries.TryGetValue(partName, out props);
}
props = new ResourceEntry();
return false;
}
public override void Define(string partName, XpsValue value, bool option)
{
// Replaces any existing entry under the same name.
this.SetEntry(partName, new ResourceEntry(value, option, true));
}
public override void Assign(string partName, XpsValue value, bool strict)
{
{
ResourceEntry props = this.GetEntry(partName);
// A writable entry is updated in place. A read-only one raises a type error only under strict;
// otherwise the assignment is dropped silently.
if (props.Writable)
{
props.Value = value;
return;
}
if (strict)
{
XpsDiagnostics.ThrowTypeError(this.scopeContext, StringResources.Get(923578881));
}
}
}
public override XpsValue Get(string partName, bool throwIfUndefined)
{
{
ResourceEntry props = this.GetEntry(partName);
return this.GetFromEntry(partName, throwIfUndefined, props);
}
}
internal override XpsValue GetFromEntry(string partName, bool throwIfUndefined, ResourceEntry props)
{
return this.ResolveEntryValue(throwIfUndefined, props);
}
private XpsValue ResolveEntryValue(bool throwIfUndefined, ResourceEntry props)
{
// Only a read-only entry that holds Undefined counts as undefined: it either throws or yields
// Undefined. A writable entry is returned as it is, even when its value is Undefined.
if (!props.Writable && props.Value.Kind == XpsValueKind.Undefined)
{
if (throwIfUndefined)
this.ThrowUndefined();
return XpsValue.Undefined;
}
return props.Value;
}
private void ThrowUndefined()
{
throw new XpsAccessException(this.scopeContext.GetPosition(), StringResources.Get(923578935));
}
public override bool Remove(string partName)
{
{
ResourceEntry props = this.GetEntry(partName);
// An entry with a null value reports true, since there is nothing left to remove. A non-removable
// entry reports false and is kept.
if ((object)props.Value == null)
{
return true;
}
if (!props.Removable)
{
return false;
}
this.RemoveEntry(partName);
return true;
}
}
public override XpsValue GetDefault()
{
return XpsValue.Undefined;
}
public override string[] GetNames()
{
// Counts the slot, the default entry (if it has a value) and the dictionary keys, so the array is
// sized before it is filled.
int num = (this.hasSingleEntry ? 1 : 0);
if ((object)this.defaultEntry.Value != null)
{
num++;
}
if (this.entries != null)
{
num += this.entries.GetCount();
}
// With zero names, the shared empty array is returned instead of a new one.
string[] files = (num > 0 ? new string[num] : EmptyArrays.Get<string>());
int i = 0;
if (this.hasSingleEntry)
{
// Names are filled in order: slot key, then reserved key, then dictionary keys.
files[i++] = this.singleKey;
}
if ((object)this.defaultEntry.Value != null)
{
files[i++] = StringResources.Get(923305942);
}
if (this.entries != null)
{
this.entries.GetKeys().CopyTo(files, i);
}
return files;
}
internal void InitializeBindings(XpsElementTarget partItem, XpsValue[] values, XpsBrush brush, XpsSequence sequence)
{
XpsNodeList<XpsNodeItem> keys = sequence.GetItems();
// canSet is true only while the table is empty; BindName then always creates fresh entries instead
// of checking writability.
bool canSet = this.entries == null && !this.hasSingleEntry;
// The default entry takes the brush unless it already has a value or the target is a root target.
if ((object)this.defaultEntry.Value == null && !(partItem is XpsRootTarget))
{
this.defaultEntry = new ResourceEntry(brush, false, true);
}
int i;
// Pattern i is bound to values[i].
for (i = 0; i < keys.Count; i++)
{
this.BindItem(keys[i], values, i, canSet);
}
}
private void BindItem(XpsNodeItem key, XpsValue[] values, int index, bool canSet)
{
XpsValue m;
// Positions past the end of values bind Undefined; for example, index 3 with two values gives
// Undefined.
m = (values.Length > index ? values[index] : XpsValue.Undefined);
XpsNamedReference namedItem = key as XpsNamedReference;
if (namedItem != null)
{
this.BindName(namedItem.Name, m, canSet);
return;
}
XpsBindingSource bindingItem = key as XpsBindingSource;
if (bindingItem != null)
{
// A rest pattern gathers values[index..]. With five values and index 2, restCount is 3, and items
// 2, 3 and 4 land at positions 0 to 2. The clamp to 0 stops a negative count from wrapping in the
// uint cast.
int restCount = values.Length - index;
if (restCount < 0)
{
restCount = 0;
}
XpsValueArray rest = this.scopeContext.GetFactory().CreateArray((uint)restCount);
uint position = 0u;
int j;
for (j = index; j < values.Length; j++)
{
rest.SetItem(position++, values[j], false);
}
m = rest;
XpsNamedReference namedTarget = bindingItem.Target as XpsNamedReference;
if (namedTarget != null)
{
this.BindName(namedTarget.Name, m, canSet);
return;
}
XpsForwardReference forwardTarget = bindingItem.Target as XpsForwardReference;
if (forwardTarget != null)
{
// A forward-reference target rebinds the whole rest array as a single value at position 0.
this.BindItem(forwardTarget, new XpsValue[] {m}, 0, canSet);
return;
}
// A rest pattern whose target is neither a name nor a forward reference is a syntax error.
XpsDiagnostics.ThrowSyntaxError(this.scopeContext, StringResources.Get(923579118));
return;
}
XpsCollectionNode collectionItem = key as XpsCollectionNode;
if (collectionItem != null)
{
// Null cannot be taken apart, so a collection pattern on it raises a type error.
if (m.IsNull())
{
XpsDiagnostics.ThrowTypeError(this.scopeContext, StringResources.Get(923579046));
}
XpsValueArray fd = null;
XpsValue[] children = EmptyArrays.Get<XpsValue>();
if (m.IsArray())
{
fd = m.AsArray();
}
else
{
XpsNodeRef es;
// An object with a node reference is copied into a new array by ElementWriter, limited to the
// pattern's item count. Any other value leaves children empty, so every sub-pattern binds
// Undefined.
if (m.IsObject() && m.TryGetNodeRef(this.scopeContext, out es))
{
fd = this.scopeContext.GetFactory().CreateArray(0u);
ElementWriter writer = new ElementWriter(this.scopeContext, fd, es, collectionItem.Items.Count);
writer.Run();
}
}
if ((object)fd != null)
{
children = new XpsValue[(int)fd.GetCount()];
uint k;
for (k = 0u; k < fd.GetCount(); k++)
{
children[(int)k] = fd.GetItem(k);
}
}
uint cis;
// Sub-pattern cis receives children[cis], or Undefined where children is shorter.
for (cis = 0u; cis < collectionItem.Items.Count; cis++)
{
this.BindItem(collectionItem.Items[(int)cis], children, (int)cis, canSet);
}
return;
}
XpsCompositeSource compositeItem = key as XpsCompositeSource;
if (compositeItem != null)
{
// A primitive raises a type error, and any other non-object returns without binding anything.
if (m.IsPrimitive())
{
XpsDiagnostics.ThrowTypeError(this.scopeContext, StringResources.Get(923578697));
}
if (!m.IsObject())
{
return;
}
XpsResolvedNode source = m.AsResolvedNode();
// One rented slot is reused for every entry and returned after the loop.
XpsValue[] children = this.scopeContext.ValuePool.Rent(1);
XpsNodeList<XpsNodeEntry>.Enumerator enumerator = compositeItem.Entries.Enumerate();
try
{
while (enumerator.MoveNext())
{
XpsNodeEntry srcPartWithSegmentIndex = enumerator.Current;
XpsNamedReference namedSource = srcPartWithSegmentIndex.Source as XpsNamedReference;
if (namedSource != null)
{
// The member name comes from a named reference, a target reference, or an evaluated link
// expression turned into a name.
m = source.GetMember(namedSource.Name);
}
else
{
XpsTargetReference targetSource = srcPartWithSegmentIndex.Source as XpsTargetReference;
if (targetSource != null)
{
m = source.GetMember(targetSource.Name);
}
else
{
XpsTargetLink linkSource = srcPartWithSegmentIndex.Source as XpsTargetLink;
if (linkSource != null)
{
XpsExpression expression = XpsExpression.Create(this.scopeContext, linkSource);
m = source.GetMember(XpsNameConverter.ToName(expression.Evaluate()));
}
}
}
children[0] = m;
this.BindItem(srcPartWithSegmentIndex.Target, children, 0, canSet);
}
}
finally
{
if (enumerator != null) { ((System.IDisposable)enumerator).Dispose(); }
}
this.scopeContext.ValuePool.Return(children);
return;
}
XpsLinkedBinding linkedItem = key as XpsLinkedBinding;
if (linkedItem != null)
{
XpsNamedReference namedTarget = linkedItem.Target as XpsNamedReference;
XpsNamedReference linkedPart = linkedItem.Source as XpsNamedReference;
// Binding a name to itself is reported as a duplicate name.
if (namedTarget != null && linkedPart != null && namedTarget.Name == linkedPart.Name)
{
XpsDiagnostics.ThrowDuplicateName(this.scopeContext, linkedPart.Name);
}
// Only unresolved values are replaced. A lazy expression is evaluated in a fresh child scope
// pushed over the current one; any other expression is evaluated directly.
if (m.IsUnresolved())
{
XpsEvaluator<XpsExpression, XpsValue> evaluate = new XpsEvaluator<XpsExpression, XpsValue>((XpsExpression srcExpression) =>
{
XpsEvaluationScope current = this.scopeContext.GetState().CurrentScope;
XpsEvaluationScope scope = XpsEvaluationScope.Create(this.scopeContext, current);
this.scopeContext.PushScope(scope, scope, this.scopeContext.GetState().GlobalScope);
XpsValue result = srcExpression.Evaluate();
this.scopeContext.PopScope();
return result;
});
XpsReference referencedPart = XpsCastHelper.Cast<XpsReference>(linkedItem.Source);
XpsExpression cc = XpsExpression.Create(this.scopeContext, referencedPart);
m = cc is XpsLazyExpression ? evaluate(cc) : cc.Evaluate();
// When the target is a name and the source is a node item, the produced element takes that name.
if (namedTarget != null && XpsTypeCheck.Is<XpsNodeItem>(linkedItem.Source))
{
((XpsElementTarget)(object)m).SetName(namedTarget.Name);
}
}
this.BindItem(linkedItem.Target, new XpsValue[] {m}, 0, canSet);
}
}
private void BindName(string key, XpsValue value, bool canSet)
{
{
ResourceEntry props;
// A new entry is created when the table started empty or the key is missing; the reserved key
// replaces the default entry instead of taking a slot.
if (canSet || !this.TryGetEntry(key, out props))
{
ResourceEntry p = new ResourceEntry(value, false, true);
if (key.Length == 9 && key == StringResources.Get(923305942))
{
this.defaultEntry = p;
return;
}
this.SetEntry(key, p);
}
else
{
// An existing entry is overwritten only if it is writable; otherwise binding raises a type error.
if (props.Writable)
{
this.GetEntry(key).Value = value;
return;
}
XpsDiagnostics.ThrowTypeError(this.scopeContext, StringResources.Get(923578881));
}
}
}
internal void RegisterReferences(ref XpsNodeList<XpsSegment> schema)
{
{
int i;
// Pre-declares every named reference in each segment's items as an Undefined entry, leaving
// entries that already exist untouched.
for (i = 0; i < schema.Count; i++)
{
int j;
for (j = 0; j < schema[i].Items.Count; j++)
{
XpsNamedReference namedItem = schema[i].Items[j].Node as XpsNamedReference;
if (namedItem != null)
{
string name = namedItem.Name;
ResourceEntry newProps = new ResourceEntry(XpsValue.Undefined, false, true);
if (!this.HasEntry(name))
{
this.SetEntry(name, newProps);
}
}
}
}
}
}
internal static XpsValue ResolveArgument(XpsSequence fixedPage, XpsValue target, int fixedElementIndex)
{
// Acts only when target is unresolved, the index is inside the sequence, and the item there is a
// linked binding whose source is a target reference. In that case the unwrapped source is
// returned; in every other case target comes back unchanged.
if (target.IsUnresolved() && fixedPage != null && fixedElementIndex < fixedPage.GetItems().Count)
{
XpsLinkedBinding lnk = fixedPage.GetItems()[fixedElementIndex] as XpsLinkedBinding;
if (lnk != null)
{
XpsTargetReference element = lnk.Source as XpsTargetReference;
if (element != null)
{
return XpsValueUnwrapper.Unwrap(element);
}
}
}
return target;
}
internal override void Commit()
{
XpsBrush brush = this.defaultEntry.Value as XpsBrush;
// Nothing happens unless the default value is a brush.
if (brush == null)
{
return;
}
// An unlocked brush that no lookup used is released, and the default entry is cleared.
if (!brush.IsLocked && this.defaultEntryUsed == (bool?)false)
{
this.scopeContext.ResourceManager.Release(brush);
this.defaultEntry = new ResourceEntry();
return;
}
// Otherwise, a brush with items is compacted and the flag becomes null, so later commits skip
// compaction. Example: flag false, brush locked, three items, so it is compacted and the flag set
// to null.
if (this.defaultEntryUsed != null && brush.Items.Length > 0)
{
brush.Compact();
this.defaultEntryUsed = null;
}
}
private XpsValue EvaluateInScope(XpsExpression partItem)
{
// Pushes a child of the current scope, with the global scope as the third argument, evaluates,
// then pops; this is the same sequence as the lambda in BindItem.
XpsEvaluationScope current = this.scopeContext.GetState().CurrentScope;
XpsEvaluationScope scope = XpsEvaluationScope.Create(this.scopeContext, current);
this.scopeContext.PushScope(scope, scope, this.scopeContext.GetState().GlobalScope);
XpsValue result = partItem.Evaluate();
this.scopeContext.PopScope();
return result;
}
private sealed partial class ElementWriter : XpsElementWriterBase
{
public ElementWriter(XpsScopeContext package, XpsValueArray arr, XpsNodeRef sourcePart, int length) : base(package, sourcePart, 0)
{
// position starts at -1 and WriteElement pre-increments it, so the first element is stored at
// index 0.
this.position = -1L;
this.items = arr;
this.limit = length;
}
protected override void WriteElement(XpsValue[] fascicules, XpsValue instance)
{
++position;
XpsValue childItem = this.ConvertValue(instance);
this.items.SetItem((uint)position, childItem, false);
}
[System.Runtime.CompilerServices.SpecialName]
protected override bool HasMore()
{
// Reports more while the last written index is below the limit given by the pattern's item count.
return position < this.limit;
}
protected override void Complete()
{
// Truncation uses the last written index as the new length, so after writing indices 0 to 2 the
// array is cut to length 2. If nothing was written, neither Truncate nor Finish runs.
if (position >= 0)
{
this.items.Truncate((uint)this.position);
this.Finish();
}
}
}
}
}
namespace Aspose.Page.XPS.XpsModel
{
internal sealed partial class ExtendedElementDescriptor : ElementDescriptorBase
{
static ExtendedElementDescriptor()
{
// Runs once before first use and sets the shared target type.
targetType = typeof(XpsElementType);
}
public override void RegisterProperties()
{
// Registers eight properties, each read-write.
this.RegisterProperty(StringResources.Get(923778703), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923278116), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(922849000), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(922942024), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923276602), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923229946), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(923298177), XpsPropertyFlags.ReadWrite);
this.RegisterProperty(StringResources.Get(922906794), XpsPropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type GetTargetType()
{
return targetType;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type GetBaseType()
{
return XpsTypeCatalog.ElementBaseType;
}
protected override XpsResource HandleCall(string str, XpsResource current, XpsResource[] args)
{
// The current resource's target must be an XpsNativeElement, or the cast throws.
XpsNativeElement element = (XpsNativeElement)current.GetTarget();
// Either of two names returns the element's content, wrapped.
if (str == StringResources.Get(923778719) || str == StringResources.Get(923132181))
{
return WrapResult(element.GetContent());
}
// Either of two other names sets the content from args[0], which must exist, and returns the empty
// result; all remaining names go to the base handler.
if (str == StringResources.Get(923778739) || str == StringResources.Get(923132197))
{
element.SetContent(args[0].ToString());
return EmptyResult();
}
return base.HandleCall(str, current, args);
}
}
}
