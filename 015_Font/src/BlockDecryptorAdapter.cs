/*
 * Adapts a PublicKeyEngine to IBlockProcessor. The engine is initialised once for the given
 * direction and key, and its block sizes are cached. Each ProcessBlock turns the byte range into a
 * LargeInteger, runs the engine and returns what ConvertOutput returns.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class BlockDecryptorAdapter : IBlockProcessor
{
	private PublicKeyEngine engine;

	private readonly int blockSize;

	private readonly int payloadLimit;

	public BlockDecryptorAdapter(bool forEncryption, CipherKeyParameters parameters)
	{
		engine = new PublicKeyEngine();
		engine.Init(forEncryption, parameters);
		// BlockSize reports the engine's input block size and PayloadLimit its output block size.
		blockSize = engine.GetInputBlockSize();
		payloadLimit = engine.GetOutputBlockSize();
	}

	[SpecialName]
	public int BlockSize()
	{
		return blockSize;
	}

	[SpecialName]
	public int PayloadLimit()
	{
		return payloadLimit;
	}

	public int ProcessBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random)
	{
		LargeInteger value = engine.ConvertInput(input, inputOffset, length);
		LargeInteger result = engine.ProcessBlock(value);
		return engine.ConvertOutput(result, output, outputOffset);
	}
}
