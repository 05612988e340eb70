using GalnoRas.Metadata.Common;
using Metadata = GalnoRas.Metadata;

/// <summary>
/// Provides a file package for Note format.
/// </summary>
internal sealed class NoteMetadataLoader : MetadataLoaderBase
{
    /// <summary>
    /// Gets the file format.
    /// </summary>
    /// <returns>The file format.</returns>
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Note;
    }

    /// <summary>
    /// Creates a new instance of the root metadata package.
    /// </summary>
    /// <param name="stream">The document stream to be processed.</param>
    /// <param name="options">The load options.</param>
    /// <returns>The root metadata package.</returns>
    protected override RootMetadataPackage LoadPackage(System.IO.Stream stream, Metadata.Options.LoadOptions options)
    {
        try
        {
            new Aspose.Note.Document(stream);
        }
        catch (Aspose.Note.IncorrectPasswordException)
        {
            Metadata.Formats.Document.NoteRootPackage noteRootPackage = new Metadata.Formats.Document.NoteRootPackage(stream, options, true);
            return noteRootPackage;
        }
        catch (System.Exception)
        {
            return null;
        }

        return new Metadata.Formats.Document.NoteRootPackage(stream, options, false);
    }
}
