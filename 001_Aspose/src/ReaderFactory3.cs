/*
 * Provides static helpers that encrypt a key's encoded info with a password-derived cipher and
 * wrap the result with the algorithm identifier and its parameters. The FlagOperand overloads
 * first pass the key through SignatureHelper.Sign and then delegate. CreateFromName picks the
 * engine by algorithm name. CreatePair picks it by identifier and builds parameters that also take
 * a function identifier and a random source.
 */
using System;

internal sealed class ReaderFactory3
{
	/// <summary>
	/// A private constructor, so the type is used only through its static members.
	/// </summary>
	private ReaderFactory3()
	{
	}

	public static CertificateContainer CreateFromSource(ObjectIdentifier algorithm, char[] password, byte[] salt, int iterations, FlagOperand key)
	{
		return CreateFromName(algorithm.GetId(), password, salt, iterations, SignatureHelper.Sign(key));
	}

	public static CertificateContainer CreateFromPath(string algorithm, char[] password, byte[] salt, int iterations, FlagOperand key)
	{
		return CreateFromName(algorithm, password, salt, iterations, SignatureHelper.Sign(key));
	}

	public static CertificateContainer CreateFromName(string algorithm, char[] password, byte[] salt, int iterations, EncryptedKeyInfo keyInfo)
	{
		ICompressionEngine engine = SignerUtilities.CreateEngine(algorithm) as ICompressionEngine;
		// Engines that do not implement ICompressionEngine also end here, because the 'as' cast
		// yields null.
		if (engine == null)
		{
			throw new Exception(StringTable.GetString(-301829202) + algorithm);
		}
		WritableContent parameters = SignerUtilities.GenerateAlgorithmParameters(algorithm, salt, iterations);
		CipherParameters cipherParameters = SignerUtilities.GenerateCipherParameters(algorithm, password, parameters);
		// The engine is configured with true and the password-derived parameters; the whole
		// encoded key info is then processed in one Step call.
		engine.Configure(true, cipherParameters);
		byte[] encrypted = engine.Step(keyInfo.ToBytes());
		FunctionWrapper identifier = new FunctionWrapper(SignerUtilities.GetObjectIdentifier(algorithm), parameters);
		BigIntegerValue content = BigIntegerValue.FromBytes(encrypted);
		return new CertificateContainer(identifier, content);
	}

	public static CertificateContainer CreateFromPair(ObjectIdentifier algorithm, ObjectIdentifier function, char[] password, byte[] salt, int iterations, RandomSource3 random, FlagOperand key)
	{
		return CreatePair(algorithm, function, password, salt, iterations, random, SignatureHelper.Sign(key));
	}

	public static CertificateContainer CreatePair(ObjectIdentifier algorithm, ObjectIdentifier function, char[] password, byte[] salt, int iterations, RandomSource3 random, EncryptedKeyInfo keyInfo)
	{
		ICompressionEngine engine = PartFactory.CreateEngine(algorithm);
		if (engine == null)
		{
			string algorithmName = algorithm == null ? null : algorithm.ToString();
			throw new Exception(StringTable.GetString(-301829202) + algorithmName);
		}
		WritableContent parameters = SignerUtilities.GenerateAlgorithmParameters(algorithm, function, salt, iterations, random);
		// Unlike CreateFromName, the cipher parameters and the stored identifier use
		// ChartRecordKeys.ChartKey028 instead of the algorithm argument; the algorithm only
		// chooses the engine and the algorithm parameters.
		CipherParameters cipherParameters = SignerUtilities.GenerateCipherParameters(ChartRecordKeys.ChartKey028, password, parameters);
		engine.Configure(true, cipherParameters);
		byte[] encrypted = engine.Step(keyInfo.ToBytes());
		FunctionWrapper identifier = new FunctionWrapper(ChartRecordKeys.ChartKey028, parameters);
		BigIntegerValue content = BigIntegerValue.FromBytes(encrypted);
		return new CertificateContainer(identifier, content);
	}
}
