/*
 * Holds one bool inside the ValueWrapper hierarchy and converts other wrapper kinds into it. Merge
 * first takes the other wrapper's value type. It then switches on the other wrapper's type code,
 * casts to the matching concrete wrapper and reduces its payload to bool with Convert.ToBoolean.
 * Clone builds a separate instance that carries the same flag and value type.
 */
using System;

internal sealed class BooleanValue : ValueWrapper
{
  private bool flag;

  /// <summary>
  /// The base receives 0, and the flag starts at the bool default, false.
  /// </summary>
  public BooleanValue() : base(0)
  {
  }

  public bool GetFlag()
  {
    return this.flag;
  }

  public void SetFlag(bool value)
  {
    this.flag = value;
  }

  public override object GetValue5()
  {
    return this.GetFlag();
  }

  public override void SetValue2(object value)
  {
    this.SetFlag(Convert.ToBoolean(value));
  }

  public override ValueWrapper Merge(ValueWrapper other)
  {
    // The value type is replaced before the switch runs, so an unknown type code throws only after
    // this instance has taken the other's value type.
    this.SetValueType(other.GetValueType());
    switch ((int) other.GetTypeCode())
    {
      case 0:
        this.SetFlag(((BooleanValue) other).GetFlag());
        break;
      case 1:
        // For numeric payloads Convert.ToBoolean maps zero to false and any other value to true,
        // so an IntValue holding 5 merges as true.
        this.SetFlag(Convert.ToBoolean(((IntValue) other).GetValue2()));
        break;
      case 26:
        this.SetFlag(Convert.ToBoolean(((LongValue) other).GetLongValue()));
        break;
      case 25:
        this.SetFlag(Convert.ToBoolean(((ShortValue) other).Value()));
        break;
      case 23:
        this.SetFlag(Convert.ToBoolean(((UnsignedValue) other).GetValue4()));
        break;
      case 9:
        this.SetFlag(Convert.ToBoolean(((ULongValue) other).GetUnsignedValue()));
        break;
      case 17:
        this.SetFlag(Convert.ToBoolean(((UShortValue) other).GetValue3()));
        break;
      case 15:
        this.SetFlag(Convert.ToBoolean((object) ((PointerValue) other).Pointer()));
        break;
      case 7:
        this.SetFlag(Convert.ToBoolean((object) ((NativeUnsignedValue) other).Value()));
        break;
      case 8:
        this.SetFlag(Convert.ToBoolean(((ObjectValue) other).GetStoredValue()));
        break;
      case 3:
        this.SetFlag(Convert.ToBoolean(((SByteValue) other).Value()));
        break;
      case 10:
        this.SetFlag(Convert.ToBoolean(((ByteValue) other).GetByteValue()));
        break;
      case 13:
        this.SetFlag(Convert.ToBoolean((object) ((EnumPropertyValue) other).GetEnumValue()));
        break;
      default:
        // Any type code not listed above ends up here, leaving the flag as it was.
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }

  /// <summary>
  /// The copy is a new wrapper, so setting the flag on it does not affect this instance.
  /// </summary>
  public override ValueWrapper Clone()
  {
    BooleanValue copy = new BooleanValue();
    copy.SetFlag(this.flag);
    copy.SetValueType(this.GetValueType());
    return copy;
  }
}
