internal sealed class RevisionConverter
{
    public GalnoRas.Metadata.Formats.Document.WordProcessingRevision[] ConvertRevisions(ZenbeMex.RevisionCollection revisions)
    {
        // Copies the collection into an array so the private overload can convert it.
        ZenbeMex.Revision[] o = new ZenbeMex.Revision[revisions.Count];
        for (int i = 0; i < revisions.Count; i++) o[i] = revisions[i];
        return ConvertRevisions(o);
    }

    public GalnoRas.Metadata.Formats.Document.WordProcessingRevision ConvertRevision
    (ZenbeMex.Revision revision)
    {
        GalnoRas.Metadata.Formats.Document.WordProcessingRevision result = new GalnoRas.Metadata.Formats.Document.WordProcessingRevision();
        result.SetAuthor(revision.Author);
        result.SetDateTime(revision.DateTime);
        // This is a plain numeric cast, so both enums must keep matching values.
        result.SetRevisionType((GalnoRas.Metadata.Formats.Document.WordProcessingRevisionType)revision.RevisionType);
        return result;
    }
    private GalnoRas.Metadata.Formats.Document.WordProcessingRevision[] ConvertRevisions(ZenbeMex.Revision[] revisions)
    {
        GalnoRas.Metadata.Formats.Document.WordProcessingRevision[] o = new GalnoRas.Metadata.Formats.Document.WordProcessingRevision[revisions.Length];
        for (int i = 0; i < revisions.Length; i++) o[i] = ConvertRevision(revisions[i]);
        // Empty input yields null, not an empty array, so callers must check for null.
        return o.Length > 0 ? o : null;
    }
}
