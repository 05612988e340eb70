/*
 * Adds the two operands on top of the execution stack and pushes the sum back, choosing the
 * arithmetic from their types. Int plus int stays int, any mix of int and long gives long, and
 * every other pairing of NumericValue3 values is added as double. The default constructor fills
 * allowedTypes before the operator is used.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class AddOperation : BuiltinObjectList
{

    bool __fieldInit = false;

    public AddOperation() {
      if (!__fieldInit) {
        init__fields();
        __fieldInit = true;
      }
    }

    public AddOperation(SerializationInfo info, StreamingContext context) {}

    public override String GetKindName() {
        return StringDecoder2.GetString(1580571993);
    }

    private void init__fields() {
    	allowedTypes = new Type[] { typeof( NumericValue3), typeof( NumericValue3) };
    }

    public override bool Process(ExecutionContext args) {
    	// The operand taken first is arg2, the right-hand side. In the mixed checks the first type
    	// matches that operand, so a long above an int selects the LongValue, IntegerValue6
    	// branch.
    	if (args.__neda80eac4ea34327848de079(typeof(IntegerValue6), typeof(IntegerValue6)))  {
    		IntegerValue6 arg2 = args.PeekSsp();
    		IntegerValue6 arg1 = args.PeekSsp();
    		int i = arg1.GetIntValue() + arg2.GetIntValue();
    		args.__n72e6ed4ee229fc2652542484(i);
    	}  else if (args.__neda80eac4ea34327848de079(typeof(LongValue), typeof(LongValue))) {
    		LongValue arg2 = args.PeekZdl();
    		LongValue arg1 = args.PeekZdl();
    		long i = arg1.ToLong() + arg2.ToLong();
    		args.__n72e6ed4ee229fc2652542484(i);
    	} else if (args.__neda80eac4ea34327848de079(typeof(LongValue), typeof(IntegerValue6))) {
    		LongValue arg2 = args.PeekZdl();
    		IntegerValue6 arg1 = args.PeekSsp();
    		long i = arg1.GetIntValue() + arg2.ToLong();
    		args.__n72e6ed4ee229fc2652542484(i);
    	} else if (args.__neda80eac4ea34327848de079(typeof(IntegerValue6), typeof(LongValue))) {
    		IntegerValue6 arg2 = args.PeekSsp();
    		LongValue arg1 = args.PeekZdl();
    		long i = arg1.ToLong() + arg2.GetIntValue();
    		args.__n72e6ed4ee229fc2652542484(i);
    	} else {
    		NumericValue3 arg2 = args.PeekDnh();
    		NumericValue3 arg1 = args.PeekDnh();
    		double d = arg1.ToDouble() + arg2.ToDouble();
    		args.__n72e6ed4ee229fc2652542484(d);
    	}
    	return true;
    }
}
