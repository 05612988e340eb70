/*
 * Security settings for a document: a custom handler, certificate options, a user password, two
 * bool-returning authentication checks, and an encrypted flag. Encrypt and Decrypt overloads cover
 * byte arrays, strings and streams.
 */
using DraneZo;
using DraneZo.Security;

internal interface IDocumentSecurity
{
  DraneZo.Security.ICustomSecurityHandler GetCustomHandler();

  void SetCustomHandler(DraneZo.Security.ICustomSecurityHandler p0);

  CertificateEncryptionOptions GetCertificateOptions();

  void SetCertificateOptions(CertificateEncryptionOptions p0);

  string GetUserPassword();

  void SetUserPassword(string p0);

  bool Authenticate(string p0);

  bool AuthenticateOwner(string p0);

  IPermissionChecker GetEncryptor();

  CryptoAlgorithm GetCryptoAlgorithm();

  bool IsEncrypted();

  void SetEncrypted(bool p0);

  /// <summary>
  /// The byte and string Encrypt overloads take two nullable ints instead of an IDocumentObject, so
  /// callers may pass null for either.
  /// </summary>
  byte[] Encrypt(byte[] p0, int? p1, int? p2);

  string Encrypt(string p0, bool p1, int? p2, int? p3);

  System.IO.Stream Encrypt(System.IO.Stream p0, IDocumentObject p1);

  byte[] Decrypt(byte[] p0, IDocumentObject p1);

  string Decrypt(string p0, IDocumentObject p1);

  System.IO.Stream Decrypt(System.IO.Stream p0, IDocumentObject p1);
}
