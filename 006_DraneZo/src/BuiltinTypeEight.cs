/*
 * Operator that negates the number on top of the execution context's stack. An IntegerValue6 on
 * top is read with PeekSsp and pushed back negated as an int. Anything else is popped as a real
 * and pushed back negated as a double.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class BuiltinTypeEight : BuiltinObjectList
{
	private bool SerializableNonSerializableBaseClass_FlagPropertyDefined = false;

	public BuiltinTypeEight()
	{
		// The flag is false on every new instance, so this branch always runs and limits the
		// allowed operand types to NumericValue3.
		bool notDefined = !this.SerializableNonSerializableBaseClass_FlagPropertyDefined;
		if (notDefined)
		{
			this.SerializableNonSerializableBaseClass_EnsurePropertyDefined();
			this.SerializableNonSerializableBaseClass_FlagPropertyDefined = true;
		}
	}

	public BuiltinTypeEight(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKeyword()
	{
		return StringDecoder2.GetString(1580571915);
	}

	private void SerializableNonSerializableBaseClass_EnsurePropertyDefined()
	{
		this.allowedTypes = new Type[]
		{
			typeof(NumericValue3)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		bool isInteger = context.IsPeek(typeof(IntegerValue6));
		if (isInteger)
		{
			IntegerValue6 integerValue = context.PeekSsp();
			int num = -integerValue.GetIntValue();
			context.Push(num);
		}
		else
		{
			NumericValue5 realValue = context.PopReal();
			double num2 = -realValue.GetDouble();
			context.Push(num2);
		}
		return true;
	}
}
