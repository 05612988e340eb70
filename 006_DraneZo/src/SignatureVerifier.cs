/*
 * Checks an RSA signature over data using SHA-1, with the key loaded from one of two encoded XML
 * strings that ToggleState2 chooses between.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal static class SignatureVerifier
{


	public static bool VerifySignature(string signature, byte[] data, int keySize)
	{
	    string text = StringDecoder2.GetString(1579552634);
	    if (ToggleState2.Get())
	    {
	        text = StringDecoder2.GetString(1579552380);
	    }
	    RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider(keySize);
	    rSACryptoServiceProvider.FromXmlString(text);
	    // Throws FormatException when the signature is not valid Base64.
	    byte[] sig = Convert.FromBase64String(signature);
	    return rSACryptoServiceProvider.VerifyData(data, new SHA1CryptoServiceProvider(), sig);
	}

    
    public static bool VerifySignature(string signature, byte[] data)
	{
		// The key size is 1024 when data is non-null and 2048 when data is null.
		return VerifySignature(signature, data, (data != null) ? 1024 : 2048);
    }
    

}
