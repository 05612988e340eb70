/*
 * Maps a sequence of T1 to T0 through the abstract per-item Convert, collects the results in a
 * SequenceBuffer, and hands that buffer to Materialize for the final list.
 */
using System;
using System.Collections.Generic;

internal abstract class SequenceMapper<T0, T1> : ConverterBase2<IEnumerable<T0>, IEnumerable<T1>>
{
	protected override IEnumerable<T0> Convert(IEnumerable<T1> items)
	{
		SequenceMapper<T0, T1>.SequenceBuffer buffer = new SequenceMapper<T0, T1>.SequenceBuffer();
		foreach (T1 item in items)
		{
			buffer.AppendItem(this.Convert(item));
		}
		return this.Materialize(buffer);
	}

	public T0 FirstItem()
	{
		// FirstItem and SecondItem cast the typed value to TrackedList<T0> and read index 0 or 1,
		// and the cast throws if the value is of another type.
		return ((TrackedList<T0>)this.GetTypedValue())[0];
	}

	public T0 SecondItem()
	{
		return ((TrackedList<T0>)this.GetTypedValue())[1];
	}

	protected abstract T0 Convert(T1 item);

	protected abstract TrackedList<T0> Materialize(TrackedList<T0> items);

	internal sealed class SequenceBuffer : TrackedList<T0>
	{
		internal override object CreateInstance()
		{
			// MemberwiseClone makes a shallow copy, so reference fields are shared between the
			// copy and the original.
			return base.MemberwiseClone();
		}
	}
}
