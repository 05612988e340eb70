/*
 * Handshake endpoint that holds a glr signer, offers one cipher suite beyond those from adgz, and
 * puts the signer's public key into the extension data it sends. Asking it for an authenticator
 * always throws.
 */
using System.Collections.Generic;

namespace Aspose.Cells;

internal sealed class CipherSuiteHandshake : keq
{
	protected readonly glr signer;

	private static readonly int[] extraCipherSuites = new int[1] { 49182 };

	/// <summary>
	/// Wraps the raw key bytes in a KeyMaterialPair, which then becomes the signer through the
	/// other constructor.
	/// </summary>
	public CipherSuiteHandshake(em context, byte[] publicKey, byte[] privateKey)
		: this(context, (glr)new KeyMaterialPair(publicKey, privateKey))
	{
	}

	public CipherSuiteHandshake(em context, glr keySigner)
		: base(context)
	{
		signer = keySigner;
	}

	protected override int[] GetCipherSuites()
	{
		return BinaryHelper3.bhlu(adgz(), extraCipherSuites);
	}

	protected override CellFill[] GetSignatureSchemes()
	{
		return CellFill.arcj.ardi();
	}

	protected bool IsFallbackAllowed()
	{
		return false;
	}

	public override IDictionary<int, byte[]> GetExtensionData()
	{
		IDictionary<int, byte[]> dictionary = hap.bggj(base.GetExtensionData());
		// Stores the signer's public key into the dictionary that hap.bggj builds from the base
		// extensions.
		KeyConverter.StoreValue(dictionary, signer.PublicKey());
		return dictionary;
	}

	public override void SetExtensionData(IDictionary<int, byte[]> extensions)
	{
		if (!BinaryHelper3.bhlu(extensions, 12, (short)47) && IsFallbackAllowed())
		{
			throw new ShortCodeException((short)47);
		}
		base.SetExtensionData(extensions);
	}

	public override glr GetSigner()
	{
		return signer;
	}

	public override IBindable GetAuthenticator()
	{
		throw new ShortCodeException((short)80);
	}
}
