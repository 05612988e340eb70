/*
 * Extends the base shared-value computation by passing its BigInteger result, with the name, the
 * source stream and mqs(), through SecretValueDeriver.DeriveKey. The constructor rejects a null
 * name or source.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class CipherEngine : AlternateAlgorithm
{
	private readonly string name;

	private readonly StreamBase source;

	public CipherEngine(string name, StreamBase source)
	{
		this.name = name ?? throw new ArgumentNullException(StringTable.xjd(-301817554));
		this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301817573));
	}

	public override BigInteger ComputeShared(CipherParameters parameters)
	{
		BigInteger bigInteger = base.ComputeShared(parameters);
		return SecretValueDeriver.DeriveKey(name, source, mqs(), bigInteger);
	}
}
