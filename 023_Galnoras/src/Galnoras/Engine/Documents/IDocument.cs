/*
 * Format-neutral document contract: a document is opened from a stream or path, changed by
 * merging, data binding, templating, cleaning or comment editing, and written out with SaveAs to a
 * path, stream or stream bundle. Progress is reported through the inherited Progress event,
 * instances can be cloned, and each one should be disposed after use.
 */
namespace Galnoras.Engine.Documents
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;

    using Galnoras.Common;
    using Galnoras.Engine.Documents.Cleaners;
    using Galnoras.Engine.Documents.Comments;
    using Galnoras.Engine.Documents.Extractors;
    using Galnoras.Engine.Documents.Hyperlinks;
    using Galnoras.Engine.Documents.Savers;

    public interface IDocument : ICloneable, IDisposable, IProgressNotifier
    {
        bool Open(Stream content);

        /// <summary>
        /// Unlike the stream-only overload, this one names the FileType and takes a saveTempFile
        /// flag; every Open overload reports success as a bool.
        /// </summary>
        bool Open(Stream content, FileType fileType, bool saveTempFile);

        bool Open(string path);

        /// <summary>
        /// Every SaveAs overload takes an optional SaverOptions that defaults to null; this first
        /// one takes no FileType, and the rest name one.
        /// </summary>
        bool SaveAs(string path, SaverOptions options = null);

        bool SaveAs(string path, FileType type, SaverOptions options = null);

        bool SaveAs(Stream outputStream, FileType type, SaverOptions options = null);

        bool SaveAs(DocumentStreamsBundle outputDocumentStreams, FileType type, SaverOptions options = null);

        bool CleanUp(CleanerOptions options = null);

        /// <summary>
        /// Returns the merged result as an IDocument rather than a success flag.
        /// </summary>
        IDocument MergeWith(params IDocument[] documents);

        IDocument[] BindData(params Stream[] dataSources);

        IDocument[] BindData(DataTable[] dataSources);

        IDocument[] BindData(DataSet ds);

        DocumentTemplateResult GetTemplateFields();

        IDocument CreateTemplate(DocumentTemplateField[] fields);

        IDocument CreateTemplate(DocumentTemplateFieldBunch fields);

        void Print(string path);

        /// <summary>
        /// The mode defaults to Append; TrackChanges is the other AnnotationMode.
        /// </summary>
        void AddComments(Comment[] comments, AnnotationMode mode = AnnotationMode.Append);

        void RemoveComments();

        Comment[] ExtractComments(AnnotationPosition position = AnnotationPosition.Absolute);

        Hyperlink[] GetHyperlinks(int firstPage = 0, int pageCount = -1);

        Size GetPageSize(int pageNumber);

        DocumentType Type { get; }

        FileType FileType { get; set; }

        string Path { get; }

        int PageCount { get; }

        IContentExtractor TextExtractor { get; }

        Stream DocumentContents { get; }
    }
}
