/*
 * Binding that describes ivt. RuntimeType returns typeof(ivt), cached in eiug by the static
 * constructor. RegisterMembers adds six read-write members by StringTable id, and StorageType
 * reports ObjectType2.bqaa.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class IvtBinding : BindingBase
{
static IvtBinding()
{
eiug = typeof(ivt);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408111994), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408111991), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408646670), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112013), PropertyFlags.ReadWrite);
// The last two ids also appear in most other bindings in this set.
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return eiug;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
}
