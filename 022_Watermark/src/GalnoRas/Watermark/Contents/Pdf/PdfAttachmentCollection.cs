/*
 * Lists a PDF document's embedded files as PdfAttachment objects and keeps this list and the
 * library EmbeddedFileCollection in step. Add and the attachment Name setter both call SetExisting
 * first, so names stay unique among embedded files; removal deletes the embedded file by its name.
 */
using DraneZo;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using System;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Contains portion of the <see cref="PdfDocument"/>'s attachments.
    /// </summary>
    public class PdfAttachmentCollection : RemoveOnlyListBase<PdfAttachment>
    {
        private EmbeddedFileCollection attachments;

        internal PdfAttachmentCollection(EmbeddedFileCollection embeddedFiles)
        {
            this.SetEmbeddedFiles(embeddedFiles);

            // Embedded files are indexed from 1 through Count inclusive.
            for (int i = 1; i <= embeddedFiles.Count; i++)
                GetCollection().Add(new PdfAttachment(this, embeddedFiles[i]));
        }

        internal EmbeddedFileCollection GetEmbeddedFiles() => this.attachments;

        private void SetEmbeddedFiles(EmbeddedFileCollection attachments)
            => this.attachments = attachments;


        /// <summary>
        /// Adds an new attachment to document.
        /// </summary>
        /// <param name="fileContent">A new attachment file contents.</param>
        /// <param name="name">A new attachment name.</param>
        /// <param name="description">A new attachment description.</param>
        public void Add(byte[] fileContent, string name, string description)
        {
            Throw.IfArgumentNull(fileContent, nameof(fileContent));
            Requires.NotNullNotEmpty(nameof(name), name);

            // Throws before anything is written if the name is already taken.
            SetExisting(name);

            using (var stream = new System.IO.MemoryStream(fileContent))
            {
                var fileSpecification = new FileSpecification(stream, name, description);
                GetEmbeddedFiles().Add(fileSpecification);
                // Each added attachment goes into both the document's embedded files and this
                // wrapper list.
                GetCollection().Add(new PdfAttachment(this, fileSpecification));
            }
        }

        internal override void InternalRemoveItem(PdfAttachment item)
        {
            GetEmbeddedFiles().Delete(item.Name);
        }

        internal void SetExisting(string newName)
        {
            // Compares with string ==, which is ordinal and case-sensitive, so "a.txt" and "A.txt"
            // count as different names. It changes no state and only throws
            // InvalidOperationException on a match.
            foreach (FileSpecification attachment in this.GetEmbeddedFiles())
            {
                if (attachment.Name == newName)
                {
                    throw new InvalidOperationException(Constant.ExceptionAlreadyHasAttachmentWithSameName);
                }
            }
        }
    }
}
