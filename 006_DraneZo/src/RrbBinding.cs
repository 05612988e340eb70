/*
 * Binding for rrb. It registers five read-write members and caches typeof(rrb) in eqsl for
 * RuntimeType. ResolveAccessor handles one getter and one setter, each under two names, and passes
 * all other names to the base.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class RrbBinding : BindingBase
{
static RrbBinding()
{
eqsl = typeof(rrb);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(407836352), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408123799), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408911627), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return eqsl;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
protected override Value ResolveAccessor(string name, Value target, Value[] args)
{
rrb instance = (rrb)target.__nc316b9dca16a16665d58fe67();
// Either name in this pair returns eiyw() wrapped by dtbc.
if(name == StringTable.bsud(407836368) || name == StringTable.bsud(408384451))
{
return dtbc(instance.eiyw());
}
if(name == StringTable.bsud(407836396) || name == StringTable.bsud(408384467))
{
// Passes the first argument's text to eiyx, then returns dtax().
instance.eiyx(args[0].ToString());
return dtax();
}
return base.ResolveAccessor(name, target, args);
}
}
