using System;

namespace GalnoRas.Merger {
    sealed class CharValue : ValueBase {
        private char value;
        public char GetCharValue() { return value; }
        public void SetCharValue(char value) { this.value = value; }
        public override object GetBoxedValue() {
            return GetCharValue();
        }
        public override void SetValue(object value) {
            SetCharValue(System.Convert.ToChar(value));
        }
        public override int GetPropertyType() {
            return 24;
        }
        public override ValueBase MergeFrom(ValueBase prop) {
            SetValueType(prop.GetValueType());
            switch (prop.GetPropertyType()) {
                case 18:
                    SetCharValue(System.Convert.ToChar(((BooleanValue)prop).GetFlag()));
                    break;
                case 17:
                    SetCharValue((char)((ShortValue)prop).bba());
                    break;
                case 23:
                    SetCharValue((char)((Int64Variant)prop).Value);
                    break;
                case 22:
                    SetCharValue((char)((ShortVariant)prop).GetShortValue());
                    break;
                case 5:
                    SetCharValue((char)((ByteValue)prop).aot());
                    break;
                case 13:
                    SetCharValue((char)((UInt64Value)prop).GetValue());
                    break;
                case 7:
                    SetCharValue((char)((UShortVariant)prop).GetUShortValue());
                    break;
                case 21:
                    SetCharValue((char)((IntPtrVariant)prop).Pointer.ToInt32());
                    break;
                case 9:
                    SetCharValue((char)((UIntPtrValue)prop).cfj().ToUInt32());
                    break;
                case 14:
                    SetCharValue(System.Convert.ToChar(((ObjectValue)prop).Content));
                    break;
                case 3:
                    SetCharValue((char)((SByteVariant)prop).GetValue());
                    break;
                case 20:
                    SetCharValue((char)((DecimalValue)prop).btu());
                    break;
                case 24:
                    SetCharValue(((CharValue)prop).GetCharValue());
                    break;
                case 16:
                    SetCharValue(System.Convert.ToChar(((EnumValue)prop).GetEnum()));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return this;
        }

        public override ValueBase Clone() {
            CharValue charProp = new CharValue();
            charProp.SetCharValue(value);
            charProp.SetValueType(GetValueType());
            return charProp;
        }
    }
}
