/*
 * Disposable PDF document contract: opening from a file name or a Stream, optionally with a
 * password and a custom security handler; saving in place, to a file or to a stream, each with or
 * without SaveOptions; signing and validating signatures, setting metadata, optimising,
 * snapshotting and closing. Getters expose the info, pages, catalog, document info, trailer,
 * outlines, dictionary and version.
 */
using System;

using System.IO;

using System.Security.Cryptography.X509Certificates;

using DraneZo;

using DraneZo.Security;

using DraneZo.Text;

internal interface IPdfDocument : IDisposable {
  IDocumentSaver2 GetInfo ( ) ; 
  IDocumentContext5 GetPages ( ) ; 
  IObjectTable GetCatalog ( ) ; 
  IDocumentInfo2 GetDocumentInfo ( ) ; 
  bool IsEncrypted ( ) ; 
  void SetLinearized ( bool linearized ) ; 
  /// <summary>
  /// The version is returned as a double.
  /// </summary>
  double GetVersion ( ) ; 
  IItemList3 GetTrailer  ( ) ; 
  IOutlineTree GetOutlines     ( ) ; 
  void Open           ( string fileName                                  ) ; 
  void Open            ( string fileName, string password, ICustomSecurityHandler handler) ; 
  void Save       ( ) ; 
 void Save       ( SaveOptions options ) ; 
 void Save       ( string fileName  ) ; 
 void Save       ( string fileName, SaveOptions options ) ; 
 void Save       ( Stream stream  ) ; 
 void Save       ( Stream stream, SaveOptions options ) ; 
 /// <summary>
 /// Validation reports both through the bool return and an out ValidationResult; the next overload
 /// adds an explicit X509Certificate2.
 /// </summary>
 bool Validate      ( ISignatureOptions signature, IItemList3 items, ValidationOptions options, out ValidationResult result) ; 
 bool Validate     ( ISignatureOptions signature, X509Certificate2 certificate, IItemList3 items, ValidationOptions options, out ValidationResult result) ; 
 /// <summary>
 /// Signing takes the certificate either as a Stream with a password or as an X509Certificate2.
 /// </summary>
 void Sign          ( string fieldName, ISignatureOptions signature, ISigningOptions signing, Stream certificate, string password) ; 
 void Sign ( string fieldName, ISignatureOptions signature, ISigningOptions signing, X509Certificate2 certificate) ; 
 /// <summary>
 /// Each metadata entry takes a key, a value and a namespace string.
 /// </summary>
 void SetMetadata            ( string key, string value, string ns) ; 
 void Optimize              ( ) ; 
 void Open            ( Stream stream               ) ; 
 void Open ( Stream stream, string password, ICustomSecurityHandler handler) ; 
 void Close           ( ) ; 
 /// <summary>
 /// Snapshot returns a Stream and takes no arguments.
 /// </summary>
 Stream Snapshot             ( ) ; 
 INamedObjectCollection GetDictionary ( ) ; 
}
