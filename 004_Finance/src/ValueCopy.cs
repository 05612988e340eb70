/*
 * Value that refers to another ValueBase; copying shares that referenced object instead of cloning
 * it.
 */
using System;

internal sealed class ValueCopy : FieldReference
{
	private ValueBase target;

	public ValueCopy()
		: base(2)
	{
	}

	public ValueBase Target2()
	{
		return target;
	}

	public void Target2(ValueBase value)
	{
		target = value;
	}

	public override ValueBase abj(ValueBase source)
	{
		// byl is set from the source before the type check, so a source whose byl is not 2 throws
		// after this value has already changed.
		byl(source.mzk());
		if (source.byl() == 2)
		{
			Target2(((ValueCopy)source).Target2());
			return this;
		}
		throw new ArgumentOutOfRangeException();
	}

	public override ValueBase __nf320694f1c4e44f1868f13d2()
	{
		ValueCopy copy = new ValueCopy();
		copy.Target2(Target2());
		copy.byl(mzk());
		return copy;
	}
}
