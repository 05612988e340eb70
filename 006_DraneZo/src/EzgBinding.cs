/*
 * Binding that describes ezg. The static constructor caches typeof(ezg) in exin and RuntimeType
 * returns it. RegisterMembers adds two read-write members, named by StringTable ids. StorageType
 * returns ObjectType2.bqaa.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class EzgBinding : BindingBase
{
static EzgBinding()
{
exin = typeof(ezg);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408225846), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408231815), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return exin;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
}
