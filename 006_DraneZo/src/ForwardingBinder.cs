/// <summary>
/// Member id 589990625 maps to a property accessor on this object, and invoking it returns the
/// stored text. If the text is null, it returns a table string instead. The constructor clears the
/// text, and other ids fall back to the base.
/// </summary>
internal sealed class ForwardingBinder:StringHolder{public ForwardingBinder():base(0){RegisterSelf(this);}protected static void RegisterSelf(ForwardingBinder binder){StringHolder.ClearText(binder);}public string GetName(){if(Text==null){return StringTable5.Lookup(-843968919);}return Text;}public override object GetField(string name, int id, bool firstFlag, bool secondFlag, bool thirdFlag){if(id==589990625){return new PropertyAccessor(this,StringTable5.Lookup(-843715587),589990625);}return base.GetField(name,id,firstFlag,secondFlag,thirdFlag);}public override object InvokeMethod(string name, int id, object[] arguments){if(id==589990625){return GetName();}return base.InvokeMethod(name,id,arguments);}}
