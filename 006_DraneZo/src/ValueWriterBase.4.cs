/*
 * Gives value writers shared helpers. WriteProperty either emits a single value, or combines a
 * list into one value and emits it only when the list is non-empty. Resolving an element from a
 * value is not supported and throws, and ResolveDefault returns null.
 */
using System;
using System.Collections.Generic;

internal abstract class ValueWriterBase : ErrorFactory
{
	public abstract void WriteProperties(IAtomTable atoms, IEmitter emitter, IChainedValue value, bool flag);

	public override Element3 __nf099708ae44ad5be1b2feeff(IChainedValue value, IAtomTable atoms)
	{
		throw new NotSupportedException(StringTable.bjbg(391316801));
	}

	public override Element3 ResolveDefault()
	{
		return null;
	}

	protected void WriteProperty(IEmitter emitter, string name, IChainedValue value, bool flag)
	{
		emitter.Emit(name, value, flag);
	}

	protected void WriteProperty(IEmitter emitter, string name, IList<IChainedValue> values, bool flag)
	{
		if (values.Count != 0)
		{
			emitter.Emit(name, ElementUtil2.czko(values).__nf49ecaa31724095f74af4d24(), flag);
		}
	}

	protected IChainedValue CreateEmptyValue()
	{
		// The placeholder has kind 51, a kind that GroupedWriter routes into all three of its
		// lists.
		return ElementUtil2.czkf(null, 51, StringTable.bjbg(391278625));
	}
}
