/*
 * Wraps a project file stream for metadata access. One processor, built in the constructor from
 * the same stream and load options, does format detection, reads the metadata package, writes
 * edits back and serializes the result, so all of these share its state.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using System;
using System.IO;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the root package for the project management file formats.
    /// </summary>
    public class ProjectManagementRootPackage : DocumentRootPackage<ProjectManagementPackage>
    {
        /// <summary>
        /// Shares the stream given to the base constructor, and every override below delegates to
        /// it.
        /// </summary>
        private readonly ProjectPackage Processor;

        #region Constructors

        internal ProjectManagementRootPackage(Stream stream, LoadOptions loadOptions) : base(stream)
        {
            Processor = new ProjectPackage(stream, loadOptions);
        }

        #endregion

        /// <inheritdoc />
        internal override bool IsSupported
        {
            get { return Processor.IsProject(); }
        }

        /// <inheritdoc />
        internal override FileTypePackage NewFileTypePackage()
        {
            return new FileTypePackage(FileFormat.MicrosoftProject, FileTypeInfo.MicrosoftProject, GetFileExtension());
        }

        /// <inheritdoc/>
        internal override ProjectManagementPackage CreatePackage()
        {
            return Processor.ReadMetadata();
        }

        /// <inheritdoc />
        internal override void SavePackage(ProjectManagementPackage metadataPackage)
        {
            Processor.WriteNewMetadata(metadataPackage);
        }

        internal override void Save(Stream destToRewrite)
        {
            if (IsSupported)
                throw new NotSupportedException($"MPP/MSPDI scenario only supported for {nameof(ProjectManagementRootPackage)}.");

            base.Save(destToRewrite);

            // Runs before the truncation below, so the processor has its content loaded before the
            // destination is emptied.
            Processor.EnsureLoaded();
            // Resetting the length first stops leftover bytes remaining when the new output is
            // shorter than the old content.
            destToRewrite.SetLength(0);
            Processor.SaveTo(destToRewrite);
        }
    }
}
