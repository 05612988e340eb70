/*
 * Binding for vjn. It caches typeof(vjn) in ejtr for RuntimeType, registers two read-write
 * members, and reports ObjectType2.bqaa as its storage type.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed partial class VjnBinding : BindingBase
{
static VjnBinding()
{
ejtr = typeof(vjn);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return ejtr;
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
}
