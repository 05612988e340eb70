/*
 * Keeps values by string key through an indexer, exposes styles and viewport that can be set, and
 * gives read-only domain, media and target.
 */
using System.Runtime.CompilerServices;

interface IDocumentState
{
    [IndexerName("Item")]
    object this[string key] { get; set; }

    rxh GetStyles();

    void SetStyles(rxh styles);

    xbm GetDomain();

    wat GetMedia();

    cop GetViewport();

    void SetViewport(cop viewport);

    siw GetTarget();
}
