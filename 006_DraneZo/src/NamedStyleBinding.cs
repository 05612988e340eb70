/*
 * Binding for fzp: RuntimeType returns typeof(fzp), cached in edzs, and RegisterMembers adds six
 * read-write members. StorageType reports ObjectType2.bqaa. ResolveAlias rewrites two specific
 * names before the base lookup.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class NamedStyleBinding : BindingBase
{
static NamedStyleBinding()
{
edzs = typeof(fzp);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408809929), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408124248), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408124276), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112044), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return edzs;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
protected override Value ResolveAlias(string name, Value target, Value[] args)
{
// Either of the two matching names gets the same fixed suffix appended, so both resolve as the
// longer names. Every other name passes through unchanged.
if(name == StringTable.bsud(407833180) || name == StringTable.bsud(407833196))
{
name += StringTable.bsud(407833212);
}
return base.ResolveAlias(name, target, args);
}
}
