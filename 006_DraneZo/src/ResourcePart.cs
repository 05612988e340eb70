/*
 * Part that pairs a source path, eaaf, with content of type rhf in eaae. One constructor takes the
 * content and the bounds directly. The other reads the path from an XML attribute, combines it
 * with an assembly node's value, and loads content through evof using the path's file extension.
 * ValidateState throws ArgumentException for an empty path or null content. Shallow clones share
 * the content object, deep clones go through CloneContentFrom, and ReleaseResources calls dfqs on
 * the content.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Media;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
sealed partial class ResourcePart : oqo
{
internal ResourcePart(ParameterBox box, rhf content, RectangleF bounds, RectangleF viewbox) : base(box, bounds, viewbox)
{
// dfqr runs on the content before it is stored, which is the same call GetContent makes on every
// read.
content.dfqr();
eaae = content;
}
internal ResourcePart(XmlElement element, ParameterBox box) : base(box)
{
ReadXmlAttributes(element);
KeyValuePair<int, AssemblyNode> entry = evof.cuxs();
// hpn.cdcb combines entry.Value.bzgt() with the attribute value, and the combined path replaces
// eaaf before any content is loaded.
eaaf = hpn.cdcb(entry.Value.bzgt(), eaaf);
eaae = rhf.egqk(box, evof.cuxb(eaaf).cekv(), Path.GetExtension(eaaf), false);
// Throws if the path attribute was empty or if loading produced null content.
ValidateState();
}
internal override void ReadXmlAttributes(XmlElement element)
{
eaaf = FillRuleParser.fjck(element, StringTable.bsud(408547977), true);
base.ReadXmlAttributes(element);
}
internal override void AcceptVisitor(IGeometryVisitor visitor)
{
visitor.__n074165bc1b0ba4e815aa83c4(this);
}
public string GetSourcePath()
{
return eaaf;
}
internal void SetSourcePath(string path)
{
EnsurePathNotEmpty(path);
eaaf = path;
}
/// <summary>
/// Calls evom and, when content is present, dfqr on every read, so each caller gets the content only
/// after those steps have run.
/// </summary>
public rhf GetContent()
{
evom();
if(eaae != null) eaae.dfqr();
return eaae;
}
internal override void ValidateState()
{
EnsurePathNotEmpty(GetSourcePath());
EnsureContentNotNull(GetContent());
base.ValidateState();
}
private void EnsurePathNotEmpty(string path)
{
if(string.IsNullOrEmpty(path))
{
throw new ArgumentException(string.Format(StringTable.bsud(408469935), StringTable.bsud(408547977), StringTable.bsud(408547960)));
}
}
private void EnsureContentNotNull(rhf content)
{
if(content == null)
{
throw new ArgumentException(string.Format(StringTable.bsud(408469935), StringTable.bsud(408446666), StringTable.bsud(408547960)));
}
}
public ResourcePart CreateCopy()
{
return (ResourcePart)__n4e0370979fa1b01ea8f18545(true, evof);
}
internal override ICopyable CreateClone(bool deep, ParameterBox box)
{
evom();
ResourcePart copy = new ResourcePart(box);
// A deep clone goes through CloneContentFrom, while a shallow clone takes the source's content
// reference through GetContent.
if(deep)
{
copy.CloneContentFrom(this);
}
else
{
copy.CopyContentFrom(this);
}
copy.CopyStateFrom(this);
return copy;
}
internal override void CopyContentFrom(ICopyable source)
{
eaae = ((ResourcePart)source).GetContent();
base.CopyContentFrom(source);
}
internal override void CopyStateFrom(ICopyable source)
{
ResourcePart part = (ResourcePart)source;
eaaf = part.eaaf;
base.CopyStateFrom(part);
}
internal override void ReleaseResources()
{
// The content is released before the base class releases its own resources.
eaae.dfqs();
base.ReleaseResources();
}
}
