using System;
using System.IO;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Options;

namespace GalnoRas.Watermark.Common
{
    /// <summary>
    /// Represents a file attachment. 
    /// </summary>
    public abstract class Attachment
    {
        private IDocumentInfo myDocumentInfo;
        private FileFormatInfo2 myFileFormat;

        /// <summary>
        /// Gets or sets the content of the attachment.
        /// </summary>
        public abstract byte[] Content { get; set; }

        /// <summary>
        /// Gets the document information.
        /// </summary>
        /// <returns>Returns the <see cref="IDocumentInfo"/>.</returns>
        public IDocumentInfo GetDocumentInfo()
        {
            return LoadDocumentInfo();
        }

        /// <summary>
        /// Caches the result of the first call. Nothing here clears the cache, so later changes to
        /// Content do not refresh it.
        /// </summary>
        internal IDocumentInfo LoadDocumentInfo()
        {
            if (myDocumentInfo != null)
            {
                return myDocumentInfo;
            }

            // Set before reading, so null content, empty content or a load that throws all leave
            // Unknown cached. A later call returns Unknown without retrying.
            myDocumentInfo = DocumentInfo.Unknown;

            Stream stream = getContentStream();
            if (stream == null)
            {
                return myDocumentInfo;
            }

            using (stream)
            {
                // Empty content is never handed to the reader.
                if (stream.Length <= 0L)
                {
                    return myDocumentInfo;
                }

                ContentReader contentReader = new ContentReader();
                // Loaded with default options and settings only to read its info. The content is
                // disposed right after.
                using (Content content = contentReader.Load(stream, new LoadOptions(), new WatermarkerSettings()))
                {
                    myDocumentInfo = content.GetDocumentInfo();
                }
            }

            return myDocumentInfo;
        }

        /// <summary>
        /// Same caching rule as LoadDocumentInfo: Default is cached first and kept on null or empty
        /// content or a failed load.
        /// </summary>
        internal FileFormatInfo2 LoadData()
        {
            if (myFileFormat != null)
            {
                return myFileFormat;
            }

            myFileFormat = FileFormatInfo2.Default;

            Stream stream = getContentStream();
            if (stream == null)
            {
                return myFileFormat;
            }

            using (stream)
            {
                if (stream.Length > 0L)
                {
                    myFileFormat = Contents.Content.Load(stream);
                }
            }

            return myFileFormat;
        }

        /// <summary>
        /// Creates a watermarker to apply watermarks to the attachment.
        /// </summary>
        /// <returns>Returns a <see cref="Watermarker"/></returns>
        /// <example>
        /// <code>
        ///      Watermarker watermarker = attachment.CreateWatermarker();
        ///    </code>
        /// </example>
        public Watermarker CreateWatermarker()
        {
            return CreateWatermarker(new LoadOptions(), new WatermarkerSettings());
        }

        /// <summary>
        /// Creates a watermarker to apply watermarks to the attachment.
        /// </summary>
        /// <param name="loadOptions">The load options.</param>
        /// <returns>Returns a <see cref="Watermarker"/></returns>
        /// <example>
        /// <code>
        ///      LoadOptions loadOptions = new LoadOptions(DocumentType.Diagram);
        ///         
        ///      Watermarker watermarker = attachment.CreateWatermarker(loadOptions);
        ///    </code>
        /// </example>
        public Watermarker CreateWatermarker(LoadOptions loadOptions)
        {
            return CreateWatermarker(loadOptions, new WatermarkerSettings());
        }

        /// <summary>
        /// Creates a watermarker to apply watermarks to the attachment.
        /// </summary>
        /// <param name="loadOptions">The load options.</param>
        /// <param name="watermarkerSettings">The watermarker settings.</param>
        /// <returns>Returns a <see cref="Watermarker"/></returns>
        /// <example>
        /// <code>
        ///      LoadOptions loadOptions = new LoadOptions(DocumentType.Diagram);
        ///
        ///      WatermarkerSettings watermarkerSettings = new WatermarkerSettings();
        ///
        ///      Watermarker watermarker = attachment.CreateWatermarker(loadOptions, watermarkerSettings);
        ///    </code>
        /// </example>
        public Watermarker CreateWatermarker(LoadOptions loadOptions, WatermarkerSettings watermarkerSettings)
        {
            // The stream is not disposed here. subscribeToContent leaves the source stream for the
            // content to dispose.
            Watermarker watermarker = new Watermarker(getContentStream(), loadOptions, watermarkerSettings);
            subscribeToContent(watermarker.GetContent<Content>());
            return watermarker;
        }

        internal virtual Stream getContentStream()
        {
            byte[] content = Content;
            if (content == null)
            {
                return null;
            }

            // Each call copies the bytes into a new stream at position 0, owned by the caller.
            // Edits to the stream do not reach Content until written back.
            var stream = new MemoryStream(content.Length);
            stream.Write(content, 0, content.Length);
            stream.Position = 0L;
            return stream;
        }

        internal virtual void setContentStream(Stream stream)
        {
            Content = StreamHolder.ToArray(stream);
        }

        private void subscribeToContent(Content content)
        {
            // Delegate.Combine keeps any handlers already set and adds onFileSaved after them.
            content.SetChangedHandler((EventHandler)Delegate.Combine(content.GetChangedHandler(), new EventHandler(onFileSaved)));
            content.TrackDisposable(content.GetSource().GetStream());
        }

        /// <summary>
        /// After a save, the saved bytes are copied back into Content. The stream position is
        /// restored so the content reads on from where it stopped.
        /// </summary>
        private void onFileSaved(object sender, EventArgs e)
        {
            Content content = (Content)sender;
            long position = content.GetSource().GetStream().Position;
            content.GetSource().Reload();
            setContentStream(content.GetSource().GetStream());
            content.GetSource().GetStream().Position = position;
        }
    }
}
