using System;


#pragma warning disable
internal sealed partial class IlInterpreter
{
	private static void BranchIfNotEqual2(IlInterpreter interpreter, StackItem operand)
	{
		// The right operand is on top of the stack, so it is popped before the left.
		StackItem right = interpreter.PopOperand();
		StackItem left = interpreter.PopOperand();

		// For kind 8 the jump is taken when left is not greater than right; for every other kind
		// it is taken when the two are not unequal.
		if (
				(left.GetKind() == 8?
					!IsGreaterThan(left, right)
				:
					!IsNotEqual(left, right)
				)
			)
			{
				uint num = ((BranchTargetItem)operand).GetTarget();
				interpreter.SetPendingLength(num);
			}
	}

	private static void EmitTypeToken(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushType(typeof(int));
	}

	private static void EmitOpcode(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushInt32(6);
	}

	private StackItem NegateOperand(StackItem operand)
	{
		if (operand.GetKind() == 1)
		{
			// Bitwise complement, e.g. ~5 gives -6.
			return new Int32Item(~((Int32Item)operand).GetInt32());
		}
		else if (operand.GetKind() == 13)
		{
			return new Int64Item(~((Int64Item)operand).GetInt64());
		}
		else if (operand.GetKind() == 19)
		{
			var underlyingType = Enum.GetUnderlyingType(operand.GetBoxedValue().GetType());

			// 64-bit enum underlying types go through Int64; all narrower ones are complemented as
			// Int32.
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) 
				return new Int64Item(~Convert.ToInt64(operand.GetBoxedValue()));

			return new Int32Item(~Convert.ToInt32(operand.GetBoxedValue()));
		}
		else
			throw new InvalidOperationException();
	}

	private static void EmitBoolFlag(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushBoolean(false);
	}
}
