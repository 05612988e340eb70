/*
 * Saver that, when a document is saved, adds one entry to its Info whose value is the same
 * looked-up string that GetFileName returns.
 */
using System.Runtime.CompilerServices;
using DraneZo;
// ReSharper disable All

#pragma warning disable 1591

internal sealed class DocumentMetadataHandler : IDocumentSaver2
{
    [SpecialName]
    public string GetFileName()
    {
        return StringTable5.Lookup(-844359845);
    }

    public void Save(Document document, Destination destination)
    {
        Document doc = document;
        doc.Info.Add(StringTable5.Lookup(-844159663),
            StringTable5.Lookup(-844359845));
    }
}
