/*
 * Exposes DateObject to a reflection-style binding layer. It registers four read-write members and
 * routes calls by name to the object's date, time and offset getters and setters. A getter returns
 * its wrapped value at once, while a setter converts its first argument to a string and then falls
 * through to the base implementation.
 */
#pragma warning disable 1591
internal sealed partial class DateBindings : AccessorBase
{
    /// <summary>
    /// The bound type is fixed once, in the static constructor, and TargetType reports it.
    /// </summary>
    static DateBindings() { boundType = typeof(DateObject); }
    public override void RegisterFunctions() {
      AddMember(StringTable.Get(620724619), BindingKind.ReadWrite);
      AddMember(StringTable.Get(619431210), BindingKind.ReadWrite);
      AddMember(StringTable.Get(618910524), BindingKind.ReadWrite);
      AddMember(StringTable.Get(619642690), BindingKind.ReadWrite);
    }
    public override System.Type TargetType() { return boundType; }
    protected override System.Type ProviderType() { return ObjectPrototype2.ObjectType; }
    protected override Attribute InvokeMethod(string var_aspectName, Attribute var_obj, Attribute[] var_args)
    {
      // The target must be a DateObject, because this cast runs before the name is inspected.
      var target = (DateObject)var_obj.GetTarget();
      if (var_aspectName == null) throw new ProxyException(StringTable.Get(620724531));
      // Two different names reach the date part: this pair and the last setter/getter pair both
      // call GetDatePart and SetDatePart. A null name or a name with no match throws
      // ProxyException.
      if (var_aspectName == StringTable.Get(620724635)) return Wrap(target.GetDatePart());
      else if (var_aspectName == StringTable.Get(620724591)) target.SetDatePart(var_args[0].ToString());
      else if (var_aspectName == StringTable.Get(620724595)) return Wrap(target.GetTimePart());
      else if (var_aspectName == StringTable.Get(620724545)) target.SetTimePart(var_args[0].ToString());
      else if (var_aspectName == StringTable.Get(620724575)) return Wrap(target.GetOffsetPart());
      else if (var_aspectName == StringTable.Get(620724513)) target.SetOffsetPart(var_args[0].ToString());
      else if (var_aspectName == StringTable.Get(619063176)) return Wrap(target.GetDatePart());
      else if (var_aspectName == StringTable.Get(619063192)) target.SetDatePart(var_args[0].ToString());
      else throw new ProxyException(StringTable.Get(620724531));
      // Only the setter branches reach this line, since every getter returns earlier and the
      // unmatched case throws.
      return base.InvokeMethod(var_aspectName, var_obj, var_args);
    }
}
