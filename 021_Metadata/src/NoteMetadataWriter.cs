using System.IO;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Common;

/// <summary>
/// Represents a document file package.
/// </summary>
internal sealed class NoteMetadataWriter : PackageWriterBase
{
    /// <summary>
    /// Saves all changes made to the document to the specified stream.
    /// </summary>
    /// <param name="outputStream">A document stream to save the file package to.</param>
    public override void Save(Stream outputStream)
    {
        if (this.CanSave())
        {
            this.PushChanges();
            this.CommitPacket();
        }
    }

    /// <summary>
    /// Resets the state of the file package.
    /// </summary>
    /// <param name="outputStream">A document stream.</param>
    public override void Finish(Stream outputStream)
    {
        this.Reset();
    }
}
