/*
 * Wraps data bytes under a document key and packages the result with stored arguments and key
 * material. SetKey derives key material from the algorithm id held at that moment, so SetAlgorithm
 * must run before SetKey. SetContext and SetKey must both precede Handle. The key material is
 * chosen by prefix match on the id, tested in a fixed order.
 */
using System;
using System.Security.Cryptography;

internal sealed class SymmetricCipherFactory
	: FactoryBase2
{
	private ByteBuffer9 encDocKey;
	private string algId;
	private StoredArgs storedArgs;
	private FunctionWrapper keyMaterial;

	internal SymmetricCipherFactory()
	{
	}

	internal void SetContext(StoredArgs storedArgs)
	{
		this.storedArgs = storedArgs;
	}

	internal void SetKey(ByteBuffer9 docKey)
	{
		this.encDocKey = docKey;
		keyMaterial = GetKeyMaterial(algId, encDocKey);
	}

	internal void SetAlgorithm(string algId)
	{
		this.algId = algId;
	}

	/// <summary>
	/// Uses fym.azwi to pick a wrapper from the key material's expression. The wrapper is
	/// initialised for wrapping (true) with encDocKey and random, then wraps every byte of data.
	/// </summary>
	public EncryptionResult Handle(ByteBuffer9 data, RandomSource3 random)
	{
		byte[] temp = data.pjv();
		ghd key = fym.azwi(keyMaterial.GetExpression());
		key.Init(true, new CipherAlgorithm((CipherParameters)encDocKey, random));
		BodyBlock decryptCipher = new BigIntegerValue(key.Wrap(temp, 0, temp.Length));
		return new EncryptionResult(new dkr(storedArgs, keyMaterial, decryptCipher));
	}

	private static FunctionWrapper GetKeyMaterial(string algId, ByteBuffer9 key)
	{
		if (StringHelpers.StartsWithText(algId, "1.2.840.113549.3.4"))
		{
			return new FunctionWrapper(ChartRecordKeys.ChartKey077, (WritableContent)ByteBufferFactory.Instance);
		}
		if (StringHelpers.StartsWithText(algId, "1.3.36.3.2.2"))
		{
			return new FunctionWrapper(ChartRecordKeys.ChartKey078, (WritableContent)Asn1Integer.axft(58));
		}
		else if (StringHelpers.StartsWithText(algId, "2.16.840.1.101.3.4.1.1"))
		{
			// GetLength() times 8 must be 128, 192 or 256; for example, a length of 16 gives 128
			// and selects bmnu, and other lengths throw.
			int impliedBytes = key.GetLength() * 8;
			ObjectIdentifier cipher;
			if (impliedBytes == 128)
			{
				cipher = BinaryKeyProvider.bmnu;
			}
			else if (impliedBytes == 192)
			{
				cipher = BinaryKeyProvider.bmod;
			}
			else if (impliedBytes == 256)
			{
				cipher = BinaryKeyProvider.bmom;
			}
			else
			{
				throw new ArgumentException("Algorithm is not an AES key size");
			}
			return new FunctionWrapper(cipher);
		}
		else if (StringHelpers.StartsWithText(algId, "unknown-algorithm-id"))
		{
			return new FunctionWrapper(NamespaceConstants.SecondNamespace);
		}
		else if (StringHelpers.StartsWithText(algId, "2.16.840.1.101.3.4.1.42"))
		{
			ObjectIdentifier cipher;
			// Applies the same size rule as above but picks among the ShapeKeyProvider
			// identifiers.
			int impliedBytes = key.GetLength() * 8;
			if (impliedBytes == 128)
			{
				cipher = ShapeKeyProvider.sjs;
			}
			else if (impliedBytes == 192)
			{
				cipher = ShapeKeyProvider.sjt;
			}
			else if (impliedBytes == 256)
			{
				cipher = ShapeKeyProvider.sju;
			}
			else
			{
				throw new ArgumentException("Algorithm is not an AES key size");
			}
			return new FunctionWrapper(cipher);
		}
		else
		{
			// An id that matches none of the prefixes throws here. SetKey then leaves encDocKey
			// updated but keyMaterial unchanged.
			throw new ArgumentException("Unknown encryption algorithm");
		}
	}
}
