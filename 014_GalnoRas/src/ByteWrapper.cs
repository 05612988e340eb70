/*
 * A single-byte value of kind 12 in the ValueBase2 family, holding one byte plus the attributes
 * the base class carries. Values come in either as boxed numbers through SetObjectValue, or from
 * another ValueBase2 through AssignFrom, which dispatches on the other value's kind code and
 * narrows its value to a byte. Clone copies both the byte and the attributes into a new wrapper.
 */
using System;

internal sealed class ByteWrapper:ValueBase2{
  private byte data;
  public ByteWrapper():base(12){}

  public byte GetValue(){return data;}

  public void SetValue(byte value){data=value;}

  public override ValueBase2 Clone(){var copy=new ByteWrapper();copy.SetValue(data);copy.SetAttributes(GetAttributes());return copy;}

public override object GetObjectValue(){return GetValue();}

/// <summary>
/// Explicit casts on integer types run unchecked unless the project turns checking on, so an int of
/// 300 becomes 44. Types not listed go through Convert.ToByte, which throws OverflowException
/// outside 0 to 255.
/// </summary>
public override void SetObjectValue(object value){if(value is short)SetValue((byte)(short)value);else if(value is int)SetValue((byte)(int)value);else if(value is long)SetValue((byte)(long)value);else if(value is ushort)SetValue((byte)(ushort)value);else if(value is uint)SetValue((byte)(uint)value);else if(value is ulong)SetValue((byte)(ulong)value);else if(value is float)SetValue((byte)(float)value);else if(value is double)SetValue((byte)(double)value);else SetValue(Convert.ToByte(value));}

public override ValueBase2 AssignFrom(ValueBase2 other)
  {
    // Attributes are copied before the kind is checked, so they are taken over even when the kind
    // then has no case.
    SetAttributes(other.GetAttributes());
    switch(other.GetKind())
    {
      // Kind 15 is read as a boolean, which Convert.ToByte turns into 0 or 1.
      case 15:SetValue(Convert.ToByte(((BooleanValue)other).GetEnabled()));break;
case 12:SetValue(((ByteWrapper)other).GetValue());break;case 26:SetValue((byte)((ExtensionCodeHolder)other).GetValue());break;case 1:SetValue((byte)((IntegerValue)other).GetValue());break;case 13:SetValue((byte)((LongValue)other).GetValue());break;case 17:SetValue((byte)((SByteVariant)other).GetValue());break;case 19:SetValue(Convert.ToByte(((EnumHolder)other).GetValue()));break;case 8:SetValue((byte)((DoubleVariant)other).GetValue());break;
      case 22:SetValue((byte)((FloatOption)other).Value());break;
      case 0:SetValue((byte)((NativeIntValue)other).GetValue());break;
      case 20:SetValue((byte)((UnsignedPointerValue)other).GetValue());break;
      case 16:SetValue((byte)((UShortValue)other).GetValue());break;
      case 3:SetValue((byte)((UnsignedIntVariant)other).GetValue());break;
      case 14:SetValue((byte)((UInt64Variant)other).GetValue());break;
      case 7:SetValue(Convert.ToByte(((AngleOption)other).GetValue()));break;
      // Kind codes without a case here throw ArgumentOutOfRangeException.
      default:throw new ArgumentOutOfRangeException();}
    return this;
  }
}
