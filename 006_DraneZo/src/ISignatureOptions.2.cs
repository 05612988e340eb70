/*
 * Signature settings and checks. The digest hash algorithm and the signature hash each have a
 * getter and setter overload, reason and location are read-only, and IsValid reports validity.
 * FetchOcspResponses reads from a stream with a password and OCSP settings and returns lists of
 * byte arrays. The two Validate overloads check data bytes, one of them against an explicit
 * X509Certificate2, and report the outcome as a bool and an out ValidationResult.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

interface ISignatureOptions {
  DraneZo.DigestHashAlgorithm HashAlgorithm();
  void HashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
  string Reason();
  string Location();
  bool IsValid();
  DraneZo.Forms.SignHash SignatureHash();
  void SignatureHash(DraneZo.Forms.SignHash hash);
  IList<List<byte[]>> FetchOcspResponses(Stream stream, string password, DraneZo.OcspSettings settings);
  bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
  bool Validate(byte[] data, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
  /// <summary>
  /// Describes the signature algorithm in use as a SignatureAlgorithmInfo.
  /// </summary>
  DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
