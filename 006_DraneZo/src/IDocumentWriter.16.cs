/*
 * Declares a document that is opened from a path or a stream, optionally with a password and a
 * custom security handler. It is then queried, edited through its metadata, container, pages,
 * fields and images, signed or password-protected, and saved. Saving comes in sync and async
 * forms, to the current target, a path or a stream, each with or without SaveOptions. It is
 * IDisposable, so callers dispose it when done.
 */
using System;
using System.Resources;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Optimization;
using DraneZo.Security;
using DraneZo.Text;
using DraneZo;

internal interface IDocumentWriter : System.IDisposable
{
    IDocumentWriter2 GetMetadata();
    IElementContainer2 GetContainer();
    eem GetPages();
    IProfileStore GetSecurity();
    bool IsLocked();
    void SetOptimized(bool optimized);
    double GetVersion();
    IDomList GetFields();
    uyd GetImages();
    void Open(string path);
    void Open(string path, string password, DraneZo.Security.ICustomSecurityHandler handler);
    void Save();
    void Save(DraneZo.SaveOptions options);
    void Save(string path);
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    /// <summary>
    /// Every SaveAsync overload takes a CancellationToken; no async form has neither options nor a
    /// destination.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    /// <summary>
    /// Returns success as a bool and the outcome through the out ValidationResult.
    /// </summary>
    bool TryValidate(ISignatureOptions signature, IDomList fields, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    /// <summary>
    /// Signing has two forms: a certificate stream with its password, or a loaded X509Certificate2.
    /// </summary>
    void Sign(string fieldName, ISignatureOptions signature, qrf appearance, System.IO.Stream certificate, string password);
    void Sign(string fieldName, ISignatureOptions signature, qrf appearance, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    void SetPassword(string userPassword, string ownerPassword, string privileges);
    void Flush();
    void Open(System.IO.Stream stream);
    void Open(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler);
    void Reset();
    System.IO.Stream ExportStream();
    IDomCollection GetInfo();
}
