/*
 * Binding for mtr. The static constructor caches typeof(mtr) in eqsu, which RuntimeType returns.
 * RegisterMembers adds five read-write members by StringTable id, and StorageType returns
 * ObjectType2.bqaa.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class MtrBinding : BindingBase
{
static MtrBinding()
{
eqsu = typeof(mtr);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408110425), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408943413), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408110442), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return eqsu;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
}
