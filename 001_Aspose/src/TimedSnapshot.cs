/*
 * Pairs a RangeSpec with an ObjectHandle and reports the spec's id as its own; it is built from a
 * kind, two operands and a time, or from an existing spec and handle.
 */
using System;

sealed class TimedSnapshot
{
	readonly RangeSpec spec;
	readonly ObjectHandle handle;
	public long GetId()
	{
		return this.spec.GetId();
	}
	public TimedSnapshot(
		BinaryKindTag kind,
		OperandPair pair,
		DateTime time)
		: this(kind, pair.GetLeft(), pair.GetRight(), time)
	{

	}
	public TimedSnapshot(
		BinaryKindTag kind,
		FlagOperand first,
		FlagOperand second,
		DateTime time)
	{
		this.spec = new RangeSpec(kind, first, time);
		// The handle reuses the spec's id and extent, so both halves share one identity.
		this.handle = new ObjectHandle(spec.GetId(), spec.GetExtent(), second);
	}
	public RangeSpec GetSnapshot()
	{
		return this.spec;
	}
	public ObjectHandle GetWindow()
	{
		return this.handle;
	}
	public TimedSnapshot(RangeSpec snapshot, ObjectHandle window)
	{
		spec = snapshot;
		handle = window;
	}
}
