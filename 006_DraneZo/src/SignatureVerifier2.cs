/*
 * Checks a Base64 signature over a byte array against an RSA key stored in the code, and a global
 * flag decides which of two key strings is used. ImportKey parses the chosen key as XML into
 * RSAParameters and loads it into a 1024-bit provider, and VerifyData then checks the signature
 * using SHA-1. A malformed signature or malformed key XML makes the call throw instead of
 * returning false.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

#nullable enable

internal static class SignatureVerifier2
{
  public static bool VerifySignature(string signature, byte[] data)
  {
    string keyXml = StringDecoder2.GetString(1579552634);
    if (FlagHolder2.IsEnabled())
      keyXml = StringDecoder2.GetString(1579552380);
    RSACryptoServiceProvider provider = new RSACryptoServiceProvider(1024);
    SignatureVerifier2.ImportKey(provider, keyXml);
    // Convert.FromBase64String throws FormatException on malformed text, so a garbled signature
    // surfaces as an exception.
    byte[] signatureValue = Convert.FromBase64String(signature);
    // VerifyData hashes the data with SHA-1 and returns true only when the signature matches that
    // hash under the imported key.
    return provider.VerifyData(data, new SHA1CryptoServiceProvider(), signatureValue);
  }

  /// <summary>
  /// The root element's name must match the expected decoded string, or an exception is thrown
  /// before any key material is loaded. Each child element's text is Base64-decoded into the RSA
  /// field that its name selects; unmatched names are skipped, and a repeated name overwrites the
  /// earlier value.
  /// </summary>
  private static void ImportKey(RSACryptoServiceProvider provider, string keyXml)
  {
    XmlDocument xmlDocument = new XmlDocument();
    xmlDocument.LoadXml(keyXml);
    RSAParameters rsaParameters = new RSAParameters();
    if (xmlDocument.DocumentElement.Name.Equals(StringDecoder2.GetString(1579551078)))
    {
      foreach (XmlNode childNode in xmlDocument.DocumentElement.ChildNodes)
      {
        string name = childNode.Name;
        if (name != null)
        {
          // Child names are sorted by length and then by one character, and a full string
          // comparison confirms each match before any field is written.
          switch (name.Length)
          {
            case 1:
              switch (name[0])
              {
                case 'D':
                  if (name == StringDecoder2.GetString(1579551066))
                  {
                    rsaParameters.D = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                case 'P':
                  if (name == StringDecoder2.GetString(1579551052))
                  {
                    rsaParameters.P = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                case 'Q':
                  if (name == StringDecoder2.GetString(1579551057))
                  {
                    rsaParameters.Q = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                default:
                  continue;
              }
            case 2:
              switch (name[1])
              {
                case 'P':
                  if (name == StringDecoder2.GetString(1581218495))
                  {
                    rsaParameters.DP = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                case 'Q':
                  if (name == StringDecoder2.GetString(1579551012))
                  {
                    rsaParameters.DQ = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                default:
                  continue;
              }
            case 7:
              if (name == StringDecoder2.GetString(1579551088))
              {
                rsaParameters.Modulus = Convert.FromBase64String(childNode.InnerText);
                continue;
              }
              continue;
            case 8:
              switch (name[0])
              {
                case 'E':
                  if (name == StringDecoder2.GetString(1579550982))
                  {
                    rsaParameters.Exponent = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                case 'I':
                  if (name == StringDecoder2.GetString(1579550999))
                  {
                    rsaParameters.InverseQ = Convert.FromBase64String(childNode.InnerText);
                    continue;
                  }
                  continue;
                default:
                  continue;
              }
            default:
              continue;
          }
        }
      }
    }
    else
      throw new Exception(StringDecoder2.GetString(1579551039));
    // Import runs with whatever fields were found, and any field that never appeared in the XML
    // stays null.
    provider.ImportParameters(rsaParameters);
  }
}
