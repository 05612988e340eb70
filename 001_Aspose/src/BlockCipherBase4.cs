/*
 * Base for cipher wrappers around a BlockCipher2 engine. Subclasses implement Init, which must set
 * Context, and two processing routines; ProcessBytes validates its arguments and then dispatches
 * on UseAlternate.
 */
using System;

internal abstract class BlockCipherBase4
{
	protected readonly BlockCipher2 Engine;

	protected bool UseAlternate;

	protected AesCipherState Context;

	protected BlockCipherBase4(BlockCipher2 engine)
	{
		Engine = engine;
	}

	public abstract void Init(bool forEncryption, CipherParameters parameters);

	public virtual int ProcessBytes(byte[] input, int inOff, int length, byte[] output, int outOff)
	{
		// Context stays null until a subclass's Init assigns it, so processing before Init throws
		// InvalidOperationException.
		if (Context == null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301794229));
		}
		if (length < 0)
		{
			throw new ArgumentException(StringTable.xjd(-301986183), StringTable.xjd(-301793878));
		}
		if (input == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301793881));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301793892));
		}
		// Both ranges are checked before dispatch, so the subclass routines can assume that length
		// bytes fit at inOff and at outOff.
		ArgumentChecks.ThrowIfOutOfRange(input, inOff, length, StringTable.xjd(-301825750));
		ArgumentChecks.ThrowIfInvalidRange(output, outOff, length, StringTable.xjd(-301823028));
		if (UseAlternate)
		{
			return ProcessPrimary(input, inOff, length, output, outOff);
		}
		return ProcessSecondary(input, inOff, length, output, outOff);
	}

	/// <summary>
	/// Reads a named boolean option through CipherModes.GetBool, which yields false when the option
	/// is not set.
	/// </summary>
	protected static bool CheckString(string name)
	{
		return CipherModes.GetBool(name, false);
	}

	protected abstract int ProcessPrimary(byte[] input, int inOff, int length, byte[] output, int outOff);

	protected abstract int ProcessSecondary(byte[] input, int inOff, int length, byte[] output, int outOff);
}
