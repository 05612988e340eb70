/*
 * Encryption settings contract that holds a security handler, certificate options and an owner
 * password, with checks for user and owner passwords. Encrypt and Decrypt each come in byte,
 * string and stream forms.
 */
using DraneZo;
using DraneZo.Security;

internal interface IEncryptionSettings
{
  ICustomSecurityHandler GetHandler();

  void SetHandler(ICustomSecurityHandler handler);

  CertificateEncryptionOptions GetCertificateOptions();

  void SetCertificateOptions(CertificateEncryptionOptions options);

  string GetOwnerPassword();

  void SetOwnerPassword(string password);

  bool CheckUserPassword(string password);

  bool CheckOwnerPassword(string password);

  IPermissionHolder GetKeyInfo();

  CryptoAlgorithm GetAlgorithm();

  bool IsEncrypted();

  void SetEncrypted(bool encrypted);

  /// <summary>
  /// Object number and generation are nullable, so callers may leave either one without a value.
  /// </summary>
  byte[] Encrypt(byte[] data, int? objectNumber, int? generation);

  string Encrypt(string text, bool isHex, int? objectNumber, int? generation);

  /// <summary>
  /// The stream Encrypt and every Decrypt take the owning node instead of object and generation
  /// numbers.
  /// </summary>
  System.IO.Stream Encrypt(System.IO.Stream stream, IDocumentNode3 owner);

  byte[] Decrypt(byte[] data, IDocumentNode3 owner);

  string Decrypt(string text, IDocumentNode3 owner);

  System.IO.Stream Decrypt(System.IO.Stream stream, IDocumentNode3 owner);
}
