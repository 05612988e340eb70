/*
 * Collects instructions in emission order while tracking a running stack depth and its peak. Every
 * emit method goes through AddInstruction, so depth accounting applies to all of them. Branch
 * emitters also register the new instruction's index with a label, so its operand can later be
 * replaced through SetOperandAt.
 */
using System;
using System.Collections.Generic;

internal sealed class CodeBuilder
{
	internal int GetInstructionCount()
	{
		return this.instructions.Count;
	}

	internal int GetCurrentDepth()
	{
		return this.currentDepth;
	}

	internal int GetMaxDepth()
	{
		return this.maxDepth;
	}

	public OperandBase[] GetInstructions()
	{
		return this.instructions.ToArray();
	}

	public Label2 CreateLabel()
	{
		if (this.labels == null)
		{
			this.labels = new List<Label2>();
		}
		Label2 item = new Label2();
		this.labels.Add(item);
		return item;
	}

	public void PlaceLabel(Label2 label)
	{
		label.MarkPosition(this);
	}

	internal void SetOperandAt(int index, int value)
	{
		// The entry at index must be a RuleBase3, such as a branch added by EmitBranch, or the
		// cast throws; the entry is replaced by WithOperand's result.
		this.instructions[index] = ((RuleBase3)this.instructions[index]).WithOperand(value);
	}

	public void AddInstruction(OperandBase instruction)
	{
		this.instructions.Add(instruction);
		this.UpdateDepth(instruction);
	}

	public void EmitNop()
	{
		this.AddInstruction(new ControlWordTerminator());
	}

	public void EmitAction(Action action)
	{
		this.AddInstruction(new ActionInstruction(action));
	}

	public void EmitDelegate(Delegate method, Type type)
	{
		this.AddInstruction(new DelegateInstruction(method, type));
	}

	public void EmitConstant(object value)
	{
		this.AddInstruction(new ObjectSetter(value));
	}

	private void EmitBranch(RuleBase3 instruction, Label2 target)
	{
		this.AddInstruction(instruction);
		// The branch is already in the list, so Count - 1 is its index: with 4 instructions before
		// it, the label records 4.
		target.AddJumpSource(this.GetInstructionCount() - 1, this);
	}

	public void EmitDefault()
	{
		this.AddInstruction(new FlushAction());
	}

	public void EmitInt(int value)
	{
		this.AddInstruction(new IntInstruction(value));
	}

	public void EmitJump(Label2 target)
	{
		this.EmitBranch(new NamedDescriptor2(), target);
	}

	public void EmitJumpIfTrue(Label2 target)
	{
		this.EmitBranch(new JumpIfTrueInstruction(), target);
	}

	public void EmitJumpIfFalse(Label2 target)
	{
		this.EmitBranch(new DefaultPriorityRule(), target);
	}

	private void UpdateDepth(OperandBase instruction)
	{
		// GetPriority is subtracted and GetLevel added before the peak is compared, so only the
		// net result counts: depth 2 with values 2 and 1 ends at 1 and leaves the peak unchanged.
		this.currentDepth -= instruction.GetPriority();
		this.currentDepth += instruction.GetLevel();
		if (this.currentDepth > this.maxDepth)
		{
			this.maxDepth = this.currentDepth;
		}
	}

	private int currentDepth;

	private int maxDepth;

	private List<Label2> labels;

	private readonly List<OperandBase> instructions = new List<OperandBase>();
}
