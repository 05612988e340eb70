/*
 * Binding for khk with three fixed members, the third of them read-only. When an instance is
 * bound, it also registers one read-write member for each key in the instance's cpux dictionary.
 * ResolveProperty serves one fixed name from cker().famn(). It also reads or writes cpux entries
 * for names that start with either of two prefixes, and passes every other name to the base class.
 */
using System;
using System.Media;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
sealed partial class KhkBinding : BindingBase
{
static KhkBinding()
{
euww = typeof(khk);
}
public override void RegisterMembers()
{
dlsq(StringTable.bsud(408660007), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(408112026), PropertyFlags.ReadWrite);
dlsq(StringTable.bsud(407833229), PropertyFlags.Read);
}
[System.Runtime.CompilerServices.SpecialName]
public override System.Type RuntimeType()
{
return euww;
}
protected override void BindInstance(Value value)
{
base.BindInstance(value);
khk instance = value.__nc316b9dca16a16665d58fe67() as khk;
// Registration stops for a value that is not a khk, for a null cpux, or when cpuz() is true.
// cpva(true) is called only after every key has been registered.
if(instance == null || instance.cpux() == null || instance.cpuz())
return;
foreach(KeyValuePair<string, ocs> entry in instance.cpux())
{
dlsq(entry.Key, PropertyFlags.ReadWrite);
}
instance.cpva(true);
}
protected override Value ResolveProperty(string name, Value target, Value[] args)
{
khk instance = (khk)target.__nc316b9dca16a16665d58fe67();
if(name == StringTable.bsud(407833246))
{
rwc result = instance.cker().famn();
return dtbb(result, result.GetType());
}
if(instance.cpux() != null)
{
if(name.StartsWith(StringTable.bsud(408384351)))
{
// Drops the first four characters to form the key, so a seven-character name looks up its last
// three characters.
string key = name.Substring(4);
ocs item;
if(instance.cpux().TryGetValue(key, out item))
{
return dtbb(item, item.GetType());
}
}
else if(name.StartsWith(StringTable.bsud(408155706)))
{
string key = name.Substring(4);
ocs item;
if(instance.cpux().TryGetValue(key, out item))
{
// Stores the first argument's text in the item's dpbc. Nothing is returned here, so control falls
// through to the base call.
item.dpbc = args[0].ToString();
}
}
}
// This line is reached for unmatched names, for missing keys, for a null cpux and after a write.
return base.ResolveProperty(name, target, args);
}
[System.Runtime.CompilerServices.SpecialName]
protected override System.Type StorageType()
{
return ObjectType2.bqaa;
}
}
