/*
 * Disposable document session that loads from a path or stream, optionally with a password, tracks
 * a modified flag, and saves to its own target, a path or a stream, with or without options. It
 * also verifies and applies signatures, merges two inputs into one output, and exposes pages,
 * resources, security, configuration and the underlying stream.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSession : IDisposable {
IDocumentSaver2 GetPages();
IResourceNode GetResourceNode();
ITableLayout GetInfo();
hlm GetSecurity();
bool IsModified();
void SetModified(bool modified);
double GetZoom();
IElementList GetOptions();
ysc GetResources();
void Load(string path);
void Load(string path, string password);
void Save();
void Save(Stream output);
void Save(SaveOptions options);
void Save(string path);
void Save(string path, SaveOptions options);
void Save(Stream output, SaveOptions options);
/// <summary>
/// Asynchronous saves take a CancellationToken so that callers can cancel long writes.
/// </summary>
Task SaveAsync(SaveOptions options, CancellationToken cancellationToken);
Task SaveAsync(string path, CancellationToken cancellationToken);
Task SaveAsync(string path, SaveOptions options, CancellationToken cancellationToken);
Task SaveAsync(Stream output, CancellationToken cancellationToken);
Task SaveAsync(Stream output, SaveOptions options, CancellationToken cancellationToken);
bool Verify(ISignatureSettings settings, IElementList elements);
/// <summary>
/// Signing comes in two forms: a certificate read from a stream with its password, or an
/// X509Certificate2 that is already loaded.
/// </summary>
void Sign(string fieldName, ISignatureSettings settings, phx appearance, Stream certificate, string password);
void Sign(string fieldName, ISignatureSettings settings, phx appearance, X509Certificate2 certificate);
void Merge(string first, string second, string output);
void Close();
void Load(Stream input);
void Load(Stream input, string password);
void Reset();
Stream GetStream();
IPdfDictionary2 GetConfig();
}
