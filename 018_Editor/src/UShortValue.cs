/*
 * Stores a 16-bit unsigned integer inside the ValueWrapper model, registering type code 17, the
 * same code Merge uses to recognise another UShortValue. Values arrive directly, from a boxed
 * object through SetValue2, or from another wrapper through Merge, and each route narrows the
 * source to ushort.
 */
using System;

    internal sealed class UShortValue : ValueWrapper
    {
        private ushort storedValue;

        #region Constructors

        /// <summary>
        /// Initialize class without value specified
        /// </summary>
        public UShortValue() : base(17)
        {
        }

        #endregion

        /// <summary>
        /// Get value
        /// </summary>
        public ushort GetValue3()
        {
            return storedValue;
        }

        /// <summary>
        /// Set value
        /// </summary>
        /// <param name="value">UInt16 value</param>
        public void SetValue(ushort value)
        {
            storedValue = value;
        }

        public override object GetValue5()
        {
            return GetValue3();
        }

        /// <summary>
        /// Boxed integer and floating types use explicit casts, which in the default unchecked
        /// context wrap or truncate: an Int32 of 70000 becomes 4464 (70000 − 65536) and a Single of
        /// 3.7 becomes 3. Other types, such as UInt16, Byte or strings, go through
        /// Convert.ToUInt16, which rejects out-of-range values with OverflowException rather than
        /// wrapping.
        /// </summary>
        public override void SetValue2(object value)
        {
            if (value is Int16)
            {
                SetValue((ushort)(Int16)value);
            }
            else if (value is Int32)
            {
                SetValue((ushort)(Int32)value);
            }
            else if (value is Int64)
            {
                SetValue((ushort)(Int64)value);
            }
            else if (value is UInt32)
            {
                SetValue((ushort)(UInt32)value);
            }
            else if (value is UInt64)
            {
                SetValue((ushort)(UInt64)value);
            }
            else if (value is Single)
            {
                SetValue((ushort)(Single)value);
            }
            else if (value is Double)
            {
                SetValue((ushort)(Double)value);
            }
            else
            {
                // For e.g. string value
                SetValue(Convert.ToUInt16(value));
            }
        }

        /// <inheritdoc />
        public override ValueWrapper Clone()
        {
            // The clone copies both the stored number and the value type; its type code comes from
            // the constructor.
            UShortValue returnValue = new UShortValue();
            returnValue.SetValue(storedValue);
            returnValue.SetValueType(GetValueType());
            return returnValue;
        }

        /// <inheritdoc />
        public override ValueWrapper Merge(ValueWrapper value)
        {
            // The value type is taken from the argument before the switch, so it has already
            // changed if an unknown type code makes this throw.
            SetValueType(value.GetValueType());
            // Each code selects the matching wrapper class, whose value is cast to ushort. A
            // boolean becomes 1 or 0 through Convert.ToByte, and enum and object values go through
            // Convert.ToUInt16, which throws on overflow.
            switch (value.GetTypeCode())
            {
                case 0:
                    SetValue((ushort) Convert.ToByte(((BooleanValue) value).GetFlag()));
                    break;
                case 10:
                    SetValue((ushort) ((ByteValue) value).GetByteValue());
                    break;
                case 25:
                    SetValue((ushort) ((ShortValue) value).Value);
                    break;
                case 1:
                    SetValue((ushort) ((IntValue) value).GetValue2());
                    break;
                case 3:
                    SetValue((ushort) ((SByteValue) value).Value);
                    break;
                case 17:
                    SetValue(((UShortValue) value).GetValue3());
                    break;
                case 23:
                    SetValue((ushort) ((UnsignedValue) value).GetValue4());
                    break;
                case 26:
                    SetValue((ushort) ((LongValue) value).GetLongValue());
                    break;
                case 9:
                    SetValue((ushort) ((ULongValue) value).GetUnsignedValue());
                    break;
                case 13:
                    SetValue(Convert.ToUInt16(((EnumPropertyValue) value).GetEnumValue()));
                    break;
                case 8:
                    SetValue(Convert.ToUInt16(((ObjectValue) value).GetStoredValue()));
                    break;
                case 15:
                    SetValue((ushort) (int) ((PointerValue) value).Pointer);
                    break;
                case 7:
                    SetValue((ushort) (uint) ((NativeUnsignedValue) value).Value);
                    break;
                case 19:
                    SetValue((ushort) ((FloatValue) value).Value);
                    break;
                case 20:
                    SetValue((ushort) ((DoubleValue) value).GetNumber());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Merge changes this instance and returns it rather than a new wrapper.
            return this;
        }
    }
