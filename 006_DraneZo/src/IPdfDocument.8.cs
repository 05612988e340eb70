/*
 * Declares a disposable document exposing pages, outlines, forms, metadata, attachments and
 * security, with many ways to write it out: to a path, a stream or no destination, synchronously
 * or as cancellable Tasks, with or without SaveOptions. It also signs, encrypts, decrypts and
 * linearizes.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

internal interface IPdfDocument : IDisposable
{
    ebr GetPages();

    IContentStream GetOutlines();

    INodeCollection2 GetForms();

    IDataBag GetInfo();

    bool IsEncrypted();

    void SetEncrypted(bool p0);

    double GetVersion();

    IItemList3 GetAttachments();

    rrs GetSecurity();

    void SaveToFile(string p0);

    void SaveToFileEncrypted(string p0, string p1);

    /// <summary>
    /// Save, SaveWithOptions and SaveAsyncWithOptions take no destination, unlike the path and
    /// stream variants.
    /// </summary>
    void Save();

    void SaveWithOptions(DraneZo.SaveOptions p0);

    void SaveAs(string p0);

    void SaveAsWithOptions(string p0, DraneZo.SaveOptions p1);

    void SaveAsStream(Stream p0);

    void SaveStreamWithOptions(Stream p0, DraneZo.SaveOptions p1);

    Task SaveAsyncWithOptions(DraneZo.SaveOptions p0, CancellationToken p1);

    Task SaveFileAsync(string p0, CancellationToken p1);

    Task SaveFileAsyncWithOptions(string p0, DraneZo.SaveOptions p1, CancellationToken p2);

    Task SaveStreamAsync(Stream p0, CancellationToken p1);

    Task SaveStreamAsyncWithOptions(Stream p0, DraneZo.SaveOptions p1, CancellationToken p2);

    bool IsValidFile(string p0);

    /// <summary>
    /// The two signing members differ at the end: one writes to a Stream with an extra string, the
    /// other takes an X509Certificate2.
    /// </summary>
    void SignToStream(string p0, ISignatureHandler p1, tfo p2, Stream p3, string p4);

    void SignWithCertificate(string p0, ISignatureHandler p1, tfo p2, X509Certificate2 p3);

    void Encrypt(string p0, string p1, string p2);

    void Decrypt();

    void SaveToStream(Stream p0);

    void SaveToStreamEncrypted(Stream p0, string p1);

    void Linearize();

    Stream GetStream();

    IStyleMap GetPenResource();
}
