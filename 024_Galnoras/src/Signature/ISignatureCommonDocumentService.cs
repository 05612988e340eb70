/*
 * Shared document helpers for signature features. They locate documents, owners, storage and
 * paths, and compute MD5 hashes from a document or a stream. Other members convert to PDF and name
 * the result, validate file names, read field settings and page image size, store attachments and
 * turn a base64 string into a PDF stream.
 */
using System.IO;
using Galnoras.Common;
using Galnoras.Data.Domain.Document;
using Galnoras.Data;
using Galnoras.Data.Signature;
using Galnoras.Security;
using Galnoras.Storage;
using Galnoras.Utils;
using Galnoras.Utils.Parameter;
using Galnoras.Utils.Config;
using Galnoras.Storage.Domain;
using Galnoras.Viewer.Handler;
using Path = System.IO.Path;
using System.Drawing;
using Ionic.Zlib;
using Galnoras.Viewer.Exception;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web.Hosting;
using Galnoras.Utils.Infrastructure;
using Galnoras.Threading;
using Galnoras.Viewer.Domain.Options;
using Galnoras.Utils.Drawing;
using Galnoras.Viewer;

namespace Galnoras.Signature
{
    public interface ISignatureCommonDocumentService
    {
        string GetCachePath();
        string GetUniqueOutputFileName(string fileName);
        /// <summary>
        /// Two routes to the same MD5 string: from a stored Document, or from a raw stream such as
        /// content not yet saved.
        /// </summary>
        string GetMd5HashFromDocument(Document document);
        string GetMd5HashFromFile(Stream file);
        Stream GetDocumentStream(Document document);
        /// <summary>
        /// Overloaded by guid string and by decimal id; a numeric argument selects the decimal
        /// overload.
        /// </summary>
        Document GetDocument(string documentGuid);
        Document GetDocument(decimal documentId);
        User GetDocumentOwner(decimal documentId);
        IFileStorage GetFileStorage(Document document);
        /// <summary>
        /// Storage can be resolved from a Document or from a user id, with preferences optional and
        /// null by default.
        /// </summary>
        IFileStorage GetFileStorage(long userId, StoragePreferences preferences = null);
        string GetDocumentPath(Document document);
        void AddSignatureDocumentFields(User user, Document document);
        Document ConvertToPdf(string path, Document document);
        string AddPdfExtention(string originalName);
        /// <summary>
        /// Follows the Try pattern. It returns a bool and hands back the adjusted name through the
        /// out parameter, which every implementation must assign even when returning false.
        /// </summary>
        bool ValidateFileName(string name, out string validatedName);
        IList<SignatureSignFieldSettings> GetSignatureDocumentFields(string documentGuid);
        Size GetPdfImageSize(string documentGuid);
        string AddAttachment(long ownerId, string attachmentPath, string fileName, Stream fileContent);
        string GetSignedDocumentReference(Stream documentStream);
        /// <summary>
        /// Takes the document as a base64 string and returns it as a Stream.
        /// </summary>
        Stream GetPDfDocumentFromRequest(string base64DocumentString);
    }
}
