/*
 * Wraps a native-sized integer as a PropertyValue: Clone copies the number and the jyr value, and
 * CopyFrom converts from other PropertyValue kinds by switching on their jyq code, casting to the
 * matching class and converting the result to nint.
 */
using Aspose.Diagram;

	/// <summary>
	/// Holds a native-sized integer value.
	/// </summary>
	internal sealed class NativeIntValue : PropertyValue
	{
        private nint rawValue;

        public NativeIntValue() : base(0)
		{

		}

        public nint Value()
		{
			return this.rawValue;
		}
        public void Value(nint e)
        {
            this.rawValue = e;
        }

        public override PropertyValue Clone()
		{
			NativeIntValue e = new NativeIntValue();
			e.Value(this.rawValue);
			e.jys(jyr());
			return e;
		}

		public override object GetValue5()
		{
            return Value();
		}
		public override void SetValue3(object e)
		{
            // The unboxing cast accepts only a boxed nint; an int or long inside the object throws
            // InvalidCastException.
            Value((nint) e);
		}
		public override PropertyValue CopyFrom(PropertyValue e)
		{
			jys(e.jyr());
			// A code with no case throws ArgumentOutOfRangeException after jys has already copied
			// the jyr value, and a code that does not match the object's actual class throws
			// InvalidCastException at the cast.
			switch (e.jyq())
			{
				case 0:
					Value(((NativeIntValue)e).Value());
					break;
				case 12:
					Value((nint)((ShortField)e).scq());
					break;
				case 26:
					Value(((ShortValueCell)e).Value());
					break;
				case 1:
					Value((nint)((IndexedEntry)e).nva());
					break;
				case 17:
					Value(((SByteValue)e).ReadValue());
					break;
				case 16:
					Value(((UShortValue)e).GetValue());
					break;
				case 3:
					Value((nint)((RowValue)e).pqs());
					break;
				case 13:
					Value((nint)((IntegerValue)e).GetValue());
					break;
				case 14:
					Value((nint)((UInt64Value)e).GetRawValue2());
					break;
				case 7:
					Value((nint)((ObjectCarrier)e).GetPayload());
					break;
				case 22:
					Value((nint)((DoubleField)e).qyu());
					break;
				case 19:
					Value(new System.IntPtr(System.Convert.ToInt64(((EnumValueHolder)e).doi())));
					break;
				case 8:
					Value((nint)((DoubleNode)e).GetValue3());
					break;
				case 21:
					MethodReferenceValue ce = (MethodReferenceValue) e;
					Value(ce.FunctionPointer());
					break;
                default:
                    throw new System.ArgumentOutOfRangeException();
				
			}
			return this;
		}
    }
