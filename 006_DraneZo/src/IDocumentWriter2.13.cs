/*
 * Disposable document contract for opening from a path or a stream, with an optional password, and
 * for saving synchronously or asynchronously, signing, verifying, encrypting and decrypting. It
 * also gives access to the saver, page content, resources, info, values, form, stream and
 * dictionary.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentWriter2 : IDisposable
{
    IDocumentSaver3 GetSaver();
    IPageContent GetPageContent();
    IResourceTable2 GetResourceTable();
    DocumentInfoData GetInfo();
    bool GetIsModified();
    void SetIsModified(bool value);
    double GetVersion();
    IValueList GetValues();
    FormData GetForm();
    void Open(string path);
    void Open(string path, string password);
    /// <summary>
    /// Each save target (the current one, a path or a stream) comes with and without SaveOptions.
    /// </summary>
    void Save();
    void Save(DraneZo.SaveOptions options);
    void Save(string path);
    void Save(string path, DraneZo.SaveOptions options);
    void Save(Stream output);
    void Save(Stream output, DraneZo.SaveOptions options);
    /// <summary>
    /// The async forms mirror the sync ones, except that there is no form without a path, stream or
    /// options.
    /// </summary>
    Task SaveAsync(DraneZo.SaveOptions options, CancellationToken cancellationToken);
    Task SaveAsync(string path, CancellationToken cancellationToken);
    Task SaveAsync(string path, DraneZo.SaveOptions options, CancellationToken cancellationToken);
    Task SaveAsync(Stream output, CancellationToken cancellationToken);
    Task SaveAsync(Stream output, DraneZo.SaveOptions options, CancellationToken cancellationToken);
    bool Verify(ISignatureOptions signature, IValueList values, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    /// <summary>
    /// The two Sign overloads differ only in how the certificate is given: a stream with its
    /// password, or an X509Certificate2.
    /// </summary>
    void Sign(string fieldName, ISignatureOptions signature, SignatureAppearance appearance, Stream certificate, string password);
    void Sign(string fieldName, ISignatureOptions signature, SignatureAppearance appearance, X509Certificate2 certificate);
    void Encrypt(string userPassword, string ownerPassword, string algorithm);
    void Decrypt();
    void Open(Stream input);
    void Open(Stream input, string password);
    void Flush();
    Stream GetStream();
    IDataDictionary GetDictionary();
}
