/*
 * Wraps one embedded file of a PDF document, reading and writing its name, description and bytes
 * through the current FileSpecification. A name change renames the specification in place, after
 * the owning collection rejects a duplicate name. Description and content changes replace the
 * whole specification: the old embedded file is deleted by name and a new one is added to the
 * collection's EmbeddedFileCollection.
 */
using DraneZo;
using GalnoRas.Watermark.Exceptions;
using System.IO;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Represents a PDF attachment file.
    /// </summary>
    public class PdfAttachment : Common.Attachment
    {
        private readonly PdfAttachmentCollection collection;
        /// <summary>
        /// Not readonly because SetFileSpecification swaps it for the newly added specification.
        /// </summary>
        private FileSpecification fileSpecification;

        internal PdfAttachment(PdfAttachmentCollection collection, FileSpecification fileSpecification)
        {
            this.collection = collection;
            this.fileSpecification = fileSpecification;
        }

        /// <summary>
        /// Gets or sets the attachment name.
        /// </summary>
        public string Name
        {
            get => this.fileSpecification.Name;
            set
            {
                Requires.NotNull(nameof(value), value);

                // Assigning the current name does nothing, so the duplicate check never matches
                // the attachment against itself.
                if (fileSpecification.Name != value)
                {
                    collection.SetExisting(value);

                    fileSpecification.Name = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the attachment description.
        /// </summary>
        public string Description
        {
            get => this.fileSpecification.Description;
            set
            {
                // Rebuilds the embedded file from its existing contents stream with the new
                // description.
                SetFileSpecification(this.fileSpecification.Contents, value);
            }
        }

        /// <summary>
        /// Gets or sets the attachment file contents.
        /// </summary>
        public override byte[] Content
        {
            get => ReadContent(fileSpecification.Contents);
            set
            {
                Requires.NotNull(nameof(value), value);
                using (var stream = new MemoryStream(value))
                {
                    SetContentInternal(stream);
                }
            }
        }

        internal override void SetContentInternal(Stream stream)
        {
            SetFileSpecification(stream, Description);
        }

        internal override Stream GetContentInternal()
        {
            return ReadStream(fileSpecification.Contents);
        }

        private void SetFileSpecification(Stream contents, string description)
        {
            // A null name is passed on as an empty string, both to the delete and to the new
            // specification.
            var iName = this.fileSpecification.Name ?? string.Empty;
            this.collection.GetEmbeddedFiles().Delete(iName);
            var ret = new FileSpecification(contents, iName, description);
            this.collection.GetEmbeddedFiles().Add(ret);
            this.fileSpecification = ret;
        }
    }
}
