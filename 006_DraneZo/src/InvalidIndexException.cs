/*
 * Pops an index operand, accepts values from zero through the target's count inclusive, and either
 * sets it on the target or raises an out-of-range error.
 */
using System;

[Serializable]
internal sealed class InvalidIndexException : ApplicationFault {
	private bool initialized;
	public InvalidIndexException() {
		if (!initialized) {
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetMessageText() {
		return StringTable.GetString(516003363);
	}

	private void InitializeOperandTypes() {
		operandTypes = new Type[1] { typeof(IndexOperand) };
	}

	public override bool ApplyIndex(IIndexedTarget target) {
		int index = target.PopOperand().ToInt32();
		// With a count of 3, an index of 3 passes this check and is set.
		if (index < 0 || index > target.GetCount()) {
			ErrorRaiser.Raise(target, new OutOfRangeError());
		} else {
			target.SetIndex(index);
		}
		return true;
	}
}
