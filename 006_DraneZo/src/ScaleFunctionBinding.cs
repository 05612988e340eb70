/*
 * Metadata binding for mdz that registers four read-only members. ResolveUnit maps four specific
 * names to 3, 2, 1 and 4 through dtbe.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class ScaleFunctionBinding : ResourceMetadataBase
{
static ScaleFunctionBinding()
{
ejfx = typeof(mdz);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408768309), PropertyFlags.Read);
dlsq(StringTable.bsud(408943450), PropertyFlags.Read);
dlsq(StringTable.bsud(408384354), PropertyFlags.Read);
dlsq(StringTable.bsud(408384372), PropertyFlags.Read);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return ejfx;
}
protected override Value ResolveUnit(string name, Value target, Value[] args)
{
if(name == StringTable.bsud(408384377))
{
return dtbe(3d);
}
if(name == StringTable.bsud(408384406))
{
return dtbe(2d);
}
if(name == StringTable.bsud(408384423))
{
return dtbe(1d);
}
if(name == StringTable.bsud(408384437))
{
return dtbe(4d);
}
// Any other name yields 0 here; the base ResolveUnit is never called.
return dtbe(0d);
}
}
