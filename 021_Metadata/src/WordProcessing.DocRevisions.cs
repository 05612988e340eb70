/*
 * Exposes the revisions of a word-processing document held by a package. It can list them as
 * converted revision objects, or accept or reject all of them at once.
 */
using GalnoRas.Metadata;
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Provides means to work with Word Processing document revisions.
/// </summary>
internal sealed class RevisionManager
{
    private readonly WordDocumentHolder package;
    private readonly RevisionConverter revMapper;

    public RevisionManager(WordDocumentHolder pkg)
    {
        package = pkg;
        revMapper = new RevisionConverter();
    }

    public WordProcessingRevision[] GetRevisions()
    {
        // The document is fetched anew from the package on every call.
        return revMapper.ConvertRevisions(package.GetDocument().Revisions);
    }

    public void AcceptAllRevisions()
    {
        package.GetDocument().Revisions.AcceptAll();
    }

    public void RejectAllRevisions()
    {
        package.GetDocument().Revisions.RejectAll();
    }
}
