/*
 * Ties an algorithm object to its name, a FlagOperand that must report true and an optional
 * RandomSource3. The name constructors resolve the algorithm through AlgorithmNameTable.amwn, and
 * the algorithm constructors derive the name through SignatureAlgorithmNames.GetSignatureName, so
 * both fields come from a single argument. Value returns the algorithm, and Open builds a new
 * ByteStreamAdapter from NamespaceLookup.anhy on every call.
 */
using System;
using System.Collections.Generic;

internal sealed class RefValue: IValueReader
{
	[System.Runtime.CompilerServices.SpecialName]
	public object Value()
	{
		return this.algorithm;
	}

	public IStreamProvider2<IByteReader> Open()
	{
		// The random source is null when one of the two-argument constructors was used.
		return new ByteStreamAdapter(NamespaceLookup.anhy(this.algorithmName, true, this.flag, this.random));
	}

	private readonly FunctionWrapper algorithm;

	private readonly string algorithmName;

	private readonly FlagOperand flag;

	private readonly RandomSource3 random;

	public RefValue(string algorithmName, FlagOperand flag)
		: this(algorithmName, flag, null)
	{
	}

	public RefValue(string algorithmName, FlagOperand flag, RandomSource3 random)
	{
		if (algorithmName == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301801569));
		}
		if (flag == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301801580));
		}
		// Arguments are checked in order: a null name, then a null flag, then a flag reporting
		// false raises ArgumentException before any lookup runs.
		if (!flag.GetFlag())
		{
			throw new System.ArgumentException(StringTable.xjd(-301801599), StringTable.xjd(-301801509));
		}
		this.algorithm = AlgorithmNameTable.amwn(algorithmName);
		this.algorithmName = algorithmName;
		this.flag = flag;
		this.random = random;
	}

	public RefValue(FunctionWrapper algorithm, FlagOperand flag)
		: this(algorithm, flag, null)
	{
	}

	public RefValue(FunctionWrapper algorithm, FlagOperand flag, RandomSource3 random)
	{
		if (algorithm == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301801520));
		}
		if (flag == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301801523));
		}
		if (!flag.GetFlag())
		{
			throw new System.ArgumentException(StringTable.xjd(-301801599), StringTable.xjd(-301801670));
		}
		this.algorithm = algorithm;
		this.algorithmName = SignatureAlgorithmNames.GetSignatureName(algorithm);
		this.flag = flag;
		this.random = random;
	}

	public static IEnumerable<string> GetSupportedNames()
	{
		return AlgorithmNameTable.amwm();
	}
}
