/// <summary>
/// Turns an XML element into an ElementParser2. Each child element whose local name matches one of
/// five keys becomes a model through the matching factory, and the models become the item array in
/// document order. Attributes are read afterwards: one sets the optional sequence number and
/// another sets a numeric value, each only when the text parses as an unsigned integer.
/// </summary>
internal sealed class ElementParser2:CompositeXmlNode {
private uint? sequence;
internal uint? GetSequence() {
return sequence;
}
internal void SetSequence(uint? value) {
sequence=value;
}
internal static ElementParser2 Parse(System.Xml.XmlNode node) {
ElementParser2 result=new ElementParser2();
ParseChildren(node,result);
ParseAttributes(node,result);
return result;
}
private static void ParseChildren(System.Xml.XmlNode node,ElementParser2 result) {
System.Xml.XmlNode child;
System.Collections.Generic.List<object> items=new System.Collections.Generic.List<object>();
foreach(System.Xml.XmlNode childNode in node.ChildNodes) {
child=childNode;
// Names are compared ignoring case, and a child that matches none of the keys adds nothing.
if(child.LocalName.Equals(StringDecoder2.GetString(1580949875),System.StringComparison.OrdinalIgnoreCase)) {
items.Add(ShapeXmlModel.FromXml(child));
}
if(child.LocalName.Equals(StringDecoder2.GetString(1580949762),System.StringComparison.OrdinalIgnoreCase)) {
items.Add(XmlElementModel.FromXml(child));
}
if(child.LocalName.Equals(StringDecoder2.GetString(1580949805),System.StringComparison.OrdinalIgnoreCase)) {
items.Add(XmlElementLoader.Load(child));
}
if(child.LocalName.Equals(StringDecoder2.GetString(1580949823),System.StringComparison.OrdinalIgnoreCase)) {
items.Add(XmlSettingsParser.FromXml(child));
}
if(child.LocalName.Equals(StringDecoder2.GetString(1580949957),System.StringComparison.OrdinalIgnoreCase)) {
items.Add(CompositeXmlNode.FromXml3(child));
}
}
// An element with no matching children still gets an empty array rather than a null one.
result.SetItems(items.ToArray());
}
private static void ParseAttributes(System.Xml.XmlNode node,ElementParser2 result) {
System.Xml.XmlAttribute attribute;
System.Collections.IEnumerator enumerator=node.Attributes.GetEnumerator();
try {while(enumerator.MoveNext()) {
attribute=(System.Xml.XmlAttribute)enumerator.Current;
if(attribute.LocalName.Equals(StringDecoder2.GetString(1580952944),System.StringComparison.OrdinalIgnoreCase)) {
uint sequenceValue;
// A value such as "-1" or "abc" fails the parse, so the sequence keeps its earlier value, which is
// null unless a previous attribute set it.
if(!uint.TryParse(attribute.Value,out sequenceValue)) {
continue;
}
result.SetSequence(sequenceValue);
continue;
}
uint numericValue;
// The second key is checked only for attributes that are not the sequence one. If several
// attributes match ignoring case, the last one that parses wins.
if(attribute.LocalName.Equals(StringDecoder2.GetString(1580231791),System.StringComparison.OrdinalIgnoreCase) && uint.TryParse(attribute.Value,out numericValue)) {
result.SetNumericValue(numericValue);
}
}} finally {
// The non-generic enumerator is disposed only when it implements IDisposable.
System.IDisposable disposable=enumerator as System.IDisposable;
if(disposable != null) {
disposable.Dispose();
}}
}
}
