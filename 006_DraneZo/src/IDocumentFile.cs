/*
 * Disposable contract for an open document file, giving access to its pages, forms, outlines,
 * info, permissions, links and content stream. It also covers saving, encrypting, signing,
 * signature validation, optimizing and text replacement. Save and Encrypt each come in overloads
 * that take a file name or a stream, and they may add options, or a password and a custom security
 * handler. Validate reports its outcome both as a bool and through an out ValidationResult.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;

internal interface IDocumentFile : IDisposable
{
    IDocumentWriter2 GetMetadata();

    IDocumentSession3 GetForms();

    IItemIndex GetOutlines();

    ISettingsStore GetInfo();

    bool IsEncrypted();

    void SetOptimized(bool optimized);

    double GetZoom();

    IItemList2 GetPermissions();

    PageList GetPages();

    void Encrypt(string outputFileName);

    void Encrypt(string outputFileName, string password, ICustomSecurityHandler securityHandler);

    void Save();

    void Save(SaveOptions options);

    void Save(string outputFileName);

    void Save(string outputFileName, SaveOptions options);

    void Save(Stream outputStream);

    void Save(Stream outputStream, SaveOptions options);

    bool Validate(ISignatureOptions signature, IItemList2 certificates, ValidationOptions options, out ValidationResult result);

    /// <summary>
    /// This overload takes one specific X509 certificate in addition to the certificate list.
    /// </summary>
    bool Validate(ISignatureOptions signature, X509Certificate2 certificate, IItemList2 certificates, ValidationOptions options, out ValidationResult result);

    void Sign(string fieldName, ISignatureOptions signature, SignatureRequest request, Stream certificateStream, string password);

    void Sign(string fieldName, ISignatureOptions signature, SignatureRequest request, X509Certificate2 certificate);

    void ReplaceText(string searchText, string replacement, string pattern);

    void Optimize();

    void Encrypt(Stream outputStream);

    void Encrypt(Stream outputStream, string password, ICustomSecurityHandler securityHandler);

    void Close();

    Stream GetContentStream();

    IPdfDictionary GetLinks();
}
