/*
 * Document-level contract that gives access to catalog, pages, security, signatures, info and
 * forms, and offers save, write, sign, validate and close operations. It is disposable.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;

internal interface IDocumentWriter2 : IDisposable
{
    IDocumentWriter GetCatalog();
    IDocumentNode7 GetPages();
    ISegmentList GetSecurity();
    ISettingsStore GetSignatures();
    bool IsEncrypted();
    void SetOptimized(bool p0);
    double GetVersion();
    IPdfArray GetInfo();
    ihf GetForms();
    void Save(string p0);
    /// <summary>
    /// Encrypted saving takes two strings and an ICustomSecurityHandler in addition to the target.
    /// </summary>
    void SaveEncrypted(string p0, string p1, ICustomSecurityHandler p2);
    void Write();
    /// <summary>
    /// Each Write form also has a WithOptions variant that takes SaveOptions.
    /// </summary>
    void WriteWithOptions(SaveOptions p0);
    void WriteToFile(string p0);
    void WriteToFileWithOptions(string p0, SaveOptions p1);
    void WriteToStream(Stream p0);
    void WriteToStreamWithOptions(Stream p0, SaveOptions p1);
    /// <summary>
    /// Returns success as a bool and passes details back through the out ValidationResult;
    /// ValidateWithCertificate adds an X509Certificate2 to the same inputs.
    /// </summary>
    bool Validate(ISignatureOptions p0, IPdfArray p1, ValidationOptions p2, out ValidationResult p3);
    bool ValidateWithCertificate(ISignatureOptions p0, X509Certificate2 p1, IPdfArray p2, ValidationOptions p3, out ValidationResult p4);
    void Sign(string p0, ISignatureOptions p1, SignOperation p2, Stream p3, string p4);
    /// <summary>
    /// Signs with an X509Certificate2 in place of the Stream and trailing string that Sign takes.
    /// </summary>
    void SignWithCertificate(string p0, ISignatureOptions p1, SignOperation p2, X509Certificate2 p3);
    void SetMetadata(string p0, string p1, string p2);
    void Close();
    void SaveToStream(Stream p0);
    void SaveToStreamEncrypted(Stream p0, string p1, ICustomSecurityHandler p2);
    void Flush();
    Stream OpenStream();
    INamedNodeCollection GetDocumentReader();
}
