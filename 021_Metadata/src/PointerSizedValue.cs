/// <summary>
/// Holds one native-sized unsigned integer as a ValueBase. Clone and CopyFrom both carry over the
/// value returned by lmz() through hpy. CopyFrom then chooses a conversion from the source's hpy()
/// code: code 6 copies another PointerSizedValue, and most other codes cast the source number
/// through ulong or uint. Any code not listed throws ArgumentOutOfRangeException. The BoxedValue
/// setter unboxes, so it accepts only a boxed nuint; any other boxed type, such as a boxed int,
/// throws InvalidCastException.
/// </summary>
internal sealed class PointerSizedValue : ValueBase {
private nuint pointerValue;
public nuint GetPointerValue() {
return pointerValue;
}
public void SetPointerValue(nuint value) {
pointerValue = value;
}
public override ValueBase Clone() {
PointerSizedValue copy = new PointerSizedValue();
copy.SetPointerValue(pointerValue);
copy.hpy(lmz());
return copy;
}
public override object BoxedValue {
get {
return GetPointerValue();
}
set {
SetPointerValue((nuint)value);
}
}
public override ValueBase CopyFrom(ValueBase source) {
this.hpy(source.lmz());
switch (source.hpy()) {
case 2:
SetPointerValue(new System.UIntPtr(System.Convert.ToUInt64(((EnumDefaultHolder)source).bne())));
break;
case 6:
SetPointerValue(((PointerSizedValue)source).GetPointerValue());
break;
case 7:
SetPointerValue((System.UIntPtr)(ulong)((IntValue)source).GetValue());
break;
case 8:
SetPointerValue((System.UIntPtr)(ulong)((BooleanValue)source).cqy());
break;
case 12:
SetPointerValue((System.UIntPtr)(uint)((ByteVariant)source).GetValue());
break;
case 17:
SetPointerValue((nuint)((ObjectHolder)source).GetValue());
break;
case 19:
SetPointerValue((System.UIntPtr)((UIntValue)source).GetValue());
break;
case 22:
SetPointerValue((System.UIntPtr)(ulong)((Int64Holder)source).GetValue());
break;
case 24:
SetPointerValue((System.UIntPtr)(ulong)((DecimalValue)source).fny());
break;
case 25:
SetPointerValue((System.UIntPtr)((UnsignedLongValue)source).GetValue());
break;
case 26:
SetPointerValue((System.UIntPtr)(uint)((FloatHolder)source).fpu());
break;
default:
throw new System.ArgumentOutOfRangeException();
}
return this;
}
}
