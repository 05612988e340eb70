/*
 * Checks a Base64 signature over a byte array against an RSA public key stored as XML in the
 * string table. VerifySignature chooses one of two keys depending on ipw.ceob(), loads it through
 * FromXmlString, and verifies with SHA-1. FromXmlString parses the XML itself, fills an
 * RSAParameters value by element name, and then imports it into the provider.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

internal static class RsaSignatureVerifier
{
	public static bool VerifySignature(string sSig, byte[] bytesToVerify)
	{
		string key = StringTable5.Lookup(-843613325);
		if (ipw.ceob())
		{
			key = StringTable5.Lookup(-843611031);
		}
		RSACryptoServiceProvider provider = new RSACryptoServiceProvider(1024);
		FromXmlString(provider, key);
		// Convert.FromBase64String throws FormatException on malformed input, so a bad signature
		// string raises an exception instead of returning false.
		byte[] bytes = Convert.FromBase64String(sSig);
		return provider.VerifyData(bytesToVerify, new SHA1CryptoServiceProvider(), bytes);
	}

	private static void FromXmlString(RSACryptoServiceProvider rsa, string xmlString)
	{
		string text = null;
		XmlNode xmlNode = null;
		int num = 0;
		RSAParameters parameters = default(RSAParameters);
		XmlDocument xmlDocument = new XmlDocument();
		// A null resolver keeps LoadXml from resolving external resources while it parses.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(xmlString);
		// The root element name must equal one table string; any other root throws before anything
		// is imported.
		if (xmlDocument.DocumentElement.Name.Equals(StringTable5.Lookup(-843610769)))
		{
			foreach (XmlNode childNode in xmlDocument.DocumentElement.ChildNodes)
			{
				xmlNode = childNode;
				text = xmlNode.Name;
				if (text == null)
				{
					continue;
				}
				num = text.Length;
				// Elements are dispatched by name length, then by one character. One-letter names
				// D, P and Q set fields directly. Two-letter names are checked against table
				// strings by their second letter, and length-7 and length-8 names are checked in
				// full. Any other element leaves the parameters untouched.
				if (num <= 2)
				{
					switch (num)
					{
					case 1:
						switch (text[0])
						{
						case 'D':
							parameters.D = Convert.FromBase64String(xmlNode.InnerText);
							break;
						case 'P':
							parameters.P = Convert.FromBase64String(xmlNode.InnerText);
							break;
						case 'Q':
							parameters.Q = Convert.FromBase64String(xmlNode.InnerText);
							break;
						}
						break;
					case 2:
						switch (text[1])
						{
						case 'P':
							if (text == StringTable5.Lookup(-844186101))
							{
								parameters.DP = Convert.FromBase64String(xmlNode.InnerText);
							}
							break;
						case 'Q':
							if (text == StringTable5.Lookup(-843610847))
							{
								parameters.DQ = Convert.FromBase64String(xmlNode.InnerText);
							}
							break;
						}
						break;
					default:
						continue;
					}
					continue;
				}
				if (num == 7)
				{
					if (text == StringTable5.Lookup(-843610755))
					{
						parameters.Modulus = Convert.FromBase64String(xmlNode.InnerText);
					}
					continue;
				}
				switch (num)
				{
				case 8:
					switch (text[0])
					{
					case 'E':
						if (text == StringTable5.Lookup(-843610865))
						{
							parameters.Exponent = Convert.FromBase64String(xmlNode.InnerText);
						}
						break;
					case 'I':
						if (text == StringTable5.Lookup(-843610864))
						{
							parameters.InverseQ = Convert.FromBase64String(xmlNode.InnerText);
						}
						break;
					}
					break;
				}
			}
		}
		else
		{
			throw new Exception(StringTable5.Lookup(-843610840));
		}
		rsa.ImportParameters(parameters);
	}
}
