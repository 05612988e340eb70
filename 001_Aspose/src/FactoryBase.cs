/*
 * An abstract cipher provider that takes a non-null factory and a flag operand whose flag must be
 * set, keeps both for subclasses, and by default throws from Transform and returns null from Open.
 */
using System;

internal abstract class FactoryBase : ICipherProvider
{
	protected readonly CryptoFactory2 factory;

	protected readonly FlagOperand flag;

	protected FactoryBase(CryptoFactory2 factory, FlagOperand flag)
	{
		if (factory == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301651084));
		}
		if (flag == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301651103));
		}
		// A flag operand that is present but whose flag is not set raises an argument error
		// instead of a null-argument error.
		if (!flag.GetFlag())
		{
			throw new ArgumentException(StringTable.Get(-301607361), StringTable.Get(-301651106));
		}
		this.factory = factory;
		this.flag = flag;
	}

	public virtual byte[] Transform(Codec codec, byte[] data)
	{
		throw new NotSupportedException();
	}

	public virtual IStreamSource Open(Codec codec)
	{
		return null;
	}
}
