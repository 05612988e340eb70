/*
 * Disposable PDF document contract covering lifecycle, content and security. A document opens from
 * a path or a stream. It saves in place, to a path or to a stream, each with optional SaveOptions,
 * and it can also be flushed, closed or returned through ToStream. Info, outline, forms, metadata,
 * security, attachments and properties are exposed as accessors, IsModified has a getter and
 * setter, and encryption, signing and validation complete it.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;
interface IPdfDocument : IDisposable {
  IDocumentWriter Info();
  OutlineRoot Outline();
  IIndexedSet Forms();
  IMetadata Metadata();
  bool IsModified();
  void IsModified(bool value);
  double Version();
  IItemCollection2 Security();
  AttachmentCollection Attachments();
  void Open(string path);
  /// <summary>
  /// Encryption goes to a path or, through the later overload, to a stream, with a password and a
  /// custom security handler.
  /// </summary>
  void Encrypt(string path, string password, DraneZo.Security.ICustomSecurityHandler handler);
  void Save();
  void Save(DraneZo.SaveOptions options);
  void Save(string path);
  void Save(string path, DraneZo.SaveOptions options);
  void Save(System.IO.Stream stream);
  void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
  /// <summary>
  /// The second Validate overload adds an explicit X509Certificate2 beside the certificate
  /// collection. Both return a bool and report details through the out ValidationResult.
  /// </summary>
  bool Validate(ISignatureOptions signature, IItemCollection2 certificates, ValidationOptions options, out ValidationResult result);
  bool Validate(ISignatureOptions signature, X509Certificate2 certificate, IItemCollection2 certificates, ValidationOptions options, out ValidationResult result);
  /// <summary>
  /// This Sign overload reads the certificate from a stream with a password; the next overload
  /// takes an X509Certificate2 object instead.
  /// </summary>
  void Sign(string fieldName, ISignatureOptions signature, SignatureOptions appearance, System.IO.Stream certificate, string password);
  void Sign(string fieldName, ISignatureOptions signature, SignatureOptions appearance, X509Certificate2 certificate);
  void AddAttachment(string path, string name, string description);
  void Flush();
  void Open(System.IO.Stream stream);
  void Encrypt(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler);
  void Close();
  System.IO.Stream ToStream();
  INameValueMap GetProperties();
}
