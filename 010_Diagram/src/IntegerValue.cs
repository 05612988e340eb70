/*
 * Holds a 64-bit integer property value whose kind code is 13. It accepts boxed objects and other
 * property value kinds, converting each into a long.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class IntegerValue : PropertyValue {

  private long value;

  /// <summary>
  /// 13 is the kind code that case 13 in CopyFrom matches.
  /// </summary>
  public IntegerValue() : base(13) {
  }

  public IntegerValue(long value) : this() {
    this.value = value;
  }

  public long GetValue() {
    return value;
  }

  public void SetValue(long value) {
    this.value = value;
  }

  [SpecialName]
  public override object GetValue5() {
    return this.GetValue();
  }

  [SpecialName]
  public override void SetValue3(object value) {
    // ulong, float and double use explicit casts rather than Convert.ToInt64. A cast truncates, so
    // 2.7 gives 2, while Convert.ToInt64 would round it to 3.
    if (value is ulong) {
      SetValue((long)((ulong)value));
      return;
    }

    if (value is float) {
      SetValue((long)((float)value));
      return;
    }

    if (value is double) {
      SetValue((long)((double)value));
      return;
    }

    // Any other type goes through Convert.ToInt64, which throws for types that have no conversion
    // to Int64.
    SetValue(Convert.ToInt64(value));
  }

  public override PropertyValue Clone() {
    IntegerValue copy = new IntegerValue();
    copy.SetValue(value);
    // The copy also takes over the state read by jyr, not just the number.
    copy.jys(jyr());
    return copy;
  }

  public override PropertyValue CopyFrom(PropertyValue source) {
    // This state is copied before the kind is checked, so it is already overwritten when an
    // unlisted kind throws below.
    this.jys(source.jyr());
    // Each case casts source to the class for its kind code and converts the result to long. Kinds
    // not listed, such as 2 or 18, reach the exception.
    switch (source.jyq()) {
      case 0:
        SetValue((long)((IntPtr)((NativeIntValue)source).Value()));
        return this;
      case 1:
        SetValue((long)((IndexedEntry)source).nva());
        return this;
      case 3:
        SetValue((long)((RowValue)source).pqs());
        return this;
      case 7:
        SetValue(Convert.ToInt64((object)((ObjectCarrier)source).GetPayload()));
        return this;
      case 8:
        SetValue((long)((DoubleNode)source).GetValue3());
        return this;
      case 12:
        SetValue((long)((ShortField)source).scq());
        return this;
      case 13:
        SetValue(((IntegerValue)source).GetValue());
        return this;
      case 14:
        SetValue((long)((UInt64Value)source).GetRawValue2());
        return this;
      case 15:
        SetValue((long)Convert.ToByte((object)((BooleanValue)source).GetValue2()));
        return this;
      case 16:
        SetValue((long)((UShortValue)source).GetValue());
        return this;
      case 17:
        SetValue((long)((SByteValue)source).ReadValue());
        return this;
      case 19:
        SetValue(Convert.ToInt64((object)((EnumValueHolder)source).doi()));
        return this;
      case 20:
        SetValue((long)(ulong)((UIntPtr)((NativeIntegerValue)source).BoxedValue2()));
        return this;
      case 22:
        SetValue((long)((DoubleField)source).qyu());
        return this;
      case 26:
        SetValue((long)((ShortValueCell)source).Value());
        return this;
    }

    throw new ArgumentOutOfRangeException();
  }
}
